/*
 * Holds a WhintType and four strings with plain accessors, and describes them as name/value pairs
 * for IStyleCatalog.
 */
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class WhintProperties : IStyleCatalog
{
	private WhintType whintType;

	private string caption;

	private string uri;

	private string tag;

	private string key;

	public WhintType GetWhintType()
	{
		return whintType;
	}

	public void SetWhintType(WhintType value)
	{
		whintType = value;
	}

	public string GetCaption()
	{
		return caption;
	}

	public void SetCaption(string value)
	{
		caption = value;
	}

	public string GetUri()
	{
		return uri;
	}

	public void SetUri(string value)
	{
		uri = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}

	public string GetKey()
	{
		return key;
	}

	public void SetKey(string value)
	{
		key = value;
	}

	/// <summary>
	/// Always returns five pairs in fixed order, with names from the string table. The type goes
	/// through FromValue, and the strings, null included, are passed as they are.
	/// </summary>
	public NameValuePair2[] GetSheets()
	{
		List<NameValuePair2> list = new List<NameValuePair2>();
		list.Add(NameValuePair2.FromValue<WhintType>(StringTable5.Lookup(-844726833), whintType));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844726828), caption));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844726824), uri));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844726804), tag));
		list.Add(new NameValuePair2(StringTable5.Lookup(-844726787), key));
		return list.ToArray();
	}

	/// <summary>
	/// No child rules; each call returns a new empty array.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}
}
