// Stand-in for the Unity engine: the frame loop run by the host, levels, time, input, random numbers and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool isPlaying = true;

		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		static string levelToLoad;
		static bool inFrame;

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
			if (!inFrame)
			{
				Load();
			}
		}

		public static void Quit()
		{
			isPlaying = false;
		}

		public static void Frame()
		{
			inFrame = true;
			foreach (var behaviour in Live().Where(b => !b.awake))
			{
				behaviour.Wake();
			}
			foreach (var behaviour in Live().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in Live().Where(b => b.enabled && b.started))
			{
				behaviour.Call("FixedUpdate");
			}
			Physics2D.Simulate(Time.deltaTime);
			foreach (var behaviour in Live().Where(b => b.enabled && b.started))
			{
				behaviour.Call("Update");
			}
			foreach (var routine in coroutines.ToList())
			{
				if (!routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
			Object.DestroyDoomed();
			inFrame = false;
			if (levelToLoad != null)
			{
				Load();
			}
			Input.axes.Clear();
			Input.buttonsUp.Clear();
			Input.keysUp.Clear();
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy);
		}

		static void Load()
		{
			var build = levels[levelToLoad];
			levelToLoad = null;
			Object.scene.Clear();
			Object.doomed.Clear();
			coroutines.Clear();
			isPlaying = true;
			build();
		}
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;

		public static float deltaTime => 0.02f;
	}

	public enum KeyCode
	{
		R, Escape
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsUp = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
		public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
