/*
 * Exposes three settings as named pairs, and no rules.
 */
using System.Collections.Generic;

internal sealed class ResourceGroup : IStyleCatalog
{
	private BoolSetting boolSetting;

	private EastAsianLayoutProperty layoutProperty;

	private ScaledValue scaledValue;

	/// <summary>
	/// Builds a new array on each call, holding the bool setting, the layout property and the
	/// scaled value in that order, each under its own looked-up name.
	/// </summary>
	public NameValuePair2[] GetSheets()
	{
		var list = new List<NameValuePair2>();
		list.Add(new NameValuePair2(StringTable5.Lookup(-844727729), this.boolSetting));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844727726), this.layoutProperty));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844727712), this.scaledValue));
		return list.ToArray();
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}
}
