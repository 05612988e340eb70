/*
 * Font style values are distinct powers of two that can be ORed together; Regular is zero.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;

internal enum FontStyle2
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16
}
