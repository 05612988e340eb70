/*
 * Builds a Guid from CompressionHelper.Encode's output, which must be 16 bytes long.
 */
using System;

internal sealed class GuidConverter {
	public GuidConverter() {
	}

	[BoolFlag(true)]
	internal static Guid FromBytes(byte[] bytes) {
		return new Guid(CompressionHelper.Encode(bytes));
	}
}
