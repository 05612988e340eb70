/// <summary>
/// Codec that names its FilterKind, either transcodes between two streams or returns an encoded
/// stream, and reports whether it is supported.
/// </summary>
internal interface ICodec2
{
	FilterKind Codec();
	void Transcode(System.IO.Stream input, System.IO.Stream output, int level, object[] options);
	System.IO.Stream Encode(System.IO.Stream input, int level, object[] options);
	bool IsSupported();
}
