/*
 * One store entry for a table, ball set or cue. Start shows it as owned when PlayerPrefs holds 1
 * under its enum value's name, such as BlueTable. On each Fire1 press it raycasts: a BuyWithCoins
 * button two levels below it opens the purchase window, and a Use button directly below it equips
 * the item through PlayerInformation according to ItemType. Unlock shows the owned state after two
 * seconds and charges cost.
 */
using UnityEngine;
using System.Collections;

public class StoreItem : MonoBehaviour 
{
    public SpriteRenderer Image;
    public SpriteRenderer CoinCost;
    public SpriteRenderer MoneyCost;
    public bool unlocked;
    public GameObject Lock;
    public GameObject Buttons;
    public GameObject Done;
    /// <summary>
    /// Only the enum field matching ItemType is read; the other two are ignored.
    /// </summary>
    public Type ItemType;
    public ResourcesController.Tables Table;
    public ResourcesController.BallSets BallSets;
    public ResourcesController.Cues Cues;
    public enum Type { Table, BallSet, Cue }

    private Ray ray;
    private RaycastHit hit;
    public int cost;

    void Start()
    {
        switch (ItemType)
        {
            case Type.Table:
                if (PlayerPrefs.GetInt(Table.ToString()) == 1)
                {
                    UnlockAtStart();
                }
                break;
            case Type.Cue:
                if (PlayerPrefs.GetInt(Cues.ToString()) == 1)
                {
                    UnlockAtStart();
                }
                break;
            case Type.BallSet:
                if (PlayerPrefs.GetInt(BallSets.ToString()) == 1)
                {
                    UnlockAtStart();
                }
                break;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (Input.GetButtonDown("Fire1"))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // BuyWithCoins sits under an intermediate parent, hence parent.parent; Use is a
                // direct child.
                if (hit.transform.name == "BuyWithCoins" && hit.transform.parent.parent == this.transform)
                {
                    Game.MessageBox.ShowBuyItemWindow(this);
                }
                else if (hit.transform.name == "Use" && hit.transform.parent == this.transform)
                {
                    switch (ItemType)
                    {
                        case Type.Table:
                            Game.PlayerInformation.ChangeTable(this);
                            break;
                        case Type.BallSet:
                            Game.PlayerInformation.ChangeBallSet(this);
                            break;
                        case Type.Cue:
                            Game.PlayerInformation.ChangeCue(this);
                            break;
                    }
                }
            }
        }
	}

    public void Unlock()
    {
        StartCoroutine(UnlockCoroutine());
    }

    /// <summary>
    /// Shows the owned state without charging: lock and buy buttons hidden, Done shown, and the
    /// grandparent's FadeEffectScript reloaded.
    /// </summary>
    void UnlockAtStart()
    {
        unlocked = true;
        Lock.SetActive(false);
        Buttons.SetActive(false);
        Done.SetActive(true);
        transform.parent.parent.GetComponent<FadeEffectScript>().Load();
    }

    /// <summary>
    /// Deducts cost after the wait, so an item costing 500 leaves a player with 1500 coins at 1000.
    /// </summary>
    IEnumerator UnlockCoroutine()
    {
        yield return new WaitForSeconds(2);
        unlocked = true;
        Lock.SetActive(false);
        Buttons.SetActive(false);
        Done.SetActive(true);
        Game.PlayerInformation.AddCoins(-cost);
        transform.parent.parent.GetComponent<FadeEffectScript>().Load();
    }
}
