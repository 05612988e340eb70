/// <summary>
/// Pairs a color sampling call that returns an IDisposableHandle with a TryGetSize query through an
/// out SizeF.
/// </summary>
internal interface IColorSampler
{
	IDisposableHandle SampleColor(System.Drawing.Color color, IGraphicsContext5 context, float opacity);

	bool TryGetSize(out System.Drawing.SizeF box);
}
