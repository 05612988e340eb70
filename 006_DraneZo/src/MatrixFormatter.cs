/// <summary>
/// Formats an SvgMatrix by serializing its six float components, in the SVG a-to-f order of ScaleX,
/// SkewY, SkewX, ScaleY, TranslateX and TranslateY, into a format string; state is unused.
/// </summary>
internal sealed class MatrixFormatter : TypedHandler<SvgMatrix>
{
	public override string Format(SvgMatrix matrix, TextState2 state)
	{
		return string.Format(StringDecoder2.GetString(1580495327), new object[]
		{
			SerializerRegistry.Serialize<float>(matrix.ScaleX),
			SerializerRegistry.Serialize<float>(matrix.SkewY),
			SerializerRegistry.Serialize<float>(matrix.SkewX),
			SerializerRegistry.Serialize<float>(matrix.ScaleY),
			SerializerRegistry.Serialize<float>(matrix.TranslateX),
			SerializerRegistry.Serialize<float>(matrix.TranslateY)
		});
	}
}
