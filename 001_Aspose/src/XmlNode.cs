/*
 * Serializes a node tree to text. It appends an opening piece with the name bjts, each attribute
 * as a key and value wrapped in table strings, and a closing piece, then each child in bjtt
 * recursively, then endText and a closing sequence with the name. The two AppendTo overloads
 * produce the same text, one into a ref string and one into visitor.Content.
 */
using System.Collections;

internal sealed class XmlNode : VisitableNode
{
	public readonly string endText;

	internal ArrayList attributes = new ArrayList();

	internal XmlNode(string name, string text)
	{
		bjts = name;
		// Null and empty text both become string.Empty, so endText is never null.
		if (text == null || text.Length == 0)
		{
			endText = string.Empty;
		}
		else
		{
			endText = text;
		}
	}

	internal override void AppendTo(ref string text)
	{
		text = text + StringTable.xjd(-301382652) + bjts;
		// Each item is cast to XmlAttribute by the foreach, so any other type in attributes throws
		// InvalidCastException.
		foreach (XmlAttribute item in attributes)
		{
			text = text + StringTable.xjd(-301352415) + item.Key + StringTable.xjd(-301382532) + item.Value + StringTable.xjd(-301352431);
		}
		text = text + StringTable.xjd(-301382549);
		foreach (VisitableNode child in bjtt)
		{
			child.AppendTo(ref text);
		}
		// endText comes after all children and before the closing sequence.
		text = text + endText + StringTable.xjd(-301352406) + bjts + StringTable.xjd(-301382549);
	}

	internal override void AppendTo(Visitor visitor)
	{
		visitor.Content = visitor.Content + StringTable.xjd(-301382652) + bjts;
		foreach (XmlAttribute item in attributes)
		{
			Visitor target = visitor;
			target.Content = target.Content + StringTable.xjd(-301352415) + item.Key + StringTable.xjd(-301382532) + item.Value + StringTable.xjd(-301352431);
		}
		visitor.Content += StringTable.xjd(-301382549);
		foreach (VisitableNode child in bjtt)
		{
			child.AppendTo(visitor);
		}
		Visitor closing = visitor;
		closing.Content = closing.Content + endText + StringTable.xjd(-301352406) + bjts + StringTable.xjd(-301382549);
	}
}
