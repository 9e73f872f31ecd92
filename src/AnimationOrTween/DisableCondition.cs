/*
 * Two enums share one sign scheme: -1 reverse, 1 forward, 0 neither (toggle, or no disabling).
 */
namespace AnimationOrTween {
	public enum DisableCondition {
		DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1,
	} public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
}
