// Stand-in for the Unity engine's player loop and its static services (not the engine): one call
// runs a frame as the engine would, and one clears the scene for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		AutoRotation,
	}

	public static class Screen
	{
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation;
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Debug
	{
		/// <summary>
		/// The engine's log is not the program's output, so it goes to standard error.
		/// </summary>
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 1f / 60f;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/&lt;path&gt;.txt beside the assembly.
		/// </summary>
		public static Object Load(string path)
		{
			return new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
		}
	}

	public static class EngineLoop
	{
		private class Routine
		{
			public IEnumerator Body;
			public int Frame;
		}

		private static readonly List<Routine> s_Routines = new List<Routine>();
		private static int s_Frame = 0;

		/// <summary>
		/// Runs a coroutine to its next yield and keeps it waiting.
		/// </summary>
		internal static void Step(IEnumerator body)
		{
			if (body.MoveNext())
			{
				s_Routines.Add(new Routine { Body = body, Frame = s_Frame });
			}
		}

		/// <summary>
		/// One frame: Start on behaviours not yet started, Update on all, then coroutines that wait for
		/// a new frame and those that wait for the end of this one.
		/// </summary>
		public static void Frame()
		{
			++s_Frame;
			foreach (MonoBehaviour behaviour in Active().Where(b => !b.m_Started))
			{
				behaviour.m_Started = true;
				IEnumerator routine = behaviour.Call("Start", null) as IEnumerator;
				if (routine != null)
				{
					Step(routine);
				}
			}
			foreach (MonoBehaviour behaviour in Active())
			{
				behaviour.Call("Update", null);
			}
			Resume(r => !(r.Body.Current is WaitForEndOfFrame) && r.Frame < s_Frame);
			Resume(r => r.Body.Current is WaitForEndOfFrame);
		}

		/// <summary>
		/// Destroys every object and drops every coroutine, for tests.
		/// </summary>
		public static void DestroyAll()
		{
			foreach (GameObject go in GameObject.s_Scene.ToArray().Where(go => go.transform.parent == null).ToArray())
			{
				Object.Destroy(go);
			}
			s_Routines.Clear();
		}

		private static List<MonoBehaviour> Active()
		{
			return GameObject.s_Scene.ToArray().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		private static void Resume(Func<Routine, bool> due)
		{
			foreach (Routine routine in s_Routines.Where(due).ToArray())
			{
				s_Routines.Remove(routine);
				Step(routine.Body);
			}
		}
	}
}
