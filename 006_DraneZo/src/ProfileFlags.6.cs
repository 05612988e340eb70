/*
 * Bit flags over uint: EmbeddedProfile is bit 1 and UseWithEmbeddedDataOnly is bit 2, so a value
 * of 3u sets both.
 */
using System;

/// <summary>
/// Because of the Flags attribute, ToString on a combined value such as 3u lists both names rather
/// than a number.
/// </summary>
[Flags]
internal enum ProfileFlags : uint
{
	EmbeddedProfile = 1u,
	UseWithEmbeddedDataOnly = 2u
}
