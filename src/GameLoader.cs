using UnityEngine;

namespace Extensions.Base
{
    /// <summary>
    /// How a level run starts: the subclasses load the test's stage list, one stage by its id or the
    /// editor's preview.
    /// </summary>
    public class GameLoader
    {
        protected GameLoaderType gameLoaderType;
        protected GameManager gameManager;

        public GameLoader(GameManager gameManager)
        {
            this.gameManager = gameManager;
        }

        public virtual void GameInit()
        {
            Debug.Log("GameInit:" + gameLoaderType);
        }
    }
}
