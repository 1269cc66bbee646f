using UnityEngine;

/// <summary>
/// Sheet asset whose rows nothing reads (only Studio's Inspector field refers to it), so it holds
/// no rows.
/// </summary>
public class StudioStarCap : ScriptableObject {
}
