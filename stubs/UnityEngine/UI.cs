// Stand-in for the game engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement):
// UI texts and the input field, events, and scene loading. Not the engine; a plain replacement.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class InputField : Behaviour
    {
        string value = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>Setting it changes the text and calls onValueChanged.</summary>
        public string text { get => value; set { this.value = value; onValueChanged.Invoke(value); } }

        public class SubmitEvent : UnityEvent<string> { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string name;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;

        /// <summary>Finds only a loaded scene.</summary>
        public static Scene GetSceneByName(string name) => new Scene { name = name == Host.SceneName ? name : null };

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (scene.name != null && go.transform.parent == null) go.kept = false;
        }
    }
}
