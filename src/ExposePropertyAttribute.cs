using System;

/// <summary>
/// Marks a property of a sheet row or container for the Inspector; nothing reads it at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
