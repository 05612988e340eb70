/*
 * WithIndex turns a positive index into one XmlElementRule holding one NodeGroup with an
 * IntCondition, applies it, and returns this builder so calls can chain.
 */
using System;

internal sealed class ChainBuilder3 : ChainBuilderBase, IColorScheme, ConfigItemBase, IDescribable
{
	public ChainBuilder3 WithIndex(int index)
	{
		// Zero and negative values throw, so 1 is the smallest index accepted.
		if (index <= 0)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220239), (object)index));
		}
		FilterBlock[] aDistributables = new FilterBlock[1] { new XmlElementRule(new FilterRule[1] { new NodeGroup(StringTable5.Lookup(-844220073), new IntCondition(index), new FilterArgument[0]) }) };
		ApplyFilters(aDistributables);
		return this;
	}
}
