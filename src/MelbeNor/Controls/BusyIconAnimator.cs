using UnityEngine;

namespace MelbeNor.Controls
{
	/// <summary>
	/// The icon shown while the store is busy.
	/// </summary>
	public class BusyIconAnimator : MonoBehaviour
	{
	}
}
