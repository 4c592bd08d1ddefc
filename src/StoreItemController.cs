/*
 * Locks or unlocks a store entry and records each unlock as a PlayerPrefs key named by the name
 * field.
 */
using UnityEngine;

public class StoreItemController : MonoBehaviour {

	public string name;
	public int pointsToUnlock;
	public StoreItemController previousStoreItem;

	public SpriteRenderer itemSprite;
	public GameObject lockSprite;

	public Color unlockedColor;

	public bool locked = true;

	// Use this for initialization
	void Start () {
		PlayerPrefs.DeleteAll();

		if (this.IsUnlocked ()) {
			this.Unlock();
		}
	}

	private bool IsUnlocked() {
		return !locked || PlayerPrefs.HasKey(name);
	}

	public void Unlock() {
		// An item with no predecessor always unlocks; otherwise PlayerPoints must reach
		// pointsToUnlock and the previous item must itself be unlocked, so items open in chain
		// order.
		if (previousStoreItem == null || (PlayerPrefs.GetInt("PlayerPoints") >= pointsToUnlock && previousStoreItem.IsUnlocked())) { 
			locked = false;
			lockSprite.active = false;
			itemSprite.color = unlockedColor;
			PlayerPrefs.SetInt(name, 1);
		}
	}
}
