/*
 * A Unity property attribute that carries a minimum float value.
 */
using UnityEngine;

namespace Moments
{
	public sealed class MinAttribute : PropertyAttribute
	{
		public readonly float min;

		public MinAttribute(float min)
		{
			this.min = min;
		}
	}
}
