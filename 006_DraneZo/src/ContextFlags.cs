/*
 * Combinable bit flags; a value of 3 sets both EmbeddedProfile and UseWithEmbeddedDataOnly.
 */
using System;

[Flags]
internal enum ContextFlags : uint
{
	EmbeddedProfile = 1u,
	UseWithEmbeddedDataOnly = 2u,
}
