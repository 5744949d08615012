// Stand-in for Unity's UnityEngine.UI, UnityEngine.SceneManagement and UnityEngine.Advertisements:
// only what the game's scripts use. Nothing is drawn.
namespace UnityEngine.UI {

    public class Text : Component {
        public string text = "";
    }

    public class Slider : Component {
        public float value;
    }

    public class Button : Component {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}

namespace UnityEngine.Advertisements {

    // empty: only so that the game's using of this namespace resolves
    public static class Advertisement { }
}
