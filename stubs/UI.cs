// Stand-in for Unity's UI, events and scene loading (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement, Canvas): the components keep their state for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }

        internal UnityEvent Copy() { return new UnityEvent { calls = new List<UnityAction>(calls) }; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        internal override void Cloned() { onClick = onClick.Copy(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
            Engine.pendingOp = null;
        }

        /// <summary>Progress rises by 0.1 a frame to 0.9, then the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return Engine.pendingOp = new AsyncOperation();
        }
    }
}
