/// <summary>
/// Converts a jlv value to bytes or to an object, or, given a format and a scale, to jnp or to
/// text.
/// </summary>
internal interface IConverter2
{
	byte[] ToBytes(jlv value);

	object ToObject(jlv value);

	jnp ToValue(jlv value, string format, double scale);

	string ToText(jlv value, string format, double scale);
}
