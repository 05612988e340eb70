/*
 * Holds size, style, spacing and border settings for a node and writes them after the base output.
 * CreateCopy moves the node's children, position and length into a new AnnotationBlock.
 */
using System;
using System.Text;

internal abstract class StyledElement2 : BaseNode
{
	internal int Spacing;

	internal float Size;

	internal LineStyle4 Style;

	internal BorderSpec Border;

	internal readonly ItemList7 Primary = new ItemList7();

	internal readonly ItemList7 Secondary = new ItemList7();

	internal StyledElement2(NodeKind13 kind)
		: base(kind)
	{
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
		base.__nedb8f75d360c8feb0eb887e6(writer);
		if (!Size.Equals(0f) && Style != 0)
		{
			writer.cgvz(StringDecoder2.GetString(1579581750));
			if (Style == LineStyle4.aKR)
			{
				writer.cgvz(StringDecoder2.GetString(1580384012));
			}
			// Beyond ±20000 the value is clamped to 1310720000 (20000 × 65536), and the sign is
			// carried by the prefix. Otherwise Size is scaled to 16.16 fixed point, so 1.5 becomes
			// 98304.
			if (Math.Abs(Size) > 20000f)
			{
				if (Size > 0.0)
				{
					writer.cgvy('>');
				}
				else
				{
					writer.cgvz(StringDecoder2.GetString(1579581888));
				}
			}
			new TypedRun((!(Math.Abs(Size) > 20000f)) ? ((int)(Size * 65536f)) : 1310720000, Border).WriteTo(writer, null);
		}
		if (Spacing != 0)
		{
			writer.cgvz(StringDecoder2.GetString(1579581914)).cgwo(Spacing);
		}
		if (GetCategory() == 0 && GetOwner() == BaseNode.NodeState.__N0E624003918BE112D0277760)
		{
			writer.cgvz(StringDecoder2.GetString(1579581925));
		}
	}

	internal AnnotationBlock CreateCopy()
	{
		AnnotationBlock block = new AnnotationBlock();
		block.SetChildren(GetChildren());
		block.alka = alka;
		block.Start = Start;
		block.Length = Length;
		return block;
	}

	internal static StyledElement2 Create()
	{
		return new KeywordOperator();
	}
}
