/*
 * Lists four font formats, with TTF as zero and OTF as three.
 */
using System.Runtime.CompilerServices;

    internal enum FontFormat
    {
        TTF = 0,
        Type1,
        CFF,
        OTF
    }
