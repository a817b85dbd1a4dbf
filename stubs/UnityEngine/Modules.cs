// Stand-in for the Unity engine: scenes, UI, event system and audio mixer. Scenes are built by the host's builders;
// the UI keeps its values and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    public struct Scene {
        public int buildIndex { get; internal set; }
        public GameObject[] GetRootGameObjects() => SceneManager.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int activeScene = -1, pendingScene = -1;

        // The host registers a builder for each build index.
        public static void RegisterBuilder(int buildIndex, Action builder) => builders[buildIndex] = builder;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeScene };

        // Takes effect at the end of the frame; the first scene loads at once.
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored: Additive replaces the scene as Single does, unlike Unity, which
        /// adds the new scene to the loaded ones.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) {
            if (!builders.ContainsKey(sceneBuildIndex)) { Debug.Log("Scene " + sceneBuildIndex + " is not in the build"); return; }
            pendingScene = sceneBuildIndex;
            if (activeScene < 0) FinishLoad();
        }

        internal static void FinishLoad() {
            if (pendingScene < 0) return;
            foreach (var root in GetActiveScene().GetRootGameObjects()) PlayerLoop.Remove(root);
            Physics.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            building = true;
            builders[activeScene]();
            building = false;
            foreach (var root in GetActiveScene().GetRootGameObjects()) PlayerLoop.Awaken(root);
        }
    }
}

namespace UnityEngine.EventSystems {
    public class BaseEventData {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class EventSystem : MonoBehaviour {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void Awake() => current = this;

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { public bool interactable = true; }
    public class Slider : Behaviour {
        /// <summary>
        /// Not clamped, unlike Unity, which keeps value between the slider's minimum and maximum (0
        /// and 1 by default).
        /// </summary>
        public float value;
        public bool interactable = true;
    }
    public class Image : Behaviour {
        float fill = 1f;
        // Kept between 0 and 1, as in Unity.
        public float fillAmount { get => fill; set => fill = Math.Max(0f, Math.Min(1f, value)); }
    }
}

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        readonly SortedDictionary<string, float> values = new SortedDictionary<string, float>();
        /// <summary>
        /// Any name is stored and true returned, unlike Unity, which returns false for a parameter
        /// the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
