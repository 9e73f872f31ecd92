/*
 * Declares two enums, grip styles and body, ball and racket points, each keeping None at zero as
 * its default value.
 */
using UnityEngine;
using RalsaZa.Delegates;
using RalsaZa.Patterns.Memento;
namespace MelbeNor.Metadata
{
    /// <summary>
    /// The named grips take the consecutive values 1 to 8.
    /// </summary>
    public enum GripType
    {
        None = 0,
        Continental = 1,
        EasternForehand = 2,
        SemiWesternForehand = 3,
        WesternForehand = 4,
        EasternBackhand = 5,
        ExtremeEastern = 6,
        SemiWesternBackhand = 7,
        TwoHandedBackhand = 8,
    }
    /// <summary>
    /// Written in hex, the values run from 0x1 to 0x11 without gaps, seventeen points besides None.
    /// </summary>
    public enum CurrentNodeType
    {
        None = 0x0,
        RightFoot = 0x1,
        LeftFoot = 0x2,
        RightKnee = 0x3,
        LeftKnee = 0x4,
        RightHand = 0x5,
        LeftHand = 0x6,
        RightElbow = 0x7,
        LeftElbow = 0x8,
        RightShoulder = 0x9,
        LeftShoulder = 0xa,
        Head = 0xb,
        Hips = 0xc,
        Ball = 0xd,
        Body = 0xe,
        Racket = 0xf,
        RacketTop = 0x10,
        RacketBase = 0x11
    }
}
