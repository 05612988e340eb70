/*
 * Two combinable bit flags, 1 and 2, with no named zero value.
 */
using System;

[Flags]
internal enum PdfAccessFlags : uint
{
	EmbeddedProfile = 1u,
	UseWithEmbeddedDataOnly = 2u
}
