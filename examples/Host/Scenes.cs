// The host's scenes, built in code in place of the engine's scene files: the objects, components and
// public fields that the scripts of "Menu" and "GAME" need, named as the scripts look them up. Art is
// blank placeholders. Buttons get a place of their own so that a click hits only them.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using GalnoZa.Social;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and GAME object trees in code. Each builder first calls Shell for the parts both
/// scenes share, then adds its own screens, table and controllers, wiring each script's public
/// fields to the objects it uses.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Ball types in texture order, indexed by number minus one: 1 to 7 Full, 8 Black, 9 to 15
    /// Half.
    /// </summary>
    public static readonly BillardBallType[] BallTypes = Enumerable.Range(1, 15)
        .Select(n => n < 8 ? BillardBallType.Full : n == 8 ? BillardBallType.Black : BillardBallType.Half).ToArray();
    /// <summary>
    /// The place the next button takes; Shell sets it back to 0, so each scene lays its buttons out
    /// from the same start.
    /// </summary>
    static int slot;

    public static void Register()
    {
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("GAME", BuildGame);
        // The "Sender" prefab is one chat line: a Sender label with a Message label below it.
        Resources.RegisterPrefab("Sender", () =>
        {
            var line = Label("Sender", null, string.Empty);
            Label("Message", line.transform, string.Empty);
            return line.gameObject;
        });
    }

    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the object is activated, so activeInHierarchy already takes the
        // parent into account.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// A sprite that carries only a name, which is what Show prints for art.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static SpriteRenderer SpriteOf(string name, Transform parent, float alpha = 1)
    {
        var sprite = Add<SpriteRenderer>(Make(name, parent));
        sprite.sprite = Art(name);
        sprite.color = new Color(1, 1, 1, alpha);
        // One that starts hidden fades in with its window.
        if (alpha < 1) Add<OpacityValue>(sprite.gameObject);
        return sprite;
    }

    /// <summary>A text; one that fades gets an OpacityValue and starts at the given alpha.</summary>
    static TextMesh Label(string name, Transform parent, string text, bool fades = false, float alpha = 1)
    {
        var go = Make(name, parent);
        // The MeshRenderer is added so that Show's renderer check has something to read for every
        // label.
        Add<MeshRenderer>(go);
        var mesh = Add<TextMesh>(go);
        mesh.text = text;
        mesh.color = new Color(1, 1, 1, alpha);
        // The text flag is set on the OpacityValue of every label that fades.
        if (fades) Add<OpacityValue>(go).text = true;
        return mesh;
    }

    static Text Field(string name, Transform parent) { return Add<Text>(Make(name, parent)); }

    /// <summary>A button: a collider in a place of its own in front of the table, with its caption.</summary>
    static GameObject Button(string name, Transform parent, string caption = null, bool fades = false, float alpha = 1)
    {
        var go = Label(name, parent, caption ?? name, fades, alpha).gameObject;
        // Places run 13 to a row. x goes from -6 to 6, rows rise by 0.5 from y 3.5, and z is -1,
        // in front of the table. Slot 14, for example, sits at (-5, 4, -1).
        go.transform.position = new Vector3(-6 + slot % 13, 3.5f + slot / 13 * 0.5f, -1);
        slot++;
        // The collider is 0.9 by 0.45, smaller than the 1 by 0.5 step between places, so
        // neighbouring buttons never overlap.
        Add<BoxCollider>(go).size = new Vector3(0.9f, 0.45f, 0.1f);
        return go;
    }

    /// <summary>
    /// Builds what both scenes share: camera, sound, resources, database, network information, menu
    /// controller, side menu with its windows, the coins label, player information and the message
    /// box. It hands back the three parts each scene still wires.
    /// </summary>
    static void Shell(out MenuController menu, out MessageBox box, out PlayerInformation player)
    {
        slot = 0;
        var camera = Make("Main Camera");
        // The camera sits at z -10, in front of the buttons at z -1 and the table at z 0.5.
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera);
        Add<AudioSource>(camera);

        var sound = Add<SoundController>(Make("SoundController"));
        Add<AudioSource>(sound.gameObject);
        sound.clickAudioClip = new AudioClip { name = "click" };
        sound.windowOpenSound = new AudioClip { name = "window" };

        var resources = Add<ResourcesController>(Make("ResourcesController"));
        // One sprite per name in each resource enum, named after it.
        resources.itemImages = Enum.GetNames(typeof(ResourcesController.Tables)).Select(Art).ToArray();
        resources.ballImages = Enum.GetNames(typeof(ResourcesController.BallSets)).Select(Art).ToArray();
        resources.cueImages = Enum.GetNames(typeof(ResourcesController.Cues)).Select(Art).ToArray();
        resources.costImages = Enum.GetNames(typeof(ResourcesController.Cost)).Select(Art).ToArray();

        Add<Database>(Make("Database"));

        var network = Make("NetworkInformation");
        Add<PhotonView>(network);
        var info = Add<NetworkInformation>(network);
        info.Player1Name = Label("Player1Name", network.transform, string.Empty);
        info.Player2Name = Label("Player2Name", network.transform, string.Empty);

        menu = Add<MenuController>(Make("MenuController"));
        // The loading text exists from the start but is hidden.
        menu.Loading = Label("Loading", menu.transform, "Loading...").gameObject;
        menu.Loading.SetActive(false);
        menu.BackGroundImage = SpriteOf("Background", menu.transform);

        // The side menu: a panel that WindowController widens, with the windows inside it.
        Button("DropMenuButton", null, "Menu");
        var side = Make("SideMenu");
        // A zero x scale marks the side menu as closed, and Program treats everything inside it as
        // hidden.
        side.transform.localScale = new Vector3(0, 1, 1);
        var windowController = Add<WindowController>(side);
        windowController.menuSize = 0.3f;
        windowController.windowSize = 1f;
        var drop = Add<DropMenuController>(side);
        Button("ProfileButton", side.transform, "Profile");
        Button("StoreButton", side.transform, "Store");
        Button("RanksButton", side.transform, "Ranks");
        var chatButton = Button("ChatButton", side.transform, "Chat");
        Add<SpriteRenderer>(chatButton);
        // The windows are children of the side menu, so they are hidden with it.
        var windows = Add<WindowsController>(Make("Windows", side.transform));
        // Each window is a child of Windows with its own FadeEffectScript.
        Func<string, GameObject> window = name =>
        {
            var w = Make(name, windows.transform);
            Add<FadeEffectScript>(w);
            return w;
        };

        windows.ProfileWindow = window("ProfileWindow");
        var profile = Add<ProfileWindowController>(windows.ProfileWindow);
        // The profile labels start at alpha 0 and fade in.
        profile.playerName = Label("ProfileName", profile.transform, string.Empty, true, 0);
        profile.wins = Label("ProfileWins", profile.transform, string.Empty, true, 0);
        profile.loses = Label("ProfileLosses", profile.transform, string.Empty, true, 0);
        profile.coins = Label("ProfileCoins", profile.transform, string.Empty, true, 0);
        // The chosen-item sprites are children of ProfileWindow, which holds the
        // CustomizeController. Show prints such sprites as item names.
        var customize = Add<CustomizeController>(windows.ProfileWindow);
        customize.Table = SpriteOf("ChosenTable", profile.transform, 0);
        customize.BallSet = SpriteOf("ChosenBallSet", profile.transform, 0);
        customize.Cue = SpriteOf("ChosenCue", profile.transform, 0);

        windows.StoreWindow = window("StoreWindow");
        var items = Make("Items", windows.StoreWindow.transform);
        // The list is dragged on its scroll strip, and eases back inside the window's bounds.
        var scroll = Add<ScrollViewController>(items);
        // The scroll strip sits at x 9, to the right of the buttons, 1 wide and 6 tall.
        Add<BoxCollider>(items).center = new Vector3(9, 0, -1);
        items.GetComponent<BoxCollider>().size = new Vector3(1, 6, 0.1f);
        scroll.windowController = windowController;
        scroll.listTop = Make("ListTop", items.transform).transform;
        // The list's top starts at y 10, above the window's top at 8; the window's bottom is at 2.
        scroll.listTop.position = new Vector3(9, 10, 0);
        scroll.listBottom = Make("ListBottom", items.transform).transform;
        scroll.windowsTop = Make("WindowTop", windows.StoreWindow.transform).transform;
        scroll.windowsTop.position = new Vector3(9, 8, 0);
        scroll.windowsBottom = Make("WindowBottom", windows.StoreWindow.transform).transform;
        scroll.windowsBottom.position = new Vector3(9, 2, 0);
        // One store item for each value of each enum; the value's integer is the item's index, so
        // the cost and the first-owned rule follow the enum order.
        foreach (ResourcesController.Tables t in Enum.GetValues(typeof(ResourcesController.Tables)))
            StoreItemOf(items.transform, t.ToString(), StoreItem.Type.Table, (int)t).Table = t;
        foreach (ResourcesController.BallSets b in Enum.GetValues(typeof(ResourcesController.BallSets)))
            StoreItemOf(items.transform, b.ToString(), StoreItem.Type.BallSet, (int)b).BallSets = b;
        foreach (ResourcesController.Cues c in Enum.GetValues(typeof(ResourcesController.Cues)))
            StoreItemOf(items.transform, c.ToString(), StoreItem.Type.Cue, (int)c).Cues = c;

        windows.RanksWindow = window("RanksWindow");
        var top = RankListOf("TopRanks", windows.RanksWindow.transform, true);
        var mine = RankListOf("MyRanks", windows.RanksWindow.transform, false);
        // The same two lists are given to the register window in MessageBoxOf.
        drop.RankLists = new[] { top, mine };

        windows.Chat = window("ChatWindow");
        Add<PhotonView>(windows.Chat);
        var chat = Add<Chat>(windows.Chat);
        // The unread counter hangs on the chat button and starts hidden.
        chat.UnwrittenMessages = Label("Unread", chatButton.transform, "0").gameObject;
        chat.UnwrittenMessages.SetActive(false);
        chat.messagesT = Make("Messages", windows.Chat.transform).transform;
        chat.template = Make("Template", windows.Chat.transform).transform;
        chat.input = Label("ChatInput", windows.Chat.transform, "_", true, 0);
        Button("Send", windows.Chat.transform, "Send", true, 0);

        windows.None = window("None");

        // The screen coins label sits at the root, outside the side menu.
        var coins = Label("Coins", null, string.Empty);
        player = Add<PlayerInformation>(Make("PlayerInformation"));
        player.ProfileWindow = profile;
        player.screenCoins = coins;
        player.customizeController = customize;

        // The box is built last, because the register window needs both rank lists.
        box = MessageBoxOf(top, mine);
    }

    /// <summary>
    /// One store entry: image, name, cost, buy buttons, a Use button, the lock over it and the
    /// owned mark, all starting at alpha 0.
    /// </summary>
    static StoreItem StoreItemOf(Transform items, string name, StoreItem.Type type, int index)
    {
        var item = Add<StoreItem>(Make(name, items));
        item.ItemType = type;
        item.Image = SpriteOf("Image", item.transform, 0);
        item.Image.sprite = Art(name);
        Label("Name", item.transform, name, true, 0);
        // The first of each kind is owned from the start; the others cost 100 coins a step.
        item.cost = index * 100;
        Label("Cost", item.transform, item.cost.ToString(), true, 0);
        item.Buttons = Make("Buttons", item.transform);
        Button("BuyWithCoins", item.Buttons.transform, "Buy", true, 0);
        var use = Button("Use", item.transform, "Use", true, 0);
        // The lock stands in front of the Use button while the item is not bought.
        item.Lock = Label("Lock", item.transform, "Locked", true, 0).gameObject;
        // Half a unit nearer the camera than the Use button.
        item.Lock.transform.position = use.transform.position + new Vector3(0, 0, -0.5f);
        // The same size as a button, so a click on a locked item's Use button lands on the lock.
        Add<BoxCollider>(item.Lock).size = new Vector3(0.9f, 0.45f, 0.1f);
        item.Done = Label("Done", item.transform, "Owned", true, 0).gameObject;
        // Index 0 starts unlocked, with its lock and buy buttons hidden and its owned mark shown;
        // every other item starts the other way round.
        item.unlocked = index == 0;
        item.Lock.SetActive(index != 0);
        item.Buttons.SetActive(index != 0);
        item.Done.SetActive(index == 0);
        return item;
    }

    /// <summary>
    /// Five rows of Rank, Nick and Points labels; array slot i holds the labels of Row i+1.
    /// </summary>
    static RankList RankListOf(string name, Transform parent, bool topPlayers)
    {
        var list = Add<RankList>(Make(name, parent));
        list.TopPlayers = topPlayers;
        list.Ranks = new TextMesh[5];
        list.Nicks = new TextMesh[5];
        list.Points = new TextMesh[5];
        for (int i = 0; i < 5; i++)
        {
            var row = Make("Row" + (i + 1), list.transform).transform;
            list.Ranks[i] = Label("Rank", row, string.Empty, true, 0);
            list.Nicks[i] = Label("Nick", row, string.Empty, true, 0);
            list.Points[i] = Label("Points", row, string.Empty, true, 0);
        }
        return list;
    }

    static MessageBox MessageBoxOf(RankList top, RankList mine)
    {
        var box = Add<MessageBox>(Make("MessageBox"));
        // The box stands below the view and behind the table.
        box.transform.position = new Vector3(0, -8, 5);
        Add<BoxCollider>(box.gameObject);
        Add<Animation>(box.gameObject);
        var t = box.transform;
        // Each message is an inactive child of the box with an optional "Text" label, so it stays
        // out of Show and out of reach until something activates it.
        Func<string, string, GameObject> message = (name, text) =>
        {
            var m = Make(name, t, false);
            if (text != null) Label("Text", m.transform, text);
            return m;
        };

        box.roomNameInput = Add<KeyboardInputScript>(Make("RoomNameInput", t));
        // The close button holds CloseWindow, which Show leaves out when it lists a message.
        box.CloseButton = Button("Close", t, "X");
        Add<CloseWindow>(box.CloseButton);
        box.blackScreen = Make("BlackScreen", t, false);
        box.Congratulations = message("Congratulations", "Congratulations! The item is yours.");
        box.NotSupported = message("NotSupported", "Not supported yet.");
        box.NotEnoughCoins = message("NotEnoughCoins", "You don't have enough coins.");

        box.BuyItem = message("BuyItem", "Buy this item?");
        // One BuyItemController serves BuyItem and also holds the picked-item sprites under
        // ItemPicked.
        var buy = box.BuyItemController = Add<BuyItemController>(box.BuyItem);
        var bt = box.BuyItem.transform;
        buy.Table = SpriteOf("Table", bt).gameObject;
        buy.BoughtTable = SpriteOf("BoughtTable", bt).gameObject;
        buy.BallSet = SpriteOf("BallSet", bt).gameObject;
        buy.BoughtBallSet = SpriteOf("BoughtBallSet", bt).gameObject;
        buy.Cue = SpriteOf("Cue", bt).gameObject;
        buy.BoughtCue = SpriteOf("BoughtCue", bt).gameObject;
        buy.Cost = Label("Cost", bt, string.Empty);
        Button("Buy", bt);

        box.ItemPicked = message("ItemPicked", "Item picked.");
        buy.PickedTable = SpriteOf("PickedTable", box.ItemPicked.transform).gameObject;
        buy.PickedCue = SpriteOf("PickedCue", box.ItemPicked.transform).gameObject;
        buy.PickedBallSet = SpriteOf("PickedBallSet", box.ItemPicked.transform).gameObject;

        box.WriteYourName = message("WriteYourName", "Write your online name:");
        box.playerNameInput = Field("PlayerNameInput", box.WriteYourName.transform);
        // The name controller and the box hold the same input field.
        Add<WriteYourNameController>(box.WriteYourName).PlayerNameInput = box.playerNameInput;
        Button("Play", box.WriteYourName.transform);

        box.Register = message("Register", "Register: nick and e-mail");
        var register = Add<RegisterWindowController>(box.Register);
        // The register window and the box share each field through the chained assignments.
        register.nickInput = box.nickInput = Field("NickInput", box.Register.transform);
        register.emailInput = box.emailInput = Field("EmailInput", box.Register.transform);
        register.errorMessage = Label("RegisterError", box.Register.transform, string.Empty).gameObject;
        // Both error labels start hidden.
        register.errorMessage.SetActive(false);
        register.MyRankList = mine;
        register.TopRankList = top;
        Button("RegisterNewUser", box.Register.transform, "Register");

        box.Login = message("Login", "Log in: nick and registration code");
        var login = Add<LoginWindowController>(box.Login);
        login.nickInput = Field("LoginNick", box.Login.transform);
        login.tokenInput = Field("LoginCode", box.Login.transform);
        login.errorMessage = Label("LoginError", box.Login.transform, string.Empty).gameObject;
        login.errorMessage.SetActive(false);
        Button("Login", box.Login.transform, "Log in");

        box.NoRoomsOnline = message("NoRoomsOnline", "No rooms online.");
        box.StartNewGame = message("StartNewGame", "New game");
        var match = Add<MatchInfo>(box.StartNewGame);
        match.Player1Name = Label("Player1Name", box.StartNewGame.transform, string.Empty);
        match.Player2Name = Label("Player2Name", box.StartNewGame.transform, string.Empty);
        match.Player1Points = Label("Player1Points", box.StartNewGame.transform, string.Empty);
        match.Player2Points = Label("Player2Points", box.StartNewGame.transform, string.Empty);

        box.PlayerInfo = message("PlayerInfo", "Opponent");
        var opponent = Add<PlayerInfoWindow>(box.PlayerInfo);
        opponent.Name = Label("Name", box.PlayerInfo.transform, string.Empty);
        opponent.Points = Label("Points", box.PlayerInfo.transform, string.Empty);
        opponent.Wins = Label("Wins", box.PlayerInfo.transform, string.Empty);
        opponent.Losses = Label("Losses", box.PlayerInfo.transform, string.Empty);

        box.ExitRoom = message("ExitRoom", "Leave the room?");
        Add<ExitRoomController>(box.ExitRoom);
        Button("YesExit", box.ExitRoom.transform, "Yes");
        box.GameOver = message("GameOver", "Game over.");
        box.MatchWon = message("MatchWon", "You won the match!");
        Add<MatchWinController>(box.MatchWon);
        // Several messages have buttons called "Menu" and "PlayAgain". Program's Visible skips
        // those under inactive messages, so a click finds the one in the message that is shown.
        Button("Menu", box.MatchWon.transform);
        Button("PlayAgain", box.MatchWon.transform, "Play again");
        box.MatchLost = message("MatchLost", "You lost the match.");
        Add<MatchLostController>(box.MatchLost);
        Button("Menu", box.MatchLost.transform);
        Button("PlayAgain", box.MatchLost.transform, "Play again");
        box.PlayerWon = message("PlayerWon", "Match over: we have a winner.");
        box.OpponentLeft = message("OpponentLeft", "Your opponent left. You win 250 coins.");
        Add<OpponentLeftController>(box.OpponentLeft);
        Button("Menu", box.OpponentLeft.transform);
        Button("PlayAgainOnline1", box.OpponentLeft.transform, "Play again");
        box.MatchWonOnline = message("MatchWonOnline", "The match is won by");
        Add<MatchWinOnlineController>(box.MatchWonOnline);
        box.WinnerOnline = Label("Winner", box.MatchWonOnline.transform, string.Empty);
        Button("Menu", box.MatchWonOnline.transform);
        Button("PlayAgainOnline", box.MatchWonOnline.transform, "Play again");
        box.WaitingForPlayer = message("WaitingForPlayer", "Waiting for a player...");
        Add<WaitingForPlayerController>(box.WaitingForPlayer);
        Button("Menu", box.WaitingForPlayer.transform);
        box.Loading = message("Loading", "Loading...");
        box.Rate = message("Rate", "Do you like the game? Rate it!");
        Add<RateController>(box.Rate);
        Button("RateButton", box.Rate.transform, "Rate");
        Button("NotNowButton", box.Rate.transform, "Not now");
        box.NeedToRegister = message("NeedToRegister", "Register to play online.");
        box.NeedToRegisterRanks = message("NeedToRegisterRanks", "Register to see the rankings.");
        return box;
    }

    /// <summary>
    /// A screen gets a fade and a BackGroundImage with a plain and a blurred image, both named
    /// after the screen.
    /// </summary>
    static GameObject Screen(string name, Transform parent, bool active)
    {
        var screen = Make(name, parent, active);
        Add<FadeEffectScript>(screen);
        var background = Add<BackGroundImage>(screen);
        background.Image = Art(name + "Background");
        background.BluredImage = Art(name + "BackgroundBlurred");
        return screen;
    }

    static void BuildMenu()
    {
        MenuController menu;
        MessageBox box;
        PlayerInformation player;
        Shell(out menu, out box, out player);
        // The start screen is both the starting and the current screen, and the only screen that
        // starts active.
        menu.StartScreen = menu.currenScreen = Screen("StartScreen", menu.transform, true);
        Add<StartMenuController>(menu.StartScreen);
        Button("Play", menu.StartScreen.transform, "Play", true);
        Button("PlayOnline", menu.StartScreen.transform, "Play online", true);
        Button("RegisterMenu", menu.StartScreen.transform, "Register", true);
        // The menu background starts as the start screen's image.
        menu.BackGroundImage.sprite = menu.StartScreen.GetComponent<BackGroundImage>().Image;

        menu.GameModeScreen = Screen("GameModeScreen", menu.transform, false);
        Button("VS_AI", menu.GameModeScreen.transform, "Versus computer", true);
        Button("VS_FRIEND", menu.GameModeScreen.transform, "Versus friend", true);
        // Three screens each have a "Back" button; only the one under the active screen is
        // visible.
        Button("Back", menu.GameModeScreen.transform, "Back", true);

        menu.RegisterMenuScreen = Screen("RegisterMenuScreen", menu.transform, false);
        Button("RegisterButton", menu.RegisterMenuScreen.transform, "New player", true);
        Button("LoginButton", menu.RegisterMenuScreen.transform, "Log in", true);
        Button("Back", menu.RegisterMenuScreen.transform, "Back", true);

        menu.LobbyScreen = Screen("LobbyScreen", menu.transform, false);
        Button("Back", menu.LobbyScreen.transform, "Back", true);
        // Five server rows, all hidden at first.
        var list = Add<ServerList>(Make("ServerList", menu.LobbyScreen.transform));
        list.servers = new GameObject[5];
        for (int i = 0; i < list.servers.Length; i++)
        {
            var row = list.servers[i] = Make("Server" + (i + 1), list.transform, false);
            var server = Add<Server>(row);
            server.Name = Label("Name", row.transform, string.Empty);
            server.Player1 = Label("Player1", row.transform, string.Empty);
            server.Player2 = Label("Player2", row.transform, string.Empty);
            server.passwordProtected = SpriteOf("PasswordProtected", row.transform);
            server.rankingGame = SpriteOf("RankingGame", row.transform);
            server.coinsGame = SpriteOf("CoinsGame", row.transform);
            server.playIcon = SpriteOf("PlayIcon", row.transform);
            var play = Button("Play", row.transform);
            // The row's play button is read through a SpriteRenderer added to its Play button.
            server.playButton = Add<SpriteRenderer>(play);
        }
    }

    /// <summary>
    /// Builds the game scene on top of the shell: the table and balls, six pockets, the stick and
    /// aiming ball, the power and spin controls, the turn labels, the locks and the three game
    /// modes.
    /// </summary>
    static void BuildGame()
    {
        MenuController menu;
        MessageBox box;
        PlayerInformation player;
        Shell(out menu, out box, out player);
        // The game screen becomes the current screen; no start screen is set here.
        menu.currenScreen = Screen("GameScreen", menu.transform, true);
        Button("ExitRoomButton", menu.currenScreen.transform, "Exit");

        var table = Make("Table");
        var tableCollider = Add<BoxCollider>(Make("OnTableCollider", table.transform));
        tableCollider.transform.position = new Vector3(0, 0, 0.5f);
        // The table collider is 8 by 4 around the origin, the same rectangle the pockets mark out.
        tableCollider.size = new Vector3(8, 4, 0.2f);

        var controller = Add<GameController>(Make("GameController"));
        Add<AudioSource>(controller.gameObject);
        controller.Table = SpriteOf("TableSprite", table.transform);
        controller.debug = Label("Debug", table.transform, string.Empty);
        controller.Balls = new List<GameObject>();
        // The rack at the foot spot, the black in its middle; the list stays in texture order 1..15.
        int[] rack = { 1, 9, 2, 10, 8, 3, 11, 4, 12, 5, 13, 6, 14, 7, 15 };
        var spots = new Vector3[15];
        for (int row = 0, k = 0; row < 5; row++)
            for (int j = 0; j <= row; j++, k++)
                spots[rack[k] - 1] = new Vector3(2 + row * 0.27f, (j - row / 2f) * 0.31f, 0);
        for (int n = 1; n <= 15; n++)
            controller.Balls.Add(Ball("Ball" + n, BallTypes[n - 1], spots[n - 1], table.transform));

        // The white ball starts at (-2, 0, 0); the Base area below covers x -4 to -2 and y -2 to
        // 2.
        var white = controller.WhiteBall = Ball("WhiteBall", BillardBallType.White, new Vector3(-2, 0, 0), table.transform);
        controller.whiteBallCollisionController = Add<WhiteBallCollisionController>(white);
        var hand = Add<HandBall>(white);
        var breakArea = Add<BoxCollider>(Make("Base", table.transform));
        breakArea.transform.position = new Vector3(-3, 0, 0);
        breakArea.size = new Vector3(2, 4, 0.2f);
        hand.Base = breakArea;
        // The hand-ball colliders start inactive.
        hand.handBallColliders = Make("HandBallColliders", table.transform, false);
        hand.sprite = white.transform;

        controller.pockets = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var pocket = controller.pockets[i] = Make("Pocket" + (i + 1), table.transform);
            // Pockets 1 to 3 are at the top (y 2) and 4 to 6 at the bottom (y -2), at x -4, 0 and
            // 4.
            pocket.transform.position = new Vector3(-4 + 4 * (i % 3), i < 3 ? 2 : -2, 0);
            var hole = Add<SphereCollider>(pocket);
            hole.radius = 0.2f;
            hole.isTrigger = true;
            // The middle pocket of each row is a Side pocket; the others are Corner pockets.
            Add<BallInHoleController>(pocket).HoleType = i % 3 == 1 ? HoleType.Side : HoleType.Corner;
        }

        var stick = controller.Stick = Add<StickController>(Make("Stick"));
        stick.WhiteBall = white.transform;
        // The stick starts to the left of the white ball, aiming at the rack.
        stick.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        stick.StickImage = Make("StickImage", stick.transform).transform;
        // The stick's sprite and the game's Cue are the same renderer, so Show prints the cue from
        // it.
        stick.stickSprite = controller.Cue = Add<SpriteRenderer>(stick.StickImage.gameObject);
        var aim = Add<AimingBall>(Make("AimingBall"));
        Add<SpriteRenderer>(aim.gameObject);
        aim.AimLineToScale = Make("AimLine");
        stick.AimingBall = aim.gameObject;

        var power = Make("PowerStick");
        power.transform.position = new Vector3(-7, 0, -1);
        // The power control is a 5 by 3 area at x -7, in front of the table.
        Add<BoxCollider>(power).size = new Vector3(5, 3, 0.1f);
        var powerController = controller.stickPowerController = Add<PowerStickController>(power);
        powerController.stick = Make("PowerStickImage").transform;
        powerController.stick.position = new Vector3(-12.8f, 0, -1);
        powerController.realStickSprite = Make("PowerBar", powerController.stick).transform;
        // The lock stands in front of the power stick and the spin while a shot runs.
        controller.ControllsLock = Make("ControllsLock", null, false);
        controller.ControllsLock.transform.position = new Vector3(-7, 0, -2);
        // The lock covers the same 5 by 3 area one unit nearer the camera, so while it is active a
        // click there lands on it.
        Add<BoxCollider>(controller.ControllsLock).size = new Vector3(5, 3, 0.1f);

        var spin = Make("WhiteBallRotation");
        spin.transform.position = new Vector3(6, -3, -1);
        Add<BoxCollider>(spin).size = new Vector3(1, 1, 0.1f);
        // Both fields hold the same spin controller, which sits behind the 1 by 1 spin area at (6,
        // -3).
        controller.ballRotationController = controller.BallRotation = Add<BallRotationController>(Make("SpinBall"));
        controller.ballRotationController.transform.position = new Vector3(6, -3, -0.5f);

        controller.fistPlayerTurnInfoLabel = TurnLabel("Player1Label", true, -3);
        controller.secondPlayerTurnInfoLabel = TurnLabel("Player2Label", false, 3);

        var foul = controller.FoulInfoController = Add<FoulInfoController>(Make("FoulInfo"));
        var foulMessage = Make("FoulMessage", foul.transform);
        foul.foulMessageBoxFadeEffectScript = Add<FadeEffectScript>(foulMessage);
        foul.foulText = Label("FoulText", foulMessage.transform, string.Empty, true, 0);
        controller.ShotNotAllowedIndicator = Make("ShotNotAllowed", null, false);
        controller.LockView = Make("LockView", null, false);
        controller.LockView.transform.position = new Vector3(0, 0, -3);
        // The view lock is 20 by 6 and spans y -3 to 3, so the buttons at y 3.5 and above stay
        // outside it.
        Add<BoxCollider>(controller.LockView).size = new Vector3(20, 6, 0.1f);

        // Each mode is an inactive child of the game controller.
        controller.VersusAI = Mode<GamePlayVersusAIMaths>("VersusAI", controller);
        controller.VersusFriend = Mode<GamePlayVersusPlayer>("VersusFriend", controller);
        controller.Online = Mode<GamePlayOnline>("Online", controller);
        Add<PhotonView>(controller.Online);
    }

    /// <summary>
    /// The ball sits under its holder so its shadow is a sibling and not a child. The "Ball" tag is
    /// what Hit and Pot require.
    /// </summary>
    static GameObject Ball(string name, BillardBallType type, Vector3 position, Transform table)
    {
        var holder = Make(name + "Holder", table);
        var ball = Make(name, holder.transform);
        ball.tag = "Ball";
        ball.transform.position = position;
        ball.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Add<SphereCollider>(ball);
        Add<Rigidbody>(ball);
        Add<MeshRenderer>(ball);
        Add<AudioSource>(ball);
        Add<PhotonView>(ball);
        var controller = Add<BallController>(ball);
        controller.BillardBallType = type;
        controller.shadow = Make("Shadow", holder.transform).transform;
        return ball;
    }

    static PlayerTurnInfoLabel TurnLabel(string name, bool first, float x)
    {
        var label = Add<PlayerTurnInfoLabel>(Make(name));
        label.transform.position = new Vector3(x, 2.6f, -1);
        Add<BoxCollider>(label.gameObject).size = new Vector3(2, 0.4f, 0.1f);
        // The PlayerInfo flag records whether this is the first player's label.
        Add<PlayerInfo>(label.gameObject).first = first;
        Label("PlayerName", label.transform, string.Empty);
        var turnBall = Make("TurnBall", label.transform).transform;
        // Show uses this renderer to tell whose turn it is.
        label.turnBallRenderer = Add<MeshRenderer>(Make("Ball", turnBall));
        Add<MeshRenderer>(Make("shadow", turnBall));
        Label("Time", label.transform, string.Empty);
        Add<MeshRenderer>(Make("BackGround", label.transform));
        label.whiteBallTexture = new Texture2D { name = "white" };
        return label;
    }

    static GameObject Mode<T>(string name, GameController controller) where T : GamePlay
    {
        var go = Make(name, controller.transform, false);
        var mode = Add<T>(go);
        mode.WhiteBall = controller.WhiteBall;
        mode.player1Info = controller.fistPlayerTurnInfoLabel;
        mode.player2Info = controller.secondPlayerTurnInfoLabel;
        // A mode type with a public field called Time gets a TurnTime label in it; other modes get
        // none.
        var time = typeof(T).GetField("Time");
        if (time != null) time.SetValue(mode, Label("TurnTime", go.transform, string.Empty));
        return go;
    }
}
