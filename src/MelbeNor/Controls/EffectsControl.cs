/*
 * An empty MonoBehaviour that declares no fields or messages of its own.
 */
using UnityEngine;

namespace MelbeNor.Controls
{
	public class EffectsControl : MonoBehaviour
	{
	}
}
