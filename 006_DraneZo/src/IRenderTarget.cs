internal interface IRenderTarget
{
	/// <summary>
	/// Exposes a LineInfo through a Canvas accessor.
	/// </summary>
	LineInfo Canvas();
}
