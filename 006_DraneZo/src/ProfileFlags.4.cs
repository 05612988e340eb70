/*
 * Bit flags stored as a uint, so a value of 3 carries both EmbeddedProfile and
 * UseWithEmbeddedDataOnly.
 */
using System;

[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 0x00000001,

    UseWithEmbeddedDataOnly = 0x00000002,
}
