// Stand-in for the Unity engine's Application (scene loading through builders the host registers, quit, URLs,
// reachability, data path), NetworkReachability and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static int nextLevel = -1, requestFrame;
		static AsyncOperation nextOp;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static int targetFrameRate = -1;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "data");
		/// Set by Quit(); the host reads it.
		public static bool isQuitting;
		/// Every URL given to OpenURL, in order.
		public static readonly List<string> openedURLs = new List<string>();

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		// Loads happen at the end of the frame; an async one a frame later at the earliest, and only once allowSceneActivation.
		public static void LoadLevel(int index) { nextLevel = index; nextOp = null; }
		public static void LoadLevel(string name) { LoadLevel(IndexOf(name)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			nextLevel = index;
			requestFrame = Time.frameCount;
			nextOp = new AsyncOperation();
			return nextOp;
		}
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(IndexOf(name)); }

		static int IndexOf(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes) if (s.Value.Key == name) return s.Key;
			throw new ArgumentException("Scene '" + name + "' is not registered");
		}

		// Every root not kept by DontDestroyOnLoad goes, then the builder runs and the new objects wake.
		internal static void LoadPending()
		{
			if (nextLevel < 0) return;
			if (nextOp != null && (!nextOp.allowSceneActivation || Time.frameCount <= requestFrame)) { nextOp.progress = 0.9f; return; }
			int index = nextLevel;
			AsyncOperation op = nextOp;
			nextLevel = -1; nextOp = null;
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(index, out scene)) throw new ArgumentException("Scene " + index + " is not registered");
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) Engine.DestroyNow(go);
			loadedLevel = index;
			loadedLevelName = scene.Key;
			Engine.BeginLoad();
			try { scene.Value(); }
			finally { Engine.EndLoad(); }
			if (op != null) { op.progress = 1f; op.isDone = true; }
		}

		internal static void Reset()
		{
			nextLevel = -1; nextOp = null;
			loadedLevel = 0; loadedLevelName = null;
			isQuitting = false;
			openedURLs.Clear();
		}

		public static void Quit() { isQuitting = true; }
		public static void OpenURL(string url) { openedURLs.Add(url); }
	}
}
