/*
 * Holds six BrushValue2 slots that SetValue fills by index. GetGlyphs exposes them as named
 * ChildNode entries in slot order, and GetTables reports no tables.
 */
using System.Collections.Generic;

internal sealed class ChildPropertySet : IBlockProvider
{
	private BrushValue2 firstValue;

	private BrushValue2 secondValue;

	private BrushValue2 thirdValue;

	private BrushValue2 fourthValue;

	private BrushValue2 fifthValue;

	private BrushValue2 sixthValue;

	/// <summary>
	/// Index 0 to 5 selects the first to sixth slot; any other index matches no case and is ignored
	/// without an exception.
	/// </summary>
	private void SetValue(int index, BrushValue2 value)
	{
		switch (index)
		{
		case 0:
			firstValue = value;
			break;
		case 1:
			secondValue = value;
			break;
		case 2:
			thirdValue = value;
			break;
		case 3:
			fourthValue = value;
			break;
		case 4:
			fifthValue = value;
			break;
		case 5:
			sixthValue = value;
			break;
		}
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	/// <summary>
	/// Every slot is listed even while it is still null, so the result always has exactly six
	/// entries in a fixed order.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> list = new List<ChildNode>();
		list.Add(new ChildNode(StringTable5.Lookup(-844748791), firstValue));
		list.Add(new ChildNode(StringTable5.Lookup(-844736838), secondValue));
		list.Add(new ChildNode(StringTable5.Lookup(-844726677), thirdValue));
		list.Add(new ChildNode(StringTable5.Lookup(-844726658), fourthValue));
		list.Add(new ChildNode(StringTable5.Lookup(-844717936), fifthValue));
		list.Add(new ChildNode(StringTable5.Lookup(-844717918), sixthValue));
		return list.ToArray();
	}
}
