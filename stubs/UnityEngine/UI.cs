// Stand-in for the Unity engine, written from how the scripts in src/ use it: uGUI graphics and scene
// loading. Engine builds the registered scene at the end of the frame.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
        float fadeFrom = 1, fadeTo = 1, fadeStart, fadeLength;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = FadedAlpha();
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeLength = duration;
        }

        internal float FadedAlpha()
        {
            float done = fadeLength <= 0 ? 1 : Math.Min(1, (Time.time - fadeStart) / fadeLength);
            return fadeFrom + (fadeTo - fadeFrom) * done;
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>Takes effect at the end of the frame; a scene that is not registered is refused.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            Engine.pending = sceneName;
        }
    }
}
