// Stand-in for the engine (UnityEngine.SceneManagement): scene loading by build index. There are no
// scene files: activating a scene destroys the old scene's objects and Engine.SceneBuilder builds the new one.
using UnityEngine;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int active;
        static int? pending;
        static AsyncOperation loading;

        internal static void Reset()
        {
            active = 0;
            pending = null;
            loading = null;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        /// <summary>Progress climbs over a few frames to 0.9, then the scene is activated.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return loading = new AsyncOperation();
        }

        internal static void Advance()
        {
            if (pending == null) return;
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = System.Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            active = pending.Value;
            pending = null;
            if (loading != null) loading.isDone = true;
            loading = null;
            Engine.ActivateScene(active);
        }
    }
}
