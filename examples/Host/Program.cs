// The start: plays the engine's part for the game's scripts. It registers the scenes, loads Menu,
// then reads one command a line from standard input: the player's touches, the physics outcomes
// (contacts and pockets), the other online player, and a text picture of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stands in for the engine loop: each command changes the input or sends the message a physics
/// contact would send, then runs one or more frames. The answer adds any RPCs that the scripts sent
/// to the other player during that command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed once when Menu is loaded, and added to the answer for an unknown command or a bare
    /// "peer".
    /// </summary>
    const string Help = "commands: click NAME | press NAME | move DX DY | release | type NAME TEXT | key KEY | hit BALL | pot BALL | wait SECONDS | "
        + "peer room NAME NICK | peer join NICK | peer rpc OBJECT METHOD ARGS | peer master | peer leave | show | quit";

    public static void Main()
    {
        // The scene builders are registered before the first load, so Engine.Start can find
        // "Menu".
        Scenes.Register();
        Engine.Start("Menu");
        // One frame runs before the first command, so the loaded scene's scripts have had a frame
        // when the player first acts.
        Engine.Frame();
        Console.WriteLine("Menu loaded. " + Help);
        string line;
        // The loop ends at the end of input or on a line that trims to "quit".
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Blank lines and lines starting with "#" are skipped without echo; the "#" test uses
            // the untrimmed line, so "  # x" is run as a command.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            // The command is echoed before its answer, so a log of input and output reads in
            // order.
            Console.WriteLine("> " + line);
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Runs one command and answers what the host has to say of it.</summary>
    public static string Run(string line)
    {
        // Runs of spaces count as one, so "click   Play" gives the two words "click" and "Play"; a
        // command with no argument gets an empty arg.
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        var arg = words.Length > 1 ? words[1] : string.Empty;
        // The RPC count before the command, so only RPCs sent while it runs are reported at the
        // end.
        int sent = PhotonCloud.Sent.Count;
        string answer = string.Empty;
        switch (words[0])
        {
            // A click is a press and a release on two separate frames, so the scripts see the
            // button go down and then up.
            case "click":
                if (!Point(arg)) return "no object to click: " + arg;
                Input.Press("Fire1");
                Engine.Frame();
                Input.Release("Fire1");
                Engine.Frame();
                break;
            // Leaves Fire1 held, so "move" and "release" can follow to make a drag.
            case "press":
                if (!Point(arg)) return "no object to press: " + arg;
                Input.Press("Fire1");
                Engine.Frame();
                break;
            case "move":
                var camera = Camera.main;
                // DX and DY are world units: the pointer goes to world space, is shifted, and
                // comes back to the screen. "move 1" reads DY as "0"; a word that doesn't parse
                // also counts as 0.
                var to = camera.WorldToScreenPoint(camera.ScreenToWorldPoint(Input.mousePosition) + new Vector3(Number(arg), Number(words.Length > 2 ? words[2] : "0"), 0));
                Input.mousePosition = new Vector3(to.x, to.y, 0);
                Engine.Frame();
                break;
            case "release":
                Input.Release("Fire1");
                Engine.Frame();
                break;
            case "type":
                // The first visible object of that name that has a UI Text or a TextMesh.
                var field = Visible(arg).FirstOrDefault(g => g.GetComponent<UnityEngine.UI.Text>() != null || g.GetComponent<TextMesh>() != null);
                if (field == null) return "no field: " + arg;
                // The words after the name are joined by single spaces, so "type F a   b" writes
                // "a b".
                var text = string.Join(" ", words.Skip(2));
                // When an object has both, the UI Text gets the words.
                if (field.GetComponent<UnityEngine.UI.Text>() != null) field.GetComponent<UnityEngine.UI.Text>().text = text;
                else field.GetComponent<TextMesh>().text = text;
                Engine.Frame();
                break;
            case "key":
                // The key is lowercased, then pressed and released over two frames.
                Input.Press(arg.ToLowerInvariant());
                Engine.Frame();
                Input.Release(arg.ToLowerInvariant());
                Engine.Frame();
                break;
            case "hit":
                answer = Hit(arg);
                break;
            case "pot":
                answer = Pot(arg);
                break;
            case "wait":
                // "wait 0.5" passes 0.5; a word that doesn't parse passes 0.
                Engine.RunFrames(Number(arg));
                break;
            case "peer":
                answer = Peer(words.Skip(1).ToArray());
                break;
            case "show":
                // Returns at once, so a show never reports RPCs.
                return Show();
            default:
                return "unknown command: " + words[0] + ". " + Help;
        }
        // What went to the other player, a repeated RPC once with its count.
        foreach (var rpc in PhotonCloud.Sent.Skip(sent).GroupBy(r => r))
            answer += "\n[to peer] " + rpc.Key + (rpc.Count() > 1 ? " x" + rpc.Count() : string.Empty);
        // Trim drops the leading newline. When nothing was said and nothing was sent, the answer
        // is empty.
        return answer.Trim();
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same whatever the system locale is;
    /// anything unparsable gives 0.
    /// </summary>
    static float Number(string s)
    {
        float f;
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
    }

    /// <summary>
    /// Walks up from t to the root. A parent counts as hidden if it holds a MessageBox that is not
    /// Shown, or if its x scale is zero or less, as the side menu's is when it is closed.
    /// </summary>
    static bool UnderHiddenBox(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            var box = t.GetComponent<MessageBox>();
            if (box != null && !box.Shown) return true;
            if (t.localScale.x <= 0) return true;
        }
        return false;
    }

    /// <summary>Active objects named NAME (or whose path ends in NAME), not inside a hidden box or a closed panel.</summary>
    static IEnumerable<GameObject> Visible(string name)
    {
        // && binds tighter than ||, so an exact name always matches. A NAME with a slash also
        // matches a path suffix: "StartScreen/Play" matches "/MenuController/StartScreen/Play" but
        // not a bare "Play" object.
        return Engine.AllObjects().Where(g => g.activeInHierarchy && !UnderHiddenBox(g.transform)
            && (g.name == name || name.Contains('/') && Path(g).EndsWith("/" + name)));
    }

    /// <summary>
    /// Builds the path from the object up to the root, with a slash before each name, e.g.
    /// "/SideMenu/ProfileButton".
    /// </summary>
    static string Path(GameObject g)
    {
        var path = string.Empty;
        for (var t = g.transform; t != null; t = t.parent) path = "/" + t.name + path;
        return path;
    }

    /// <summary>Puts the pointer on the middle of the named object's collider.</summary>
    static bool Point(string name)
    {
        // Only an object with an enabled collider can be a target; when several match, the first
        // in AllObjects order is taken.
        var target = Visible(name).FirstOrDefault(g => g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled);
        if (target == null) return false;
        // The collider's center is added unchanged to the object's world position, and the screen
        // depth is dropped.
        var screen = Camera.main.WorldToScreenPoint(target.transform.position + target.GetComponent<Collider>().center);
        Input.mousePosition = new Vector3(screen.x, screen.y, 0);
        return true;
    }

    /// <summary>
    /// Takes the place of a physics contact between the white ball and the named one. The white
    /// ball itself, a missing ball and an object without the "Ball" tag are all refused.
    /// </summary>
    static string Hit(string ballName)
    {
        var white = GameObject.Find("WhiteBall");
        var ball = GameObject.Find(ballName);
        if (white == null || ball == null || ball == white || ball.tag != "Ball") return "no ball: " + ballName;
        // The white ball passes most of its speed on to the ball it touches.
        var whiteBody = white.GetComponent<Rigidbody>();
        ball.GetComponent<Rigidbody>().velocity = whiteBody.velocity * 0.8f;
        // A white ball moving at (5, 0, 0) leaves the target at (4, 0, 0) and itself at (1, 0, 0).
        whiteBody.velocity = whiteBody.velocity * 0.2f;
        // Each ball is told of the other's collider, the white ball first, as two colliding bodies
        // would be.
        Engine.SendMessage(white, "OnCollisionEnter", new Collision { collider = ball.GetComponent<Collider>() });
        Engine.SendMessage(ball, "OnCollisionEnter", new Collision { collider = white.GetComponent<Collider>() });
        Engine.Frame();
        return string.Empty;
    }

    static string Pot(string ballName)
    {
        var ball = GameObject.Find(ballName);
        if (ball == null || ball.tag != "Ball") return "no ball: " + ballName;
        // The nearest active object with a BallInHoleController, by straight distance from the
        // ball.
        var pocket = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<BallInHoleController>() != null)
            .OrderBy(g => (g.transform.position - ball.transform.position).magnitude).FirstOrDefault();
        if (pocket == null) return "no pockets here";
        // The pocket receives the trigger message with the ball's collider, as if the ball had
        // entered its trigger.
        Engine.SendMessage(pocket, "OnTriggerEnter", ball.GetComponent<Collider>());
        Engine.Frame();
        return ballName + " dropped into " + pocket.name;
    }

    /// <summary>
    /// Turns an RPC argument into a typed value, trying int, then float, then bool, then keeping
    /// the text. "3" gives an int and "3.5" a float. "1e3" stays text, because a float needs a dot.
    /// "true" gives a bool.
    /// </summary>
    static object Value(string s)
    {
        int i;
        bool b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (s.Contains('.') && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
        if (bool.TryParse(s, out b)) return b;
        return s;
    }

    static string Peer(string[] words)
    {
        bool done;
        // With no words after "peer", the default answer is the usage line.
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "room":
                if (words.Length < 3) return "usage: peer room NAME NICK";
                var properties = new ExitGames.Client.Photon.Hashtable();
                // The room carries the nick as PLAYER1_NAME; NAME is the room's name.
                properties["PLAYER1_NAME"] = words[2];
                PhotonCloud.OpenRoom(words[1], words[2], properties);
                done = true;
                break;
            case "join":
                // Fails when no nick is given or when Join refuses.
                done = words.Length > 1 && PhotonCloud.Join(words[1]);
                break;
            case "rpc":
                // Needs at least an object and a method; every later word is converted by Value.
                done = words.Length > 2 && PhotonCloud.Rpc(words[1], words[2], words.Skip(3).Select(Value).ToArray());
                break;
            case "master":
                done = PhotonCloud.GiveMaster();
                break;
            case "leave":
                done = PhotonCloud.LeaveOther();
                break;
            default:
                return "usage: peer room NAME NICK | peer join NICK | peer rpc OBJECT METHOD ARGS | peer master | peer leave";
        }
        // A refused action answers with this line and runs no frame.
        if (!done) return "the other player can't do that now";
        // One frame lets the scripts react to what the other player did.
        Engine.Frame();
        return string.Empty;
    }

    /// <summary>The text picture: the scene, the open screen, window and message, the table, and every text on screen.</summary>
    public static string Show()
    {
        var lines = new List<string> { "scene: " + Application.loadedLevelName };
        var menu = UnityEngine.Object.FindObjectOfType<MenuController>();
        // Only shown while a current screen is set; "(loading)" is added while the Loading object
        // is active.
        if (menu != null && menu.currenScreen != null) lines.Add("screen: " + menu.currenScreen.name + ", background " + menu.BackGroundImage.sprite.name + (menu.Loading.activeSelf ? " (loading)" : string.Empty));
        var side = UnityEngine.Object.FindObjectOfType<WindowController>();
        var windows = UnityEngine.Object.FindObjectOfType<WindowsController>();
        // Open means an x scale above zero, the same rule UnderHiddenBox uses.
        if (side != null) lines.Add("side menu: " + (side.transform.localScale.x > 0 ? "open" : "closed")
            + (side.windowActive ? ", window " + windows.windowType : string.Empty));
        var box = UnityEngine.Object.FindObjectOfType<MessageBox>();
        // The names of the box's active children, leaving out the close button (the child that
        // holds CloseWindow).
        if (box != null && box.Shown) lines.Add("message: " + string.Join(", ", box.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.GetComponent<CloseWindow>() == null).Select(t => t.name)));
        var list = UnityEngine.Object.FindObjectOfType<ScrollViewController>();
        // Listed only while a side window is open; the list's y position is printed with two
        // decimals.
        if (list != null && side.windowActive) lines.Add(string.Format(CultureInfo.InvariantCulture, "list {0} scrolled by {1:0.00}", list.name, list.transform.position.y));
        var game = UnityEngine.Object.FindObjectOfType<GameController>();
        if (game != null)
        {
            // A missing sprite prints as "-".
            lines.Add("table: " + (game.Table.sprite == null ? "-" : game.Table.sprite.name) + ", cue: " + (game.Cue.sprite == null ? "-" : game.Cue.sprite.name) + ", balls: " + game.ballset);
            // First player, then second; the one whose turn ball is drawn is marked as on turn.
            foreach (var label in new[] { game.fistPlayerTurnInfoLabel, game.secondPlayerTurnInfoLabel })
                lines.Add("player: " + label.PlayerName + ", group " + label.Balltype + (label.turnBallRenderer.enabled ? "  <- on turn" : string.Empty));
            if (game.gamePlay != null && game.gamePlay.ruleManger != null) lines.Add("table state: " + game.gamePlay.ruleManger.TableState);
            // The angle of the stick's right axis in degrees: a stick turned 180 degrees on z
            // points along (-1, 0) and prints 180.
            var angle = Mathf.Atan2(game.Stick.transform.right.y, game.Stick.transform.right.x) * Mathf.Rad2Deg;
            var aim = GameObject.Find("AimingBall");
            // Counts as shown only when the stick is active and its sprite is enabled.
            lines.Add(string.Format(CultureInfo.InvariantCulture, "stick: {0}, angle {1:0}, shoots toward {2}", game.Stick.gameObject.activeSelf && game.Stick.stickSprite.enabled ? "shown" : "hidden", angle, game.Stick.ShootDirection)
                + (aim != null && aim.GetComponent<SpriteRenderer>().enabled ? ", aiming line to " + aim.transform.position : string.Empty));
            var computer = game.gamePlay as GamePlayVersusAIMaths;
            if (computer != null && computer.ComputerTarget != null) lines.Add("computer aims at " + computer.ComputerTarget.name);
            if (game.ShotNotAllowedIndicator.activeSelf) lines.Add("shot not allowed marker at " + game.ShotNotAllowedIndicator.transform.position);
            if (game.ControllsLock.activeSelf) lines.Add("controls locked");
            lines.Add(string.Format(CultureInfo.InvariantCulture, "spin: side {0:0.0}, forward {1:0.0}", game.BallRotation.SideRotation(), game.BallRotation.ForwardRotation()));
            // "rolling" is added for any velocity that isn't exactly zero.
            lines.Add("white ball " + game.WhiteBall.transform.position + (game.WhiteBall.GetComponent<Rigidbody>().velocity == Vector3.zero ? "" : " rolling"));
            // "Ball" is removed from each name, so "Ball9" prints as "9".
            lines.Add("balls on table: " + string.Join(" ", game.Balls.Where(b => b != null).Select(b => b.name.Replace("Ball", ""))));
        }
        foreach (var g in Engine.AllObjects())
        {
            var mesh = g.GetComponent<TextMesh>();
            var field = g.GetComponent<UnityEngine.UI.Text>();
            var sprite = g.GetComponent<SpriteRenderer>();
            var text = mesh != null ? mesh.text : field != null ? field.text : null;
            // The items shown in a message and the chosen ones in the profile.
            if (sprite != null && sprite.sprite != null && sprite.color.a > 0.05f && (box.Shown && Path(g).StartsWith(Path(box.gameObject)) || g.transform.parent.GetComponent<CustomizeController>() != null))
                text = "[" + sprite.sprite.name + "]";
            // Empty texts, inactive objects and objects under a hidden box or a closed panel are
            // left out.
            if (string.IsNullOrEmpty(text) || !g.activeInHierarchy || UnderHiddenBox(g.transform)) continue;
            // A TextMesh faded to alpha 0.05 or less, or one whose renderer is off, is left out.
            // The labels that Scenes creates at alpha 0 stay out until they fade in.
            if (mesh != null && (mesh.color.a <= 0.05f || g.GetComponent<Renderer>() != null && !g.GetComponent<Renderer>().enabled)) continue;
            // Keeps the last three parts of the path. "/MenuController/StartScreen/Play" stays
            // whole, and "/Coins" becomes "Coins" once the leading slash is trimmed.
            var name = string.Join("/", Path(g).Split('/').Reverse().Take(3).Reverse()).TrimStart('/');
            lines.Add("  " + name + ": " + text);
        }
        return string.Join("\n", lines);
    }
}
