/*
 * Holds four edge distances and moves them to and from XML attributes, one per edge, with the same
 * names for writing and reading. WriteNonZeroAttributes skips zero edges, while WriteAllAttributes
 * writes all four. ReadAttributes sets only the edges it finds.
 */
using System;
using System.Xml;

namespace DraneZo;

public sealed partial class MarginInfo : ICloneable
{
	private double left;

	private double right;

	private double top;

	private double bottom;

	public double Left
	{
		get
		{
			return left;
		}
		set
		{
			left = value;
		}
	}

	public double Right
	{
		get
		{
			return right;
		}
		set
		{
			right = value;
		}
	}

	public double Top
	{
		get
		{
			return top;
		}
		set
		{
			top = value;
		}
	}

	public double Bottom
	{
		get
		{
			return bottom;
		}
		set
		{
			bottom = value;
		}
	}

	/// <summary>
	/// The parameters run left, bottom, right, top, so new MarginInfo(1, 2, 3, 4) gives Left 1,
	/// Bottom 2, Right 3, Top 4.
	/// </summary>
	public MarginInfo(double left, double bottom, double right, double top)
	{
		this.left = left;
		this.bottom = bottom;
		this.right = right;
		this.top = top;
	}

	public object Clone()
	{
		// The clone holds copies of the four doubles, so editing it leaves this instance
		// unchanged.
		MarginInfo obj = new MarginInfo
		{
			Left = Left,
			Right = Right,
			Top = Top,
			Bottom = Bottom
		};
		return obj;
	}

	internal bool IsZero()
	{
		if (DictionaryValueReader.gipc(Left, 0.0) && DictionaryValueReader.gipc(Right, 0.0) && DictionaryValueReader.gipc(Top, 0.0))
		{
			return DictionaryValueReader.gipc(Bottom, 0.0);
		}
		return false;
	}

	internal void WriteNonZeroAttributes(XmlTextWriter writer)
	{
		// Nothing is written when IsZero holds. Otherwise only edges that are not exactly 0.0 are
		// written: Left 5 with the others 0 yields just the left attribute.
		if (IsZero())
		{
			return;
		}
		if (Left != 0.0)
		{
			double left = Left;
			writer.WriteAttributeString(StringTable2.eqpa(734290674), left.ToString());
		}
		if (Right != 0.0)
		{
			double right = Right;
			writer.WriteAttributeString(StringTable2.eqpa(734290687), right.ToString());
		}
		if (Top != 0.0)
		{
			double top = Top;
			writer.WriteAttributeString(StringTable2.eqpa(734273174), top.ToString());
		}
		if (Bottom != 0.0)
		{
			double bottom = Bottom;
			writer.WriteAttributeString(StringTable2.eqpa(734293812), bottom.ToString());
		}
	}

	internal void WriteAllAttributes(XmlTextWriter writer)
	{
		double left = Left;
		writer.WriteAttributeString(StringTable2.eqpa(734290674), left.ToString());
		double right = Right;
		writer.WriteAttributeString(StringTable2.eqpa(734290687), right.ToString());
		double top = Top;
		writer.WriteAttributeString(StringTable2.eqpa(734273174), top.ToString());
		double bottom = Bottom;
		writer.WriteAttributeString(StringTable2.eqpa(734293812), bottom.ToString());
	}

	internal void ReadAttributes(XmlReader reader)
	{
		// The loop visits every attribute by index and ignores names that match no edge. Edges
		// absent from the element keep their values. Afterwards the reader stays on the last
		// attribute rather than returning to the element.
		int attributeCount = reader.AttributeCount;
		for (int i = 0; i < attributeCount; i++)
		{
			reader.MoveToAttribute(i);
			string name = reader.Name;
			if (name == StringTable2.eqpa(734290674))
			{
				Left = Table.haex(reader.Value);
				continue;
			}
			if (name == StringTable2.eqpa(734290687))
			{
				Right = Table.haex(reader.Value);
				continue;
			}
			if (name == StringTable2.eqpa(734273174))
			{
				Top = Table.haex(reader.Value);
				continue;
			}
			if (name == StringTable2.eqpa(734293812))
			{
				Bottom = Table.haex(reader.Value);
			}
		}
	}

	internal bool HasNonZero()
	{
		// This uses exact comparison: Left, Right and Top 0 with Bottom 2 returns true through the
		// final check.
		if (Left == 0.0 && Right == 0.0 && Top == 0.0)
		{
			return Bottom != 0.0;
		}
		return true;
	}
}
