/*
 * Declares serializable enums that only hold option values and have no behaviour of their own.
 * Each member takes its default integer value in declaration order, starting at zero.
 */
using System;

[Serializable]
public enum SwipeStyle
{
    StyleA,
    StyleB,
}
[Serializable]
public enum LevelEnum
{
    Name,
    Level,
    Exit,
}
[Serializable]
public enum SubtitleWriting
{
    chicagotypewriter,
    FlashAppear,
}
[Serializable]
public enum FaceposerType
{
    UsePritetixFaceposer,
    UseGenericFaceposer,
}
[Serializable]
public enum TOG
{
    Paid,
    Free,
}
[Serializable]
public enum CoverType
{
    CoverR,
    CoverL,
    CrouchCoverR,
    CrouchCoverL,
}
/// <summary>
/// Has the same four members in the same order as CoverType, so their values line up one to one.
/// </summary>
[Serializable]
public enum CoverTypeAlt
{
    CoverR,
    CoverL,
    CrouchCoverR,
    CrouchCoverL,
}
[Serializable]
public enum CamMode
{
    NormalCam,
    CinematicShake,
}
[Serializable]
public enum TypeLevel
{
    Standard,
	Armory,
	Gallery,
    Custom,
}
[Serializable]
public enum UseArea
{
    UseAreaA,
    UseAreaB,
    OnTransitionAtoB,
    OnTransitionBtoA,
}

[Serializable]
public enum Axis
{
    AxisX,
    AxisY,
    AxisZ
}
