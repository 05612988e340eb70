/// <summary>
/// An enumerable, disposable collection of aahf items. Append adds one item from a stream or a byte
/// array, and Load reads from a stream.
/// </summary>
internal interface AttachmentCollection : System.Collections.Generic.IEnumerable<aahf>, System.Collections.IEnumerable, System.IDisposable
{
	CompressionLevel CreateCursor();

	void AddEntry(CompressionLevel p0);

	aahf Append(string p0, string p1, System.IO.Stream p2);

	aahf Append(string p0, string p1, byte[] p2);

	void Load(System.IO.Stream p0);
}
