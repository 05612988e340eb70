/*
 * Vertical text alignment choices; a default value reads as NormalVertical.
 */
using System;
internal enum TextVerticalAlignment : int
{
NormalVertical = 0,
Top = 1,
Cap = 2,
Half = 3,
Base = 4,
Bottom = 5,
ContinuousVertical = 6,
}
