/// <summary>
/// Encodes an Element4 and a FontOptions into ushort values and exposes a ulong mask.
/// </summary>
internal interface IIdentifierEncoder
{
	ushort EncodeFirst(Element4 element);

	ushort EncodeSecond(FontOptions options);

	ulong GetMask();
}
