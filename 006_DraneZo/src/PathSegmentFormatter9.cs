/// <summary>
/// Formats a path segment as text by filling a decoded format string with ',', the segment letter,
/// and the serialized X and Y.
/// </summary>
internal sealed class PathSegmentFormatter9 : TypedHandler<FloatPoint3>
{
	public override string Format(FloatPoint3 value, TextState2 state)
	{
		return string.Format(StringDecoder2.GetString(1580335713), ',', value.PathSegTypeAsLetter, SerializerRegistry.Serialize<float>(value.X), SerializerRegistry.Serialize<float>(value.Y));
	}
}
