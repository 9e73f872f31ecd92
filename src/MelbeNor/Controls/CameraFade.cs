using UnityEngine;
using MelbeNor.UI.Engines;

namespace MelbeNor.Controls
{
	/// <summary>
	/// Fades the camera for m_FadeTime seconds each time the scene state is entered.
	/// </summary>
	public class CameraFade : MonoBehaviour
	{
		[SerializeField]
		private float m_FadeTime = 1f;

		private float m_TimeLeft = 0f;

		public bool IsFading
		{
			get { return m_TimeLeft > 0f; }
		}

		private void Awake()
		{
			UIFSMEngine.SceneStateEvent += StartFade;
		}

		private void OnDestroy()
		{
			UIFSMEngine.SceneStateEvent -= StartFade;
		}

		private void Update()
		{
			if (m_TimeLeft > 0f)
			{
				m_TimeLeft -= Time.deltaTime;
			}
		}

		private void StartFade()
		{
			m_TimeLeft = m_FadeTime;
		}
	}
}
