/// <summary>
/// Maps a filter kind to a block transform: kind 2 yields a ByteCompressor and every other kind
/// yields a ByteCopier. Text ranges are resolved by their text, and other PdfObjects by recursing
/// on the value of one accessor.
/// </summary>
internal sealed class CipherFactory {
	public static IBlockTransform Create(FilterKind A_0) {
		switch (A_0) {
		case (FilterKind)0:
			return new ByteCopier();
		case (FilterKind)2:
			return new ByteCompressor();
		default:
			return new ByteCopier();
		}
	}

	internal static IBlockTransform Create(string A_0) {
		return Create(EncodingConverter.csgt(A_0));
	}

	public static IBlockTransform Create(PdfObject A_0) {
		if (A_0 is ITextRange) {
			return Create(((ITextRange)A_0).GetText());
		}
		return Create((PdfObject)A_0.__n2bc0fb4f47299868cbbc5282());
	}
}
