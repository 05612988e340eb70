using System;

/// <summary>
/// Represents an address made of a host and a port.
/// </summary>
internal sealed class EndpointAddress : QualifiedName2
{
	/// <summary>
	/// Gets the origin.
	/// </summary>
	public string Origin()
	{
		return GetScope();
	}

	/// <summary>
	/// Gets a host name.
	/// </summary>
	public string Host()
	{
		// With no separator the host is empty; with several, only the first part is kept.
		return GetName().IndexOf(StringDecoder2.GetString(1580706436)) != -1 ? GetName().Split(':')[0] : string.Empty;
	}

	/// <summary>
	/// Gets a port.
	/// </summary>
	public string Port()
	{
		// With no separator the whole name is taken as the port, e.g. "8080" gives "8080".
		return GetName().IndexOf(StringDecoder2.GetString(1580706436)) != -1 ? GetName().Split(':')[1] : GetName();
	}

	/// <summary>
	/// Gets the full address.
	/// </summary>
	public string FullAddress()
	{
		return GetName();
	}
}
