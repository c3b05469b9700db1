// Stand-in simple des modules UI, EventSystems et SceneManagement de Unity, pas le moteur :
// seuls les types et membres qu'appellent les scripts de src/Assets.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Component
    {
        public Rect uvRect = new Rect(new Vector2(0, 0), new Vector2(1, 1));
    }

    public class Button : Component
    {
        // le bouton devient la sélection de l'EventSystem
        public void Select() { EventSystems.EventSystem.current.SetSelectedGameObject(gameObject); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject { get; private set; }

        // un bouton, ou null : un clic dans le vide, une scène chargée
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(string name, int buildIndex);

    // le chargement se fait à la fin de la frame en cours, ou au début de la suivante
    public static class SceneManager
    {
        /// <summary>
        /// An unknown name gives index -1 and throws here, while Unity only logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(System.Array.IndexOf(Engine.BuildScenes, sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => Engine.ActiveScene;
    }
}
