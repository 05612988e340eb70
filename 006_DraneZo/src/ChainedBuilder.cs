/// <summary>
/// Build returns a ChainedBuilder, so calls can be chained one after another.
/// </summary>
internal interface ChainedBuilder : IPathBuilderBase
{
	ChainedBuilder Build(int p0, int p1, IPixelBuffer p2, int p3, byte[] p4);
}
