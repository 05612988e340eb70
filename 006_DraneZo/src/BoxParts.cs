/*
 * Bit flags for box parts; Location is X plus Y (1+2=3), Size is Width plus Height (4+8=12), All
 * is 15.
 */
using System;

[Flags]
internal enum BoxParts : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15
}
