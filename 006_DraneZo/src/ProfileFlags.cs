/*
 * Color profile flags stored as uint. The two single-bit members can be combined.
 */
using System;

[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1,
    UseWithEmbeddedDataOnly = 2
}
