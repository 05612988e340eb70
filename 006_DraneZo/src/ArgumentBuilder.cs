/*
 * Adds an integer limit rule to the item and returns the item for chaining.
 */
using System;

internal sealed class ArgumentBuilder : ConfigurableItem, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable
{
	public ArgumentBuilder WithLimit(int limit)
	{
		// A zero or negative limit throws; each valid call appends another block rather than
		// replacing an earlier one.
		if (limit <= 0)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220239), limit));
		}
		FilterBlock[] array = new FilterBlock[]
		{
			new XmlElementRule(new FilterRule[]
			{
				new NodeGroup(StringTable5.Lookup(-844220073), (XmlValueNode)new IntCondition(limit), new FilterArgument[0])
			})
		};
		this.AddBlocks(array);
		return this;
	}
}
