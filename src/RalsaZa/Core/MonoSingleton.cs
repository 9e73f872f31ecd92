using UnityEngine;

namespace RalsaZa.Core
{
	/// <summary>
	/// One instance for the scene: the one already there, else a new GameObject made for it.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T s_Instance = null;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = (T)FindObjectOfType(typeof(T));
				}
				if (s_Instance == null)
				{
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_Instance;
			}
		}

		public static bool Exists
		{
			get { return s_Instance != null; }
		}

		private void OnDestroy()
		{
			if (s_Instance == this)
			{
				s_Instance = null;
			}
		}
	}
}
