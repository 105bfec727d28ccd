// A plain stand-in for the Unity UI, event system and scene management parts, and for
// TextMeshPro, that the scripts and the start call; not Unity or TextMeshPro themselves.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.sceneToLoad = sceneName;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public string text = "";
    }
}
