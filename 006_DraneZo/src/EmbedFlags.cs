/*
 * Flag bits that combine: EmbeddedProfile is 1, UseWithEmbeddedDataOnly is 2, and both together
 * give 3.
 */
using System;

[Flags]
internal enum EmbedFlags : uint
{
	EmbeddedProfile = 1u,
	UseWithEmbeddedDataOnly = 2u
}
