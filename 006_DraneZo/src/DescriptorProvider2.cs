/*
 * Holds a counter value and a piece of source text through get/set pairs. GetTablesA turns the two
 * into display entries that share one trailing string, and GetTablesB reports no nested nodes.
 */
using System.Collections.Generic;

internal sealed class DescriptorProvider2 : IGlyphTables
{
	internal CounterValue GetSource()
	{
		return this.source;
	}

	internal void SetSource(CounterValue value)
	{
		this.source = value;
	}

	internal string GetSourceText()
	{
		return this.sourceText;
	}

	internal void SetSourceText(string value)
	{
		this.sourceText = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		// The source's display string comes first, then the raw source text. The list is copied to
		// an array, so callers get a fixed two-element result.
		List<PropertyEntry2> list = new List<PropertyEntry2>();
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580718051), this.source.ToDisplayString(), StringDecoder2.GetString(1580275290)));
		list.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580696750), this.sourceText, StringDecoder2.GetString(1580275290)));
		return list.ToArray();
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[0];
	}

	private CounterValue source;

	private string sourceText;
}
