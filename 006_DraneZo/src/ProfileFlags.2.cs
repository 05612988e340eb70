/*
 * Combinable profile flags: bit 0 marks an embedded profile, bit 1 marks use with embedded data
 * only.
 */
using System;

[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1,

    UseWithEmbeddedDataOnly = 2
}
