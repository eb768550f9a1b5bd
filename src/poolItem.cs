using UnityEngine;

/// <summary>
/// Pool entry for Igra: the item's object and whether it is in play.
/// </summary>
public class poolItem {
	public GameObject item;
	public bool IsActive = false;
}
