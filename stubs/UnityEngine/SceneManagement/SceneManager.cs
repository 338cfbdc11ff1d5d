// A plain stand-in for the Unity engine: scene loading. Scenes are engine assets and are not written.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>
    /// LoadScene records the scene as the active one and raises sceneLoaded at once. It builds and
    /// unloads nothing: the host builds each scene's objects. A scene's buildIndex is the order in
    /// which its name was first loaded (0 up); before any load the active scene has no name and
    /// index -1.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<string> s_loadedNames = new List<string>();
        private static Scene s_active = new Scene("", -1);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_active; }

        public static void LoadScene(string sceneName)
        {
            int index = s_loadedNames.IndexOf(sceneName);
            if (index < 0)
            {
                index = s_loadedNames.Count;
                s_loadedNames.Add(sceneName);
            }
            s_active = new Scene(sceneName, index);
            sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            s_loadedNames.Clear();
            s_active = new Scene("", -1);
            sceneLoaded = null;
        }
    }
}
