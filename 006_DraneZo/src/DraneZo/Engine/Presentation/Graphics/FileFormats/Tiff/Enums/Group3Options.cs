/*
 * Bit flags for TIFF Group 3 options, where Encoding1D is zero and only means the 2D bit is clear.
 * For example, 5 is Encoding2D combined with FillBits.
 */
using System;

namespace DraneZo.Engine.Presentation.Graphics.FileFormats.Tiff.Enums
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
    [Flags]
    internal enum Group3Options : uint
    {
        Encoding1D = 0,
        Encoding2D = 1,
        Uncompressed = 2,
        FillBits = 4
    }
}
