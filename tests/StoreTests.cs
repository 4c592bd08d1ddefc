/*
 * Buys and picks store items through the drop menu and checks coins, lock state and the chosen
 * table. It then restarts the Menu scene to check that the purchase and the choice were kept.
 */
using UnityEngine;
using Xunit;

public class StoreTests : HostScene
{
    StoreItem Item(string name) { return GameObject.Find(name).GetComponent<StoreItem>(); }

    [Fact]
    public void BuyWithEnoughCoinsUnlocksAndChargesElseNothingChanges()
    {
        Run("click DropMenuButton", "wait 0.5", "click StoreButton", "wait 0.5");
        // Using a locked item opens no message box.
        Run("click BlueTable/Use", "wait 0.5");
        Assert.False(Game.MessageBox.Shown);

        Run("click BlueTable/Buttons/BuyWithCoins", "click Buy", "wait 3");
        Assert.True(Game.MessageBox.NotEnoughCoins.activeSelf);
        Assert.False(Item("BlueTable").unlocked);
        Assert.Equal("100", Game.PlayerInformation.screenCoins.text);

        Run("click Close", "wait 0.5", "click LightGreenTable/Buttons/BuyWithCoins", "click Buy", "wait 3");
        Assert.True(Game.MessageBox.Congratulations.activeSelf);
        Assert.True(Item("LightGreenTable").unlocked);
        // Coins go from 100 to 0, so LightGreenTable costs exactly the 100 coins owned.
        Assert.Equal("0", Game.PlayerInformation.screenCoins.text);

        Run("click Close", "wait 0.5", "click LightGreenTable/Use", "wait 0.5");
        Assert.True(Game.MessageBox.ItemPicked.activeSelf);
        Assert.Equal("LightGreenTable", Game.PlayerInformation.customizeController.Table.sprite.name);

        // Started again: the purchase and the choice stay.
        Engine.Start("Menu");
        Engine.Frame();
        Assert.True(Item("LightGreenTable").unlocked);
        Assert.False(Item("LightGreenTable").Lock.activeSelf);
        Run("click Play", "click VS_FRIEND", "wait 0.1");
        // The table picked in the store is the one the friend game uses.
        Assert.Equal("LightGreenTable", Game.GameController.Table.sprite.name);
    }
}
