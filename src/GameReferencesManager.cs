/*
 * Lazily created single shared instance that holds the Roller and GameScene references. Other code
 * can reach them through the getters once they are registered with the setters, and the getters
 * return null until then.
 */
using UnityEngine;

public sealed class GameReferencesManager
{
    private static GameReferencesManager instance = null;
    private static readonly object padlock = new object();

    private Roller roller;
    private GameScene gameScene;

    public static GameReferencesManager getInstance
    {
        get
        {
            // The lock ensures only one instance is created even if several threads read the
            // property at once.
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new GameReferencesManager();
                }
                return instance;
            }
        }
    }

    public void setRoller(Roller roller) {
        this.roller = roller;
    }

    public void setGameScene(GameScene gameScene)
    {
        this.gameScene = gameScene;
    }

    public Roller getRoller() {
        return this.roller;
    }

    public GameScene getGameScene() {
        return this.gameScene;
    }

}
