/// <summary>
/// Verifier for stream or byte input, with try-style write and verify calls plus a settable
/// completion flag.
/// </summary>
internal interface ISignatureVerifier2
{
	IAsyncWriter GetSignerInfo();
	PdfObjectKind GetTimestampToken();
	bool Verify(IStreamReader2 reader);
	bool Verify(byte[] data);
	bool TryWrite(IByteWriter writer);
	bool TryVerify(byte[] data, IStreamReader2 reader, out IStreamObject result);
	bool IsComplete();
	void SetComplete(bool complete);
}
