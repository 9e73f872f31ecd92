/*
 * Numbers eight playback states from Idle at zero, which is the default.
 */
using UnityEngine;
namespace MelbeNor.UI.Engines
{
    public enum AnimControlStates
    {
        Idle = 0,
        Play = 1,
        Pause = 2,
        Slow = 3,
        SlowPause = 4,
        StepPlay = 5,
        StepPlayPause = 6,
        StepInfoPause = 7
    }
}
