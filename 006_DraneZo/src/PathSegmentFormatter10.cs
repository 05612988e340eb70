/// <summary>
/// Formats a relative SVG arc segment as text. It passes a comma, a decoded string, the command
/// letter and the seven serialized arc parameters into a decoded format string.
/// </summary>
internal sealed class PathSegmentFormatter10 : TypedHandler<SvgPathSegArcRel> {
	public override string Format(SvgPathSegArcRel segment, TextState2 state) {
		string format = StringDecoder2.GetString(1580336124);
		object[] args = new object[10];
		args[0] = ',';
		args[1] = StringDecoder2.GetString(1580706615);
		args[2] = segment.PathSegTypeAsLetter;
		// Radii, rotation angle, the two flags and the end point follow in SVG arc order.
		args[3] = SerializerRegistry.Serialize<float>(segment.R1);
		args[4] = SerializerRegistry.Serialize<float>(segment.R2);
		args[5] = SerializerRegistry.Serialize<float>(segment.Angle);
		args[6] = SerializerRegistry.Serialize<bool>(segment.LargeArcFlag);
		args[7] = SerializerRegistry.Serialize<bool>(segment.SweepFlag);
		args[8] = SerializerRegistry.Serialize<float>(segment.X);
		args[9] = SerializerRegistry.Serialize<float>(segment.Y);
		return string.Format(format, args);
	}
}
