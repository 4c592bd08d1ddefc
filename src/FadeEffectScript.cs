using System.Collections;
using UnityEngine;

/// <summary>
/// Makes fade in and out effect by changing alpha value of elements
/// </summary>
public class FadeEffectScript : MonoBehaviour {

	/// <summary>
	/// Filled by Start or Load and includes this object's own transform. Children added later are
	/// not faded until Load runs again.
	/// </summary>
	Transform[] screenItems;
	public bool loadOnStart = true;
	public bool ignore = false;
	public bool all = false;
	public bool shown = false;

	void Start () {
		if(this.loadOnStart)
			this.screenItems = this.GetComponentsInChildren<Transform>();
	}

	//during the game new items may be added (create items) so this function needed to be called manually
	public void Load() {
		// ignore blocks reloading and Show, but not Hide.
		if (this.ignore)
			return;
		
		this.screenItems = this.GetComponentsInChildren<Transform>();
	}

	//make items appear in scene
	public void Show() {
		if (this.ignore)
			return;
		
		// Only items with an OpacityValue fade. Others keep their colour.
		foreach(Transform screenItem in this.screenItems) {
			if(screenItem.GetComponent<OpacityValue>() != null) {
				StartCoroutine(this.ShowCoroutine(screenItem));
			}
		}
		this.shown = true;
	}


	//make items in scene disapper
	public void Hide() {
		// With all set, Hide reloads first so items created since the last load also fade out.
		if(this.all)
			this.Load();
	
		foreach(Transform screenItem in this.screenItems) {
			if(screenItem.GetComponent<OpacityValue>() != null) {
				this.StartCoroutine(this.HideCoroutine(screenItem));
			}
		}
		this.shown = false;
	}

	/// <summary>
	/// Raises allpha value of item step by step
	/// This is couroutine because alpha value is not instantanious. Alpha value change during some time
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="sth">Item to fade in.</param>
	IEnumerator ShowCoroutine(Transform sth) {
		Color c;
		
		if(sth.GetComponent<OpacityValue>().text) {
			c = sth.GetComponent<TextMesh>().color;
		}
		else {
			c = sth.GetComponent<SpriteRenderer>().color;
		}

		// Steps alpha up by 0.1 every 0.01s until it reaches the target opacity. From 0 toward
		// 0.75 that is eight steps, ending at 0.8.
		while(c.a < sth.GetComponent<OpacityValue>().opacity) {
			c.a += 0.1f;

			if(sth.GetComponent<OpacityValue>().text) {
				sth.GetComponent<TextMesh>().color = c;
			}
			else {
				sth.GetComponent<SpriteRenderer>().color = c;
			}

			yield return new WaitForSeconds(0.01f);
		}
	}


	/// <summary>
	/// Lowers allpha value of item step by step
	/// This is couroutine because alpha value is not instantanious. Alpha value change during some time
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="sth">Item to fade out.</param>
	IEnumerator HideCoroutine(Transform sth) {
		Color c;
		
		if(sth.GetComponent<OpacityValue>().text) {
			c = sth.GetComponent<TextMesh>().color;
		}
		else {
			c = sth.GetComponent<SpriteRenderer>().color;
		}

		// Steps down by 0.1 until alpha is 0 or below, so it can end slightly under 0.
		while(c.a > 0) {
			c.a -= 0.1f;

			if(sth.GetComponent<OpacityValue>().text) {
				sth.GetComponent<TextMesh>().color = c;
			}
			else {
				sth.GetComponent<SpriteRenderer>().color = c;
			}

			yield return new WaitForSeconds(0.01f);
		}
	}
}
