/*
 * Defines flag bits for an embedded profile and for use with embedded data only; as bits 1 and 2,
 * they combine to 3.
 */
using System;

[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}
