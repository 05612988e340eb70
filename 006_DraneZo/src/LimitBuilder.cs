/*
 * ConfigureLimit throws ArgumentException for zero or negative limits. Otherwise it appends one
 * child that wraps the limit and returns this instance so calls can be chained.
 */
using System;
using System.Resources;

internal sealed class LimitBuilder : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public LimitBuilder ConfigureLimit(int limit)
	{
		if (limit <= 0)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1581246271), limit));
		}
		AddChildren(new Element3[1]
		{
			new EnumBase(new ErrorDetail[1]
			{
				new NodeGroup3(StringDecoder2.GetString(1581246401), new IndexedItem8(limit))
			})
		});
		return this;
	}
}
