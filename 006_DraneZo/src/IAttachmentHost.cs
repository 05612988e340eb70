/// <summary>
/// Attaches a GlyphRun3 under either an int key or a string key.
/// </summary>
internal interface IAttachmentHost
{
	void Attach(int p0, GlyphRun3 p1);

	void Attach(string p0, GlyphRun3 p1);
}
