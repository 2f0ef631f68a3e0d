// Stand-in for UnityEngine.SceneManagement and AsyncOperation: a scene load unloads the objects of
// the scene before (DontDestroyOnLoad ones stay) and builds the new scene's root objects through the
// loader that the player sets (it reads the scene's data file). LoadSceneAsync reports progress up to
// 0.9 over a few frames and waits there while allowSceneActivation is false, as Unity does.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float loaded;
        internal Action activate;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : Math.Min(loaded, 0.9f); } }

        internal void Tick()
        {
            if (isDone) return;
            loaded = Math.Min(0.9f, loaded + 0.3f);
            if (loaded >= 0.9f && allowSceneActivation) { isDone = true; activate(); }
            else EngineLoop.Delay(0f, Tick);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal static readonly Scene DontDestroy = new Scene { buildIndex = -1, name = "DontDestroyOnLoad" };
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public static bool operator ==(Scene a, Scene b) { return a.buildIndex == b.buildIndex; }
        public static bool operator !=(Scene a, Scene b) { return a.buildIndex != b.buildIndex; }
        public override bool Equals(object o) { return o is Scene && this == (Scene)o; }
        public override int GetHashCode() { return buildIndex; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene;
        /// <summary>Builds a scene's root objects from its build index; set by the player.</summary>
        public static Action<int> Loader;

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.live.ToArray())
                if (go.transform.parent == null && go.sceneRef != Scene.DontDestroy) Object.Destroy(go);
            EngineLoop.DestroyPending();
            activeScene = new Scene { buildIndex = sceneBuildIndex, name = "Scene" + sceneBuildIndex };
            EngineLoop.levelLoadTime = Time.time;
            Loader(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            op.activate = () => LoadScene(sceneBuildIndex);
            EngineLoop.Delay(0f, op.Tick);
            return op;
        }
    }
}
