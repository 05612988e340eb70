/*
 * Bit flags for a color profile; the two values are distinct bits and may be combined.
 */
using System;

[Flags]
internal enum ColorProfileFlags : uint
{
    EmbeddedProfile = 1,

    UseWithEmbeddedDataOnly = 2
}
