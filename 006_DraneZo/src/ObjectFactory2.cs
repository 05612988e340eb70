/*
 * Maps a chunk tag to a new reader object for that tag's record type; each call returns a fresh
 * instance.
 */
using System;

internal sealed class ObjectFactory2
{
	public static RecordEntry4 Create(ChunkTag tag)
	{
		switch (tag)
		{
		case ChunkTag.Xyz:
			return new ColorOperandReader();
		case ChunkTag.ChromaticAdaptation:
		// Both tags share ColorMatrix2.
		case ChunkTag.S15Fixed16Array:
			return new ColorMatrix2();
		case ChunkTag.Curve:
			return new LookupTable5();
		case ChunkTag.LutAToB:
			return new SignatureCheckedSection();
		case ChunkTag.LutBToA:
			return new ObjectReader();
		case ChunkTag.Lut8:
			return new PaletteRecord();
		case ChunkTag.Lut16:
			return new VertexStreamReader();
		case ChunkTag.ParametricCurve:
			return new TransferFunction2();
		case ChunkTag.Signature:
			return new TagRecord();
		default:
			// Any tag without a case throws NotSupportedException with the tag's description, so
			// callers never get null back.
			throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580215778), ColorMath3.GetTagDescription(tag)));
		}
	}
}
