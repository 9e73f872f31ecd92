/*
 * Enumerates two options; DoNothing has value zero, making it the default.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }
}
