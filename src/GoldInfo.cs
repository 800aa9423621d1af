using UnityEngine;

/// <summary>
/// The star pack that a "compra" button buys: its ID in the store and the stars it adds.
/// </summary>
public class GoldInfo : MonoBehaviour {
	public string ID;
	public int amount;
}
