/*
 * A node that holds either a list of child nodes or a set of named attributes, and writes itself
 * followed by everything it holds. WriteNode writes this node's own entry between output.tgl and
 * output.tgm, where the byzw() text of each child or attribute appears in a bracketed array. It
 * then calls WriteNode on every child and attribute in turn.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class ConfigNode : FontMetricsBase
{
	private ArrayList children;
	private SortedList2 namedChildren;
	internal ConfigNode(BlockStore store)
		: base(store)
	{
		children = new ArrayList();
		namedChildren = new SortedList2();
	}

	internal void AddChild(ConfigNode graphic)
	{
		children.Add(graphic);
	}

	internal void AddAttribute(string name, FontMetricsBase graphic)
	{
		// Names must be non-empty and unique; a repeated name throws rather than replacing the
		// earlier value.
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException(StringTable.xjd(-301289539));
		}

		if (namedChildren.ContainsKey(name))
		{
			throw new ArgumentException(StringTable.xjd(-301225840) + name + StringTable.xjd(-301289575));
		}

		namedChildren.Add(name, graphic);
	}

	public override void WriteNode(PdfWriter2 output)
	{
		// A node may use list children or named attributes, but not both at once.
		if (children.Count > 0 && namedChildren.Count > 0)
		{
			throw new ArgumentException(StringTable.xjd(-301289593));
		}

		output.bfug(this);
		output.tgl();
		if (children.Count > 0)
		{
			StringBuilder writer = new StringBuilder(StringTable.xjd(-301289502));
			foreach (ConfigNode child in children)
			{
				writer.Append(child.byzw());
				writer.Append(' ');
			}

			writer.Append(']');
			output.tgi(StringTable.xjd(-301289511), writer.ToString());
		}
		else if (namedChildren.Count > 0)
		{
			var writer = new StringBuilder(StringTable.xjd(-301289502));
			foreach (string childName in namedChildren.Keys)
			{
				// Each entry is the name between two table strings, then a space, the attribute's
				// byzw() text and another space.
				writer.Append(StringTable.xjd(-301355190) + childName + StringTable.xjd(-301355198));
				writer.Append(' ');
				writer.Append(((FontMetricsBase)namedChildren[childName]).byzw());
				writer.Append(' ');
			}

			writer.Append(']');
			output.tgi(StringTable.xjd(-301247887), writer.ToString());
		}

		output.tgm();
		output.bfuh(this);
		// write out children (2nd pass)
		foreach (ConfigNode graphic in children)
		{
			graphic.WriteNode(output);
		}

		foreach (FontMetricsBase graphic in namedChildren.Values)
		{
			graphic.WriteNode(output);
		}
	}
}
