/*
 * Gives the rest of the game static access to scene components: the game controller, menus and
 * windows, message box, sound, resources, player and network data, and the database. Each property
 * finds its component with FindObjectOfType on first use and caches it in a static field, so the
 * scene search normally happens once. The setters are private, so outside code can only read these
 * references.
 */
using UnityEngine;


public static class Game
{


    /// <summary>
    /// Static caches outlive scene loads; Unity's overloaded null check treats a destroyed
    /// component as null, so the getter then searches the current scene again.
    /// </summary>
    private static GameController gameController;
    private static DropMenuController dropMenuController;
    private static MenuController menuController;
    private static WindowController windowController;
    private static WindowsController windowsController;
    private static MessageBox messageBox;
    private static PlayerInformation playerInformation;
    private static ResourcesController resourcesController;
    private static SoundController soundController;
    private static NetworkInformation networkInformation;
    private static Database _database;

    public static GameController GameController
    {
        get
        {
            if (gameController==null)
            {
                // Finds an active component of this type. If the scene has none, the result is
                // null and the next access searches again; with several, which one is returned is
                // not defined.
                gameController = GameObject.FindObjectOfType<GameController>();
            }
            return gameController;
        }
        private set { gameController = value; }
    }

    public static DropMenuController DropMenuController
    {
        get
        {
            // The other controllers below follow the same lazy pattern, so a caller gets null
            // whenever the component is absent from the scene.
            if (dropMenuController == null)
            {
                dropMenuController = GameObject.FindObjectOfType<DropMenuController>();
            }
            return dropMenuController;
        }
        private set { dropMenuController = value; }
    }

    public static MenuController MenuController
    {
        get
        {
            if (menuController == null)
            {
                menuController = GameObject.FindObjectOfType<MenuController>();
            }
            return menuController;
        }
        private set { menuController = value; }
    }

    public static WindowController WindowController
    {
        get
        {
            if (windowController == null)
            {
                windowController = GameObject.FindObjectOfType<WindowController>();
            }
            return windowController;
        }
        private set { windowController = value; }
    }

    public static WindowsController WindowsController
    {
        get
        {
            if (windowsController == null)
            {
                windowsController = GameObject.FindObjectOfType<WindowsController>();
            }
            return windowsController;
        }
        private set { windowsController = value; }
    }
    public static MessageBox MessageBox
    {
        get
        {
            if (messageBox == null)
            {
                messageBox = GameObject.FindObjectOfType<MessageBox>();
            }
            return messageBox;
        }
        private set { messageBox = value; }
    }

    public static PlayerInformation PlayerInformation
    {
        get
        {
            if (playerInformation == null)
            {
                // Supplies the local player's points shown by MatchInfo.
                playerInformation = GameObject.FindObjectOfType<PlayerInformation>();
            }
            return playerInformation;
        }
        private set { playerInformation = value; }
    }

    public static ResourcesController ResourcesController
    {
        get
        {
            if (resourcesController == null)
            {
                resourcesController = GameObject.FindObjectOfType<ResourcesController>();
            }
            return resourcesController;
        }
        private set { resourcesController = value; }
    }

    public static SoundController SoundController
    {
        get
        {
            if (soundController == null)
            {
                soundController = GameObject.FindObjectOfType<SoundController>();
            }
            return soundController;
        }
        private set { soundController = value; }
    }

    public static NetworkInformation NetworkInformation
    {
        get
        {
            if (networkInformation == null)
            {
                // MatchInfo reads both player names and the opponent's points from this component.
                networkInformation = GameObject.FindObjectOfType<NetworkInformation>();
            }
            return networkInformation;
        }
        private set { networkInformation = value; }
    }

    public static Database DataBase
    {
        get
        {
            // Same lazy lookup as the others, cached in _database.
            if (_database == null)
            {
                _database = GameObject.FindObjectOfType<Database>();
            }
            return _database;
        }
        private set
        {
            _database = value;
        }
    }
}
