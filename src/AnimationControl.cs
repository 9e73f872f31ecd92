/*
 * Declares camera on/off and player/ball/racket enums, plus an empty component class.
 */
using UnityEngine;

public enum CameraMotor
{
	On,
	Off,
}

public enum WhichObject
{
	Player,
	Ball,
	Racket,
}

public class AnimationControl : MonoBehaviour
{
}
