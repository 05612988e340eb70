/*
 * Two font variants starting at 1, so a default-initialized value of 0 matches neither.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;


#pragma warning disable 1591

internal enum FontVariant
{
    Normal = 1, //0x00000001
    SmallCaps = 2
}

#pragma warning restore 1591
