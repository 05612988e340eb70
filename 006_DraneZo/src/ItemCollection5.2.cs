/*
 * A style catalog that reports no sheets. It turns each held ElementAttributeSet into one
 * ChildNode2 rule, in list order, all under the same looked-up name.
 */
using System.Collections.Generic;

internal sealed class ItemCollection5 : IStyleCatalog
{
	private List<ElementAttributeSet> attributeSets = new List<ElementAttributeSet>();

	public NameValuePair2[] GetSheets()
	{
		// A fresh empty array is returned on each call, never null.
		return new NameValuePair2[0];
	}

	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		foreach (ElementAttributeSet attributeSet in attributeSets)
		{
			list.Add(new ChildNode2(StringTable5.Lookup(-844726782), attributeSet));
		}
		return list.ToArray();
	}
}
