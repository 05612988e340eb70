/*
 * Restricts link bindings to a fixed set of protocols. The constructor makes every given scheme
 * end with a decoded suffix, adding it only when it is missing. IsAllowed then compares the
 * request address's protocol against that list, ignoring case, so an empty list rejects every
 * request.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[Scope(ElementKind.Link)]
internal sealed class AllowedSchemeFilter : BindingItem
{
	private readonly string[] allowedSchemes;

	public AllowedSchemeFilter(params string[] conditionProtocol) 
	{
		allowedSchemes = new string[conditionProtocol.Length];
		for (int i = 0; i < conditionProtocol.Length; i++)
		{
			allowedSchemes[i] = (conditionProtocol[i].EndsWith(StringDecoder2.GetString(1580706436)) ? conditionProtocol[i] : conditionProtocol[i] + StringDecoder2.GetString(1580706436));
		}
	}

	public override bool IsAllowed(RequestContext2 buff)
	{
		foreach (string s in allowedSchemes)
		{
			if (string.Equals(s, buff.GetRequest().GetAddress().Protocol, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}
}
