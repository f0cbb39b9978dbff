// Plain stand-ins for Unity's UI, AI and SceneManagement.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public Color color;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public Vector3? destination;
        public float speed = 3.5f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only sets Engine.next; Unity loads a scene from the build settings.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
