/*
 * Matches requests whose URL protocol equals one of the configured names, ignoring case. The
 * constructor appends a looked-up suffix to each name that lacks it, so names may be given with or
 * without that suffix.
 */
using System;
using System.Runtime.InteropServices;

[Priority(PriorityLevel.High)]
[ComVisible(true)]
internal sealed class ProtocolFilter : AccessRuleBase
{
	private readonly string[] protocols;

	public ProtocolFilter(params string[] protocols)
	{
		this.protocols = new string[protocols.Length];
		for (int i = 0; i < protocols.Length; i++)
		{
			this.protocols[i] = protocols[i].EndsWith(StringTable5.Lookup(-844756051)) ? protocols[i] : protocols[i] + StringTable5.Lookup(-844756051);
		}
	}

	public override bool IsApplicable(HttpContextInfo context)
	{
		foreach (string value in protocols)
		{
			if (string.Equals(value, context.GetRequest().GetUrl().Protocol, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}
}
