/*
 * Builds markup strings for clusters from fixed decoded fragments and twip-converted measurements,
 * and writes them into a text accumulator. RenderBlock walks a node's clusters and wraps each one
 * in a fixed opening and closing fragment. Inside the wrapper it writes the label markup from
 * BuildLabelMarkup, then either the node's marked ranges or each label group's text from
 * RenderItems. BuildLabelMarkup in turn uses BuildSegmentMarkup and BuildOffsetMarkup, and
 * AppendPlacement feeds it a detached cluster built from a source object. Nested pieces pass
 * through TextEscaper.DescribeValue before they are appended.
 */
using System.Text;
internal sealed class HtmlFragmentWriter : DynamicMemberBase
{
	public HtmlFragmentWriter()
	{
		Initialize(this);
	}

	protected static void Initialize(HtmlFragmentWriter writer)
	{
	}

	/// <summary>
	/// Both reads and changes the cluster: for a labelled cluster it swaps MarginBefore and
	/// MarginAfter. A second call on the same cluster therefore swaps them back, as happens when
	/// RenderBlock repeats this markup for later marked ranges.
	/// </summary>
	public static string BuildLabelMarkup(Cluster cluster, bool addMarker, PageLayout5 layout)
	{
		StringBuilder markup = new StringBuilder(StringDecoder2.GetString(1579400237));
		if (cluster.HasLabelledItem)
		{
			markup.Append(StringDecoder2.GetString(1579411504));
		}
		if (cluster.HasLowerAnchor() || cluster.HasUpperAnchor())
		{
			if (cluster.Parent.ShowsAnchors())
			{
				markup.Append(StringDecoder2.GetString(1579411648));
				if (cluster.HasLowerAnchor())
				{
					markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579411665) + PagerRenderer.FormatAnchor(cluster.LowerAnchor) + StringDecoder2.GetString(1579440918)));
				}
				if (cluster.HasUpperAnchor())
				{
					markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579411610) + PagerRenderer.FormatAnchor(cluster.UpperAnchor) + StringDecoder2.GetString(1579440918)));
				}
				markup.Append(StringDecoder2.GetString(1579412312));
			}
		}
		if (cluster.Provider == ProviderRegistry3.FourthProvider)
		{
			markup.Append(StringDecoder2.GetString(1579412328));
		}
		else if (cluster.Provider == ProviderRegistry3.ThirdProvider)
		{
			if (!cluster.HasLabelledItem)
			{
				markup.Append(StringDecoder2.GetString(1579412239));
			}
		}
		else if (cluster.Provider == ProviderRegistry3.FifthProvider)
		{
			markup.Append(StringDecoder2.GetString(1579412243));
		}
		if (cluster.HasLabelledItem)
		{
			double swap = cluster.MarginBefore;
			cluster.MarginBefore = cluster.MarginAfter;
			cluster.MarginAfter = swap;
		}
		// Each of these styles stays empty unless its measurement is above 3.0 and the provider
		// and labelled flag match one of the listed combinations.
		string afterStyle = string.Empty;
		string beforeStyle = string.Empty;
		string extentStyle = string.Empty;
		if (cluster.Extent > 3.0)
		{
			if (!cluster.HasLabelledItem)
			{
				// Uses MarginBefore after the swap, e.g. Extent 10 with MarginBefore 4 gives
				// ToTwips(6).
				extentStyle = StringDecoder2.GetString(1579412276) + PixelMath.ToTwips(cluster.Extent - cluster.MarginBefore) + StringDecoder2.GetString(1580700880);
			}
		}
		if (cluster.MarginAfter > 3.0)
		{
			if (cluster.Provider == ProviderRegistry3.FifthProvider || (cluster.Provider == ProviderRegistry3.ThirdProvider && !cluster.HasLabelledItem) || (cluster.Provider == ProviderRegistry3.SecondProvider && cluster.HasLabelledItem))
			{
				afterStyle = StringDecoder2.GetString(1579412419) + PixelMath.ToTwips(cluster.MarginAfter) + StringDecoder2.GetString(1580700880);
			}
			else if (cluster.Parent != null && !cluster.Parent.IsEmpty() && cluster.Provider == ProviderRegistry3.SecondProvider && !cluster.HasLabelledItem && cluster.MarginAfter - layout.GetDepth() > 0.0)
			{
				afterStyle = StringDecoder2.GetString(1579412419) + PixelMath.ToTwips(cluster.MarginAfter - layout.GetDepth()) + StringDecoder2.GetString(1580700880);
			}
		}
		if (cluster.MarginBefore > 3.0)
		{
			if (cluster.Provider == ProviderRegistry3.FifthProvider || (cluster.Provider == ProviderRegistry3.SecondProvider && !cluster.HasLabelledItem) || (cluster.Provider == ProviderRegistry3.ThirdProvider && cluster.HasLabelledItem))
			{
				beforeStyle = StringDecoder2.GetString(1579412434) + PixelMath.ToTwips(cluster.MarginBefore) + StringDecoder2.GetString(1580700880);
			}
		}
		// A styled first box takes precedence: its segment and indent markup is written, and the
		// three margin styles computed above are not used.
		if (cluster.GetFirstItem() != null && cluster.GetFirstItem().GetFirst().HasStyle())
		{
			int level = cluster.GetFirstItem().GetFirst().Style.Depth + 1;
			markup.Append(TextEscaper.DescribeValue(BuildSegmentMarkup(cluster.GetFirstItem().GetFirst(), cluster, level)));
			WordBox firstBox = cluster.GetFirstItem().GetFirst();
			// The first value is the box indent plus MarginBefore, both in twips; the second is
			// the indent alone.
			markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579385502) + (PixelMath.ToTwips(firstBox.Style.Indent) + PixelMath.ToTwips(cluster.MarginBefore)) + StringDecoder2.GetString(1580700880) + StringDecoder2.GetString(1579412450) + PixelMath.ToTwips(firstBox.Style.Indent) + StringDecoder2.GetString(1580700880) + StringDecoder2.GetString(1580690398)));
		}
		else if (beforeStyle != string.Empty || afterStyle != string.Empty || extentStyle != string.Empty)
		{
			markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579412367) + extentStyle + beforeStyle + afterStyle + StringDecoder2.GetString(1580690398)));
		}
		markup.Append(TextEscaper.DescribeValue(BuildOffsetMarkup(cluster)));
		// Skipped for any Height2 of zero or less, which is how RenderBlock suppresses this block
		// by setting -1. The height is written as twice Height2 passed through RoundHalfAway, and
		// a non-empty caption is written three times.
		if (cluster.Height2 > 0.0)
		{
			markup.Append(StringDecoder2.GetString(1579388238));
			markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579385817) + MathUtil2.RoundHalfAway(cluster.Height2 * 2.0) + StringDecoder2.GetString(1579440918)));
			markup.Append(TextEscaper.DescribeValue(StringDecoder2.GetString(1579385828) + MathUtil2.RoundHalfAway(cluster.Height2 * 2.0) + StringDecoder2.GetString(1579440918)));
			if (cluster.Caption != string.Empty)
			{
				markup.Append(StringDecoder2.GetString(1579385004));
				markup.Append(TextEscaper.DescribeValue(cluster.Caption));
				markup.Append(StringDecoder2.GetString(1579385014));
				markup.Append(TextEscaper.DescribeValue(cluster.Caption));
				markup.Append(StringDecoder2.GetString(1579385664));
				markup.Append(TextEscaper.DescribeValue(cluster.Caption));
				markup.Append(StringDecoder2.GetString(1579440918));
			}
			markup.Append(StringDecoder2.GetString(1579388252));
			// addMarker only has an effect when Height2 is positive.
			if (addMarker)
			{
				markup.Append(StringDecoder2.GetString(1579412354));
			}
		}
		markup.Append(StringDecoder2.GetString(1579400417));
		return markup.ToString();
	}

	/// <summary>
	/// Places the box's style id and the given level between fixed fragments.
	/// </summary>
	public static string BuildSegmentMarkup(WordBox box, Cluster cluster, int level)
	{
		string prefix = StringDecoder2.GetString(1579412391) + StringDecoder2.GetString(1579412063) + StringDecoder2.GetString(1579412079);
		string withId = prefix + box.Style.Id + StringDecoder2.GetString(1579440918) + StringDecoder2.GetString(1579412085);
		string result = withId + level + StringDecoder2.GetString(1579440918) + StringDecoder2.GetString(1579411970);
		return result;
	}

	/// <summary>
	/// Converts the cluster's Width2, Left and Floor to twips, in that order.
	/// </summary>
	public static string BuildOffsetMarkup(Cluster cluster)
	{
		string prefix = StringDecoder2.GetString(1579412013) + StringDecoder2.GetString(1579412028);
		string withWidth = prefix + PixelMath.ToTwips(cluster.Width2) + StringDecoder2.GetString(1580700880) + StringDecoder2.GetString(1579412172);
		string withLeft = withWidth + PixelMath.ToTwips(cluster.Left) + StringDecoder2.GetString(1580700880) + StringDecoder2.GetString(1579412190);
		string result = withLeft + PixelMath.ToTwips(cluster.Floor) + StringDecoder2.GetString(1580700880) + StringDecoder2.GetString(1579412201) + StringDecoder2.GetString(1580690398);
		return result;
	}

	/// <summary>
	/// Wraps the label markup for a detached cluster placed at left and floor, with height and
	/// caption looked up on source. It uses the same opening and closing fragments that RenderBlock
	/// puts around each cluster.
	/// </summary>
	public static void AppendPlacement(TextAccumulator accumulator, object source, double left, double floor, PageLayout5 layout)
	{
		accumulator.Buffer.Append(StringDecoder2.GetString(1579398474));
		Cluster cluster = new Cluster((LabelGroup) null, (ChartNode) null);
		cluster.Left = left;
		cluster.Floor = floor;
		double height = StringOps.GetDouble(source, StringDecoder2.GetString(1580717151), 1280549057, true);
		cluster.Height2 = height;
		cluster.Caption = StringOps.ValueOf(StringOps.GetValue(source, StringDecoder2.GetString(1580593294), 1266519994, true));
		string markup = BuildLabelMarkup(cluster, false, layout);
		accumulator.Buffer.Append(TextEscaper.DescribeValue(markup));
		accumulator.Buffer.Append(StringDecoder2.GetString(1579398494));
	}

	/// <summary>
	/// Walks every box in order and builds each payload; only boxes without a style get a tag
	/// appended to the group. The incoming first flag applies to the first box only, and false is
	/// used after it; the same group is returned.
	/// </summary>
	public static LabelGroup RenderItems(LabelGroup group, bool collapsed, bool first, Strategy strategy, PagerRenderer renderer, Cluster cluster)
	{
		object payload = null;
		DynamicArray<object> items = null;
		items = group.Items;
		int index = 0;
		while (index < items.Count)
		{
			WordBox box = (WordBox) items[index];
			index++;
			payload = box.BuildPayload();
			if (!box.HasStyle())
			{
				group.AppendState(TagRenderer.BuildTag(box, payload, first, renderer, cluster.HasLabelledItem), null);
			}
			first = false;
		}
		return group;
	}

	/// <summary>
	/// A group-head node and a node with no entries both produce the same single fragment and
	/// nothing else.
	/// </summary>
	public static void RenderBlock(ChartNode node, TextAccumulator accumulator, PagerRenderer renderer)
	{
		Cluster cluster;
		PageLayout5 layout = node.GetLayout().Page.GetPageLayout();
		if (node.Entries != null)
		{
			if (node.IsGroupHead)
			{
				accumulator.Buffer.Append(StringDecoder2.GetString(1579412211));
				return;
			}
			LabelGroup current = null;
			LabelGroup previous = null;
			int entryIndex = 0;
			DynamicArray<object> entries = node.Entries;
			while (entryIndex < entries.Count)
			{
				cluster = (Cluster) entries[entryIndex];
				entryIndex++;
				accumulator.Buffer.Append(StringDecoder2.GetString(1579398474));
				// Unsized clusters get -1 so that BuildLabelMarkup skips its height block; the
				// caption is cleared for every cluster.
				if (!cluster.IsSized)
				{
					cluster.Height2 = -1.0;
				}
				cluster.Caption = string.Empty;
				string markup = BuildLabelMarkup(cluster, false, layout);
				accumulator.Buffer.Append(TextEscaper.DescribeValue(markup));
				// With marked ranges, the node's output ends after the first cluster. Each range
				// after the first repeats the label markup behind a separator, then the wrapper is
				// closed and the method returns.
				if (node.HasOpenNode())
				{
					int rangeIndex = 0;
					DynamicArray<object> ranges = node.GetMarkedRanges();
					while (rangeIndex < ranges.Count)
					{
						Glyph2 range = (Glyph2) ranges[rangeIndex];
						int position = rangeIndex++;
						Glyph2 glyph = range;
						if (position > 0)
						{
							accumulator.Buffer.Append(StringDecoder2.GetString(1579412125));
							string repeated = BuildLabelMarkup(cluster, false, layout);
							accumulator.Buffer.Append(TextEscaper.DescribeValue(repeated));
						}
						renderer.RenderGlyph(glyph);
					}
					accumulator.Buffer.Append(StringDecoder2.GetString(1579398494));
					return;
				}
				int groupIndex = 0;
				DynamicArray<object> groups = cluster.Groups;
				while (groupIndex < groups.Count)
				{
					LabelGroup group = (LabelGroup) groups[groupIndex];
					groupIndex++;
					current = RenderItems(group, node.GetIsCollapsed(), false, Strategy.Strict, renderer, cluster);
					// A separator goes between consecutive groups only when neither the previous
					// group's last label nor this group's first label equals one fixed string,
					// compared by value. previous is reset after each cluster, so no separator
					// comes before a cluster's first group.
					if (previous != null && previous.GetLastLabel() != StringDecoder2.GetString(1580706615) && current.GetFirstLabel() != StringDecoder2.GetString(1580706615))
					{
						accumulator.Buffer.Append(StringDecoder2.GetString(1579412143));
					}
					string text = current.BuildText();
					accumulator.Buffer.Append(TextEscaper.DescribeValue(text));
					previous = current;
				}
				accumulator.Buffer.Append(StringDecoder2.GetString(1579398494));
				previous = null;
			}
			return;
		}
		accumulator.Buffer.Append(StringDecoder2.GetString(1579412211));
	}
}
