/*
 * Bit flags, each a distinct bit, so setting both gives 3.
 */
using System;

[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1,

    UseWithEmbeddedDataOnly = 2
}
