/*
 * Builds a header from a named attribute map. The primary value starts from a fixed path reference
 * and is replaced only when its attribute is present. FromAttributes returns null when the
 * secondary attribute is absent, or when the secondary is SHA256 or SHA384 and no key-provider
 * attribute is given.
 */
using System.Runtime.CompilerServices;

internal sealed class AuthHeader
{
	private INamedValue secondary;
	private IMutableNodeList keyProvider;
	private INamedValue primary = new PathReference(StringDecoder2.GetString(1581116665));
	public AuthHeader()
	{
	}
	public INamedValue GetPrimary()
	{
		return primary;
	}
	public void SetPrimary(INamedValue value)
	{
		primary = value;
	}
	public INamedValue GetSecondary()
	{
		return secondary;
	}
	public void SetSecondary(INamedValue value)
	{
		secondary = value;
	}
	public IMutableNodeList GetKeyProvider()
	{
		return keyProvider;
	}
	public void SetKeyProvider(IMutableNodeList value)
	{
		keyProvider = value;
	}
	public static AuthHeader FromAttributes(INamedValueMap attributes)
	{
		AuthHeader header = new AuthHeader();
		if (attributes.ContainsKey(StringDecoder2.GetString(1580725613)))
		{
			header.SetPrimary(attributes[StringDecoder2.GetString(1580725613)].GetYuv());
		}
		// Without the secondary attribute the header is rejected as a whole, even if a primary was
		// already read.
		if (!attributes.ContainsKey(StringDecoder2.GetString(1581208669)))
		{
			return null;
		}
		header.SetSecondary(attributes[StringDecoder2.GetString(1581208669)].GetYuv());
		// For SHA256 and SHA384 the key provider is mandatory; for any other secondary value it
		// stays optional.
		if (header.GetSecondary().ToString() == KindNames4.SHA256 || header.GetSecondary().ToString() == KindNames4.SHA384)
		{
			if (!attributes.ContainsKey(StringDecoder2.GetString(1581156606)))
			{
				return null;
			}
		}
		if (attributes.ContainsKey(StringDecoder2.GetString(1581156606)))
		{
			header.SetKeyProvider(attributes[StringDecoder2.GetString(1581156606)].GetSdl());
		}
		return header;
	}
}
