/*
 * Renders a layout node tree as indented text for debugging. ToDebugString rents a pooled
 * StringBuilder and starts at the root with an empty indent and the node marked as last.
 * AppendDebugInfo writes one line per node with its trimmed element name, node type name, order,
 * and an optional source id and title. It then walks the node's child lists through a DebugWriter
 * that carries the shared builder and the lengthened indent, so each nested level calls
 * AppendDebugInfo again with a longer prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;

internal static class DebugFormatting
{
	internal static string ToDebugString(this LayoutBuilder.LayoutNode node)
	{
		StringBuilder stringBuilder = StringBuilderPool.Rent();
		node.AppendDebugInfo(stringBuilder, string.Empty, true);
		string result = stringBuilder.ToString();
		// The builder goes back to the pool only after its text has been copied out into result.
		StringBuilderPool.Return(stringBuilder);
		return result;
	}

	internal static void AppendDebugInfo(this LayoutBuilder.LayoutNode node, StringBuilder builder, string indent, bool isLast)
	{
		DebugFormatting.DebugWriter writer = new DebugFormatting.DebugWriter();
		writer.Builder = builder;
		writer.Indent = indent;
		writer.Builder.Append(writer.Indent);
		bool flag = isLast;
		// The last sibling gets a different marker, and a different indent piece is added for its
		// children, than earlier siblings get.
		if (flag)
		{
			writer.Builder.Append(StringDecoder2.GetString(1580287756));
			writer.Indent += StringDecoder2.GetString(1580665401);
		}
		else
		{
			writer.Builder.Append(StringDecoder2.GetString(1580287751));
			writer.Indent += StringDecoder2.GetString(1580287774);
		}
		// The lower-cased name is cut at the last occurrence of a fixed suffix, but only when it
		// ends with that suffix; other names are kept whole.
		string text = node.GetElement().GetName().ToLower();
		bool flag2 = text.EndsWith(StringDecoder2.GetString(1580287962));
		if (flag2)
		{
			text = text.Substring(0, text.LastIndexOf(StringDecoder2.GetString(1580287962)));
		}
		writer.Builder.AppendFormat(StringDecoder2.GetString(1580288856), text, node.GetType().Name, node.Order);
		// Page list elements never show a source id; other elements show it only when it is
		// non-empty.
		bool flag3 = node.GetElement() as IPageList == null && !string.IsNullOrEmpty(node.GetElement().Style().GetSource().Id);
		if (flag3)
		{
			writer.Builder.AppendFormat(StringDecoder2.GetString(1580288892), node.GetElement().Style().GetSource().Id);
		}
		IStyleSettings settings = node as IStyleSettings;
		bool flag4 = settings != null;
		if (flag4)
		{
			writer.Builder.AppendFormat(StringDecoder2.GetString(1580287905), settings.GetTitle());
		}
		writer.Builder.Append('\n');
		// Both delegates are bound to the same writer, so every list below shares one builder and
		// the indent grown above; lists are written in this fixed order.
		Action<string, List<LayoutBuilder.LayoutNode>> action = new Action<string, List<LayoutBuilder.LayoutNode>>(writer.AppendNodes);
		Action<string, List<IPropertySet>> action2 = new Action<string, List<IPropertySet>>(writer.AppendRecords);
		action(StringDecoder2.GetString(1580288882), node.Hidden);
		action2(StringDecoder2.GetString(1580288788), node.Items);
		action(StringDecoder2.GetString(1580288828), node.Positioned);
		action2(StringDecoder2.GetString(1580288971), node.AdditionalItems);
		action(StringDecoder2.GetString(1580288976), node.Flowing);
		action(StringDecoder2.GetString(1580289022), node.Floating);
	}

	private sealed class DebugWriter
	{
		/// <summary>
		/// An empty list writes nothing, not even its heading; otherwise it writes the heading,
		/// then each node recursively, flagging only index Count-1 as last.
		/// </summary>
		internal void AppendNodes(string title, List<LayoutBuilder.LayoutNode> nodes)
		{
			bool flag = nodes.Count == 0;
			if (!flag)
			{
				this.Builder.Append(this.Indent).AppendFormat(StringDecoder2.GetString(1580288837), title);
				for (int i = 0; i < nodes.Count; i++)
				{
					nodes[i].AppendDebugInfo(this.Builder, this.Indent, i == nodes.Count - 1);
				}
			}
		}

		/// <summary>
		/// Works like AppendNodes for property sets, handing each one to
		/// TreeDumpExtensions.AppendDebugInfo with the same last-item rule.
		/// </summary>
		internal void AppendRecords(string title, List<IPropertySet> records)
		{
			bool flag = records.Count == 0;
			if (!flag)
			{
				this.Builder.Append(this.Indent).AppendFormat(StringDecoder2.GetString(1580288837), title);
				for (int i = 0; i < records.Count; i++)
				{
					TreeDumpExtensions.AppendDebugInfo(records[i], this.Builder, this.Indent, i == records.Count - 1);
				}
			}
		}

		public StringBuilder Builder;

		public string Indent;
	}
}
