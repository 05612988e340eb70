/*
 * Renders an IPropertySet tree as indented text with box-drawing connectors. Every AppendTree
 * overload ends in the five-argument version, starting with an empty indent, isLast true and a
 * default FlagSet2 unless flags are given. That version writes one node, then recurses into each
 * child with a longer indent. ToTreeString runs the same walk on a StringBuilder from
 * StringBuilderPool and returns the builder to the pool after copying out the text. FlagSet2
 * switches optional parts: ShowRulers trims names, ShowGrid adds style tag ids, ShowBorders adds
 * four measurements and SnapToGrid rescales them.
 */
using System;
using System.Text;

internal static class TreeDumpExtensions
{
	internal static void AppendTree(this IPropertySet node, StringBuilder builder)
	{
		AppendTree(node, builder, new FlagSet2());
	}

	internal static void AppendTree(this IPropertySet node, StringBuilder builder, string indent, bool isLast)
	{
		AppendTree(node, builder, indent, isLast, new FlagSet2());
	}

	internal static void AppendTree(this IPropertySet node, StringBuilder builder, FlagSet2 flags)
	{
		AppendTree(node, builder, string.Empty, isLast: true, flags);
	}

	internal static void AppendTree(this IPropertySet node, StringBuilder builder, string indent, bool isLast, FlagSet2 flags)
	{
		// Zero and inherit values print through their own ToString. Other values are cast to
		// float, divided by 0.75 when SnapToGrid is set, and formatted as "#.#". For example, 15
		// becomes "20" with snapping, and 7.5 stays "7.5" without it.
		Func<CssValue, string> formatter = (CssValue value) => (!value.IsZero() && !value.IsInherit()) ? ((float)value / (flags.GetSnapToGrid() ? 0.75f : 1f)).ToString("#.#") : value.ToString();
		builder.Append(indent);
		// A last child gets a corner and blank padding beneath it. Other children get a tee and a
		// vertical bar, so the line continues down to their later siblings.
		if (isLast)
		{
			builder.Append("└───");
			indent += "    ";
		}
		else
		{
			builder.Append("├───");
			indent += "│   ";
		}
		SpriteDecorator decorator = node as SpriteDecorator;
		// Every path through the body returns, so this loop runs at most once. A group with no
		// targets prints a leaf marker and recurses into its pending target. Otherwise each target
		// is printed after its bracketed index.
		while (decorator != null && decorator.IsGroup())
		{
			if (decorator.GetTargets().Count == 0)
			{
				builder.Append("● - leaf");
				decorator.ApplyPendingTarget().AppendTree(builder, indent, isLast: false, flags);
				return;
			}
			foreach (Tuple<int, IPropertySet> item in decorator.GetTargets())
			{
				builder.AppendFormat("[{0}]", item.Item1);
				item.Item2.AppendTree(builder, indent, false, flags);
			}
			return;
		}
		if (node is LayoutBuilder.LayoutWrapper wrapper)
		{
			builder.Append(indent)
				.Append("■ - 7062b6b2107fb92bf47211b6: ");
			DebugFormatting.AppendDebugInfo(wrapper.GetNode(), builder, indent, true);
			return;
		}
		string name = node.GetName().ToLower();
		// Removes everything from the last occurrence of "operator" on, after lowercasing.
		if (flags.GetShowRulers() && name.EndsWith("operator"))
		{
			name = name.Substring(0, name.LastIndexOf("operator"));
		}
		builder.AppendFormat("● - [{0}] {1}", name, node.GetType().Name);
		if (flags.GetShowGrid() && node.Style() != null && node.Style().GetTag() != null && !string.IsNullOrEmpty(node.Style().GetTag().Id))
		{
			builder.AppendFormat(" {0}", node.Style().GetTag().Id);
		}
		if (flags.GetShowBorders())
		{
			builder.AppendFormat("({0}, {1}), ({2}, {3})", formatter(node.Horizontal()), formatter(node.Vertical()), formatter(node.Front()), formatter(node.Host()));
		}
		if (node is IStyleSettings titled)
		{
			builder.AppendFormat(" - {0}", titled.GetTitle());
		}
		builder.Append('\n');
		for (int i = 0; i < node.Extent().Count; i++)
		{
			// Only the final child is passed isLast true, which decides its connector.
			node.Extent()[i].AppendTree(builder, indent, i == node.Extent().Count - 1, flags);
		}
	}

	internal static string ToTreeString(this IPropertySet node)
	{
		return ToTreeString(node, new FlagSet2());
	}

	internal static string ToTreeString(this IPropertySet node, bool showBorders)
	{
		FlagSet2 flags = new FlagSet2();
		flags.SetShowBorders(showBorders);
		return ToTreeString(node, flags);
	}

	internal static string ToTreeString(this IPropertySet node, bool showBorders, bool snapToGrid)
	{
		FlagSet2 flags = new FlagSet2();
		flags.SetShowBorders(showBorders);
		flags.SetSnapToGrid(snapToGrid);
		return ToTreeString(node, flags);
	}

	internal static string ToTreeString(this IPropertySet node, FlagSet2 flags)
	{
		// The result string is copied out before the builder goes back to the pool.
		StringBuilder stringBuilder = StringBuilderPool.Rent();
		node.AppendTree(stringBuilder, flags);
		string result = stringBuilder.ToString();
		StringBuilderPool.Return(stringBuilder);
		return result;
	}
}
