// Formats the values of a transform according to its type.
internal sealed class PathSegmentFormatter2 : TypedHandler<SvgTransform>
{
	/// <summary>
	/// The state argument is not read by any case.
	/// </summary>
	public override string Format(SvgTransform transform, TextState2 state)
	{
		// The type code chooses the decoded format string and how many leading values are read.
		// Type 4 reads three values, 1 reads six, 2 and 3 read two each, and 5 and 6 read one.
		// GetValues() is called once per value, and each float is passed through
		// SerializerRegistry before formatting.
		switch (transform.Type)
		{
		case 4:
			return string.Format(StringDecoder2.GetString(1580335654),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[1]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[2]));
		case 1:
			return string.Format(StringDecoder2.GetString(1580335922),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[1]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[2]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[3]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[4]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[5]));
		case 2:
			return string.Format(StringDecoder2.GetString(1580335816),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[1]));
		case 3:
			return string.Format(StringDecoder2.GetString(1580335827),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]),
				SerializerRegistry.Serialize<float>(transform.GetValues()[1]));
		case 5:
			return string.Format(StringDecoder2.GetString(1580335870),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]));
		case 6:
			return string.Format(StringDecoder2.GetString(1580335753),
				SerializerRegistry.Serialize<float>(transform.GetValues()[0]));
		}
		// Type codes outside 1 through 6 produce an empty string rather than an exception.
		return string.Empty;
	}
}
