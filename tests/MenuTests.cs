/*
 * Drives the menu through scripted clicks and waits and checks which screen and message box
 * result. It also calls the interstitial handler's action counter and banner event directly.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostScene
{
    [Fact]
    public void PlayOnlineNeedsRegistration()
    {
        Run("click PlayOnline", "wait 0.1");
        Assert.True(Game.MessageBox.NeedToRegister.activeSelf);
        Assert.Equal("StartScreen", Game.MenuController.currenScreen.name);

        // Saving a registration code is what turns the same PlayOnline click into entering the
        // lobby instead of the registration prompt.
        PlayerPrefs.SetString("playerRegistrationCode", "code");
        Run("click Close", "wait 0.5", "click PlayOnline", "wait 0.1");
        Assert.Equal("LobbyScreen", Game.MenuController.currenScreen.name);
        Assert.True(Game.MessageBox.WriteYourName.activeSelf);
    }

    [Fact]
    public void InterstitialEventRisesOnTheNthActionOnly()
    {
        var handler = new GameObject("Ads").AddComponent<InterstitialHandler>();
        handler.actionsBeforeShowing = 3;
        int shown = 0;
        bool banner = false;
        handler.OnShowInterstitial += () => shown++;
        handler.OnBannerEnabled += enabled => banner = enabled;
        Engine.Frame();
        // With three actions before showing, four calls pass the third action once, so the event
        // is expected exactly one time.
        for (int i = 0; i < 4; i++) handler.IncreaseActionsCounter();
        Assert.Equal(1, shown);
        handler.RiseEnableButton(true);
        Assert.True(banner);
    }
}
