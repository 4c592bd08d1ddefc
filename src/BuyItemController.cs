/*
 * Shows a store item in a purchase dialog and buys it with coins when the dialog's Buy button is
 * clicked. ShowItemToBuy records the item, fills the preview sprites and cost, then opens the
 * shared message box. Update polls that box every frame, and Buy passes the recorded item to
 * BuyItemWithCoins, which checks coins and marks ownership in PlayerPrefs. ShowSelectedItem fills
 * a separate set of picked-item sprites and leaves the dialog alone.
 */
using UnityEngine;

public class BuyItemController : MonoBehaviour
{
    /// <summary>
    /// Buy acts on whatever this holds, so ShowItemToBuy (or the inspector) must set it before Buy
    /// is clicked; null makes BuyItemWithCoins throw when it reads the cost.
    /// </summary>
    public StoreItem StoreItem;
    public GameObject Table;
    public GameObject BoughtTable;
    public GameObject BallSet;
    public GameObject BoughtBallSet;
    public GameObject Cue;
    public GameObject BoughtCue;
    public GameObject PickedTable;
    public GameObject PickedCue;
    public GameObject PickedBallSet;
    public TextMesh Cost;

    // Update is called once per frame
    void Update() {
        // Polled every frame; the purchase runs on each frame for which the message box reports
        // the Buy button as clicked.
        if (Game.MessageBox.IsButtonClicked("Buy")) {
            this.Buy();   
        }
    }

    private void Buy() {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);

        this.BuyItemWithCoins(this.StoreItem);
    }
        
    public void ShowItemToBuy(StoreItem item) {
        this.StoreItem = item;

        // Each branch puts the item's sprite on the preview and bought objects of its own type,
        // shows those two and hides the other four, so only one type is visible at a time.
        if (item.ItemType == StoreItem.Type.Table) {
            this.Table.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.BoughtTable.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.Table.SetActive(true);
            this.BoughtTable.SetActive(true);
            this.BoughtBallSet.SetActive(false);
            this.BallSet.SetActive(false);
            this.BoughtCue.SetActive(false);
            this.Cue.SetActive(false);
        } else if (item.ItemType == StoreItem.Type.BallSet) {
            this.BallSet.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.BoughtBallSet.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.BallSet.SetActive(true);
            this.BoughtBallSet.SetActive(true);
            this.Table.SetActive(false);
            this.BoughtTable.SetActive(false);
            this.BoughtCue.SetActive(false);
            this.Cue.SetActive(false);
        } else {
            // Any type other than Table or BallSet falls through to the cue objects.
            this.Cue.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.BoughtCue.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.Cue.SetActive(true);
            this.BoughtCue.SetActive(true);
            this.Table.SetActive(false);
            this.BoughtTable.SetActive(false);
            this.BoughtBallSet.SetActive(false);
            this.BallSet.SetActive(false);
        }
            
        this.Cost.text = item.cost.ToString();

        // The box is opened only after its sprite and cost text are set, so it opens already
        // showing this item.
        Game.MessageBox.Show();
    }

    /// <summary>
    /// Same per-type choice as ShowItemToBuy but for the picked objects, without touching the
    /// message box or the StoreItem field.
    /// </summary>
    public void ShowSelectedItem(StoreItem item) {
        if(item.ItemType == StoreItem.Type.Table) {
            this.PickedTable.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.PickedTable.SetActive(true);
            this.PickedCue.SetActive(false);
            this.PickedBallSet.SetActive(false);
        } else if (item.ItemType == StoreItem.Type.BallSet) {
            this.PickedBallSet.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.PickedBallSet.SetActive(true);
            this.PickedTable.SetActive(false);
            this.PickedCue.SetActive(false);
        } else {
            this.PickedCue.GetComponent<SpriteRenderer>().sprite = item.Image.sprite;
            this.PickedCue.SetActive(true);
            this.PickedTable.SetActive(false);
            this.PickedBallSet.SetActive(false);
        }
    }
        
    /**
     * 
     * Compra o selecionado
     * 
     */
    public void BuyItemWithCoins(StoreItem storeItem) {
        // Hidden before the coin check, so the dialog closes whether or not the purchase succeeds.
        Game.MessageBox.Hide();

        // Possui coins suficientes?
        if (Game.PlayerInformation.PlayerCoins >= storeItem.cost) {
            // Equal coins suffice: with 100 coins an item costing 100 is bought, while one costing
            // 150 shows NotEnoughCoins instead.
            storeItem.Unlock();
            // The saved key is the item's type-specific field (Table, Cues or BallSets) turned
            // into a string and set to 1 to mark it owned; a type outside these three saves
            // nothing.
            switch (storeItem.ItemType) {
                case StoreItem.Type.Table:
                    PlayerPrefs.SetInt(storeItem.Table.ToString(), 1);  
                    break;
                case StoreItem.Type.Cue:
                    PlayerPrefs.SetInt(storeItem.Cues.ToString(), 1);  
                    break;
                case StoreItem.Type.BallSet:
                    PlayerPrefs.SetInt(storeItem.BallSets.ToString(), 1);  
                    break;
            }

            // Mensagem de parabéns
            Game.MessageBox.ShowMessage(MessageBox.MessageType.Congratulations, 0.8f, false, false, null);
        } else {
            // Mensagem de erro
            Game.MessageBox.ShowMessage(MessageBox.MessageType.NotEnoughCoins, 0.8f, false, false, null);
        }
    }
}
