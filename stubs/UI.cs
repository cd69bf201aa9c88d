// A plain stand-in for the Unity engine's UI, TextMeshPro and scene loading, not the engine: only
// the members that the game's scripts, the console host and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI image.
    /// </summary>
    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }
}

namespace TMPro
{
    using UnityEngine;

    /// <summary>
    /// A UI text.
    /// </summary>
    public class TextMeshProUGUI : Behaviour
    {
        public Color color;
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads the scenes the host registered by name.
    /// </summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// At the start of the next frame drops the scene's objects and builds the named one; an
        /// unknown name is reported and nothing changes.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
                pending = sceneName;
            else
                Console.WriteLine("no scene named " + sceneName);
        }
    }
}
