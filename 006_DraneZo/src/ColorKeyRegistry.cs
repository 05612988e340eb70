/// <summary>
/// Holds six shared, read-only EndpointAddress values that are built once, when the class is first
/// used. Each address is made from three strings read through StringDecoder2. All six use the same
/// first two arguments and differ only in the third.
/// </summary>
internal sealed class ColorKeyRegistry
{
	/// <summary>
	/// Because the fields are static readonly, each address is fixed after type initialization and
	/// every caller sees the same instance.
	/// </summary>
	internal static readonly EndpointAddress NameKeyA = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1580679250));

	internal static readonly EndpointAddress NameKeyB = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1580679606));

	internal static readonly EndpointAddress NameKeyC = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1579534764));

	internal static readonly EndpointAddress NameKeyD = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1580664554));

	internal static readonly EndpointAddress NameKeyE = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1579534772));

	internal static readonly EndpointAddress NameKeyF = new EndpointAddress(StringDecoder2.GetString(1579534805), StringDecoder2.GetString(1580670894), StringDecoder2.GetString(1579534410));
}
