/*
 * Turns ExtentGroup settings into markup text by joining string-table fragments with values that
 * ValueConverter2 formats, most of them converted from points to twips. BuildMarkup produces the
 * text for one group and uses BuildTargetReference and BuildPosition for sub-parts.
 * AppendAnnotation feeds it a temporary group built from a source object. RenderContent calls it
 * for each marker of a PriceBand before writing that marker's children or flagged changes. Apart
 * from the constructor, every method is static.
 */
using System;
using System.Text;

internal sealed partial class MarkupBuilder : MemberAccessor
{
	public MarkupBuilder()
	{
		Initialize(this);
	}

	protected static void Initialize(MarkupBuilder self)
	{
	}

	/// <summary>
	/// Builds the markup for the specified group.
	/// </summary>
	/// <param name="group">The group.</param>
	/// <param name="closeLink">If set to <c>true</c>, the closing part for the link is appended.</param>
	/// <param name="block">The block the group belongs to.</param>
	/// <returns></returns>
	public static System.String BuildMarkup(ExtentGroup group, System.Boolean closeLink, BlockNode block)
	{
		// This opening fragment and the closing one appended near the end wrap every result,
		// whichever optional parts fall between them.
		StringBuilder builder = new StringBuilder(StringTable5.Lookup(-843715863));

		if (group.HasBoundary)
		{
			builder.Append(StringTable5.Lookup(-843962740));
		}

		// The binding part needs one of the two group checks plus eivh.HasBindingFlag(). Inside
		// it, each check adds its own entry, so both, either or neither entry may appear between
		// the fixed opening and closing fragments.
		if (group.__nc0cde2e45110708fa4229259() || group.__nd34ea837d56c1b8d79975e79())
		{
			if (group.eivh.HasBindingFlag())
			{
				builder.Append(StringTable5.Lookup(-843962724));
				if (group.__nc0cde2e45110708fa4229259())
				{
					string first = ValueConverter2.cqab(StringTable5.Lookup(-843962707), MarkupRenderer.ResolveLabel(group.gtvt));
					builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(first, StringTable5.Lookup(-843720722))));
				}
				if (group.__nd34ea837d56c1b8d79975e79())
				{
					string second = ValueConverter2.cqab(StringTable5.Lookup(-843962526), MarkupRenderer.ResolveLabel(group.gtvv));
					builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(second, StringTable5.Lookup(-843720722))));
				}
				builder.Append(StringTable5.Lookup(-843962588));
			}
		}

		// Alignment adds at most one fragment: LegacyProtocol and ExtendedProtocol always add one,
		// LooseProtocol adds one only without a boundary, and StrictProtocol or any other value
		// adds none.
		if (group.Alignment == Alignment6.LegacyProtocol)
		{
			builder.Append(StringTable5.Lookup(-843962572));
		}
		else if (group.Alignment == Alignment6.LooseProtocol)
		{
			if (!group.HasBoundary)
			{
				builder.Append(StringTable5.Lookup(-843962409));
			}
		}
		else if (group.Alignment == Alignment6.ExtendedProtocol)
		{
			builder.Append(StringTable5.Lookup(-843962389));
		}

		// This swaps the caller's group in place for the rest of the call. The original order of
		// Minimum2 and Maximum2 is restored before returning.
		if (group.HasBoundary)
		{
			double swap = group.Minimum2;
			group.Minimum2 = group.Maximum2;
			group.Maximum2 = swap;
		}

		string rightPart = string.Empty;
		string leftPart = string.Empty;
		string ratioPart = string.Empty;

		// A part is emitted only for a value above 3; a value of 3 or less leaves it empty. The
		// ratio part is built only without a boundary, so it always sees the unswapped Minimum2.
		// For example, Ratio 10 and Minimum2 4 convert the difference of 6.
		if (group.Ratio > 3d)
		{
			if (!group.HasBoundary)
			{
				string head = ValueConverter2.cqab(StringTable5.Lookup(-843962496), ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Ratio - group.Minimum2)));
				ratioPart = ValueConverter2.cqab(head, StringTable5.Lookup(-844745277));
			}
		}

		// The right part is written for ExtendedProtocol, for LooseProtocol without a boundary, or
		// for StrictProtocol with one. With a boundary, Maximum2 now holds the caller's Minimum2,
		// so StrictProtocol with Minimum2 5 and Maximum2 2 writes a right part from 5.
		if (group.Maximum2 > 3d)
		{
			if (group.Alignment == Alignment6.ExtendedProtocol
				|| (group.Alignment == Alignment6.LooseProtocol && !group.HasBoundary
					|| group.Alignment == Alignment6.StrictProtocol && group.HasBoundary))
			{
				string head = ValueConverter2.cqab(StringTable5.Lookup(-843962469), ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Maximum2)));
				rightPart = ValueConverter2.cqab(head, StringTable5.Lookup(-844745277));
			}
			else if (group.eivh != null && !group.eivh.IsLeftmost() && group.Alignment == Alignment6.StrictProtocol
				&& !group.HasBoundary && block.GetRight() - block.GetRight() > 0d)
			{
				string head = ValueConverter2.cqab(StringTable5.Lookup(-843962469), ValueConverter2.cpzx(DoubleComparer.PointsToTwips(block.GetRight() - block.GetRight())));
				rightPart = ValueConverter2.cqab(head, StringTable5.Lookup(-844745277));
			}
		}

		// The left part mirrors the right-part rule: ExtendedProtocol, StrictProtocol without a
		// boundary, or LooseProtocol with one. In the example above the swapped Minimum2 is 2,
		// which is not above 3, so no left part is written.
		if (group.Minimum2 > 3d)
		{
			if (group.Alignment == Alignment6.ExtendedProtocol
				|| (group.Alignment == Alignment6.StrictProtocol && !group.HasBoundary
					|| group.Alignment == Alignment6.LooseProtocol && group.HasBoundary))
			{
				string head = ValueConverter2.cqab(StringTable5.Lookup(-843962454), ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Minimum2)));
				leftPart = ValueConverter2.cqab(head, StringTable5.Lookup(-844745277));
			}
		}

		// When the first child's first entry has a style, the reference and the anchor are written
		// instead of the margins. In that case the ratio, left and right parts computed above are
		// dropped.
		if (group.GetFirstChild() != null && group.GetFirstChild().GetFirstEntry().HasStyle())
		{
			// The index passed on is fesp plus one, so fesp 0 is written as 1.
			int targetIndex = group.GetFirstChild().GetFirstEntry().Style.fesp + 1;
			builder.Append(ObjectFormatter.ggpu(BuildTargetReference(group.GetFirstChild().GetFirstEntry(), group, targetIndex)));

			SegmentNode segment = group.GetFirstChild().GetFirstEntry();
			// The first anchor value is converted fesk plus converted Minimum2, which is the
			// swapped value when the group has a boundary. The second anchor value is fesk alone.
			string anchor = ValueConverter2.cqab(StringTable5.Lookup(-843712154),
				ValueConverter2.cpzx(DoubleComparer.PointsToTwips(segment.Style.fesk) + DoubleComparer.PointsToTwips(group.Minimum2)));
			anchor = ValueConverter2.cqab(anchor, StringTable5.Lookup(-844745277));
			anchor = ValueConverter2.cqab(anchor, StringTable5.Lookup(-843962438));
			anchor = ValueConverter2.cqab(anchor, ValueConverter2.cpzx(DoubleComparer.PointsToTwips(segment.Style.fesk)));
			anchor = ValueConverter2.cqab(anchor, StringTable5.Lookup(-844745277));
			anchor = ValueConverter2.cqab(anchor, StringTable5.Lookup(-844706391));
			builder.Append(ObjectFormatter.ggpu(anchor));
		}
		else if (leftPart != string.Empty || rightPart != string.Empty || ratioPart != string.Empty)
		{
			// Margins are written in the fixed order ratio, left, right, and an empty part adds
			// nothing. This branch runs only when at least one part is non-empty.
			string margins = ValueConverter2.cqab(StringTable5.Lookup(-843964329), ratioPart);
			margins = ValueConverter2.cqab(margins, leftPart);
			margins = ValueConverter2.cqab(margins, rightPart);
			margins = ValueConverter2.cqab(margins, StringTable5.Lookup(-844706391));
			builder.Append(ObjectFormatter.ggpu(margins));
		}

		// The position part is written for every group, after any reference or margins.
		builder.Append(ObjectFormatter.ggpu(BuildPosition(group)));

		// This block is skipped for a Length of 0 or below, which includes the -1 that
		// RenderContent assigns to groups that are not imported.
		if (group.Length > 0d)
		{
			builder.Append(StringTable5.Lookup(-843712234));
			// Width and height both pass Length * 2 to Equality.clke, so Length 12 hands 24 to
			// clke for each.
			string width = ValueConverter2.cqab(StringTable5.Lookup(-843710555), ValueConverter2.cpzx(Equality.clke(group.Length * 2d)));
			builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(width, StringTable5.Lookup(-843720722))));
			string height = ValueConverter2.cqab(StringTable5.Lookup(-843710544), ValueConverter2.cpzx(Equality.clke(group.Length * 2d)));
			builder.Append(ObjectFormatter.ggpu(ValueConverter2.cqab(height, StringTable5.Lookup(-843720722))));

			// The label is written three times with different fragments around it. Of the callers
			// in this class, only AppendAnnotation leaves a label set.
			if (group.Label != string.Empty)
			{
				builder.Append(StringTable5.Lookup(-843710616));
				builder.Append(ObjectFormatter.ggpu(group.Label));
				builder.Append(StringTable5.Lookup(-843710706));
				builder.Append(ObjectFormatter.ggpu(group.Label));
				builder.Append(StringTable5.Lookup(-843710692));
				builder.Append(ObjectFormatter.ggpu(group.Label));
				builder.Append(StringTable5.Lookup(-843720722));
			}

			builder.Append(StringTable5.Lookup(-843712232));
			// Both callers in this class pass false.
			if (closeLink)
			{
				builder.Append(StringTable5.Lookup(-843964326));
			}
		}

		builder.Append(StringTable5.Lookup(-843715907));

		if (group.HasBoundary)
		{
			double restore = group.Minimum2;
			group.Minimum2 = group.Maximum2;
			group.Maximum2 = restore;
		}

		return builder.ToString();
	}

	public static String BuildTargetReference(SegmentNode segment, ExtentGroup group, int index)
	{
		string reference = ValueConverter2.cqab(StringTable5.Lookup(-843964289), StringTable5.Lookup(-843964377));
		reference = ValueConverter2.cqab(reference, StringTable5.Lookup(-843964361));
		reference = ValueConverter2.cqab(reference, ValueConverter2.cpzx(segment.Style.fesj));
		reference = ValueConverter2.cqab(reference, StringTable5.Lookup(-843720722));
		reference = ValueConverter2.cqab(reference, StringTable5.Lookup(-843964223));
		reference = ValueConverter2.cqab(reference, ValueConverter2.cpzx(index));
		reference = ValueConverter2.cqab(reference, StringTable5.Lookup(-843720722));
		reference = ValueConverter2.cqab(reference, StringTable5.Lookup(-843964198));
		return reference;
	}

	public static String BuildPosition(ExtentGroup group)
	{
		// Spacing, Weight and Offset are each converted to twips and written in that order. Each
		// value is followed by the same fragment that follows the margin values, and the part ends
		// with the same closer used for margins and anchors.
		string position = ValueConverter2.cqab(StringTable5.Lookup(-843964183), StringTable5.Lookup(-843964168));

		position = ValueConverter2.cqab(position, ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Spacing)));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-844745277));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-843964280));

		position = ValueConverter2.cqab(position, ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Weight)));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-844745277));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-843964250));

		position = ValueConverter2.cqab(position, ValueConverter2.cpzx(DoubleComparer.PointsToTwips(group.Offset)));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-844745277));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-843964235));
		position = ValueConverter2.cqab(position, StringTable5.Lookup(-844706391));

		return position;
	}

	public static void AppendAnnotation(TextBuilderWrapper writer, object source, double weight, double offset, BlockNode block)
	{
		// This is the same pair of wrapping fragments that RenderContent writes around each
		// marker.
		writer.Builder.Append(StringTable5.Lookup(-843718382));

		// Only Weight, Offset, Length and Label are assigned on this group, which has no block or
		// band, before BuildMarkup reads it.
		ExtentGroup group = new ExtentGroup((Block)null, (PriceBand)null);
		group.Weight = weight;
		group.Offset = offset;
		// If the value read from source is 0 or negative, BuildMarkup writes neither the size part
		// nor the label part.
		group.Length = ValueConverter2.cpzd(source, StringTable5.Lookup(-844729154), 1280549057, true);
		group.Label = ValueConverter2.cpzx(ValueConverter2.cpzc(source, StringTable5.Lookup(-844868247), 1266519994, true));

		String result = BuildMarkup(group, false, block);

		writer.Builder.Append(ObjectFormatter.ggpu(result));

		writer.Builder.Append(StringTable5.Lookup(-843718362));
	}

	public static Block ProcessChildren(Block block, System.Boolean isLocked, System.Boolean isFirst,
		CompareOptions2 options, MarkupRenderer renderer, ExtentGroup group)
	{
		object value = null;
		ElementList3<object> items = null;
		items = block.eool;
		// Every item in block.eool must be a SegmentNode, or the cast throws InvalidCastException.
		// EnsureValue runs for every item, but only unstyled items get a tag added.
		for (int i = 0; i < items.eviz; i++)
		{
			SegmentNode segment = (SegmentNode) items[i];
			value = segment.EnsureValue();
			if (!segment.HasStyle())
			{
				block.__n35614a8308e85b6c09c19891(TagWriter2.BuildTag(segment, value, isFirst, renderer, group.HasBoundary), null);
			}

			// isFirst is cleared after the first item even if that item was styled and got no tag.
			// With a styled first item, no tag is ever built with isFirst true.
			isFirst = false;
		}

		// Returns the block that was passed in, not a copy.
		return block;
	}

	public static void RenderContent(PriceBand band, TextBuilderWrapper writer, MarkupRenderer renderer)
	{
		BindingInfo binding = band.GetBinding();
		BlockNode block = binding.foac.__nb8d1b892fdf3849f5214703c();

		// A band with no markers, or a flat band, gets the same single fragment and nothing else.
		if (band.Markers == null)
		{
			writer.Builder.Append(StringTable5.Lookup(-843964085));
			return;
		}

		if (band.IsFlat)
		{
			writer.Builder.Append(StringTable5.Lookup(-843964085));
			return;
		}

		Block current = null;
		Block previous = null;
		ElementList3<object> markers = band.Markers;
		for (int markerIndex = 0; markerIndex < markers.eviz; markerIndex++)
		{
			ExtentGroup group = (ExtentGroup) markers[markerIndex];
			writer.Builder.Append(StringTable5.Lookup(-843718382));
			if (!group.IsImported)
			{
				// These assignments stay on the band's marker objects after the call. Groups that
				// are not imported keep Length -1, which makes BuildMarkup skip the size part, and
				// every processed group keeps an empty Label.
				group.Length = -1d;
			}

			group.Label = string.Empty;
			string markup = BuildMarkup(group, false, block);
			writer.Builder.Append(ObjectFormatter.ggpu(markup));

			// When this check is true, only the first marker is written: its flagged changes are
			// rendered, the wrapper is closed, and the method returns without reaching later
			// markers or any children.
			if (band.__n491ccebe0a8bb4f57cc85811())
			{
				ElementList3<object> flagged = band.CollectFlaggedItems();
				for (int flaggedIndex = 0; flaggedIndex < flagged.eviz; flaggedIndex++)
				{
					ChangeEvent change = (ChangeEvent) flagged[flaggedIndex];
					// Each flagged change after the first is preceded by a separator and a fresh
					// copy of the group's markup, so three changes produce the markup three times.
					// With no flagged changes, the markup appears once.
					if (flaggedIndex > 0)
					{
						writer.Builder.Append(StringTable5.Lookup(-843964071));
						string repeated = BuildMarkup(group, false, block);
						writer.Builder.Append(ObjectFormatter.ggpu(repeated));
					}

					renderer.__n8dcf2ebc63a9ac8cebe6e049(change);
				}

				writer.Builder.Append(StringTable5.Lookup(-843718362));
				return;
			}

			ElementList3<object> children = group.Children;
			for (int childIndex = 0; childIndex < children.eviz; childIndex++)
			{
				Block child = (Block) children[childIndex];
				current = ProcessChildren(child, band.GetIsLocked(), false, CompareOptions2.dsme, renderer, group);
				// A separator goes between consecutive children only when neither check result
				// equals that string-table value. The first child of a marker never gets a
				// separator because previous is null.
				if (previous != null
					&& previous.__nd09d6e318376f50d9cc142a0() != StringTable5.Lookup(-844756260)
					&& current.__n2ad2102d64832211ca6f0c11() != StringTable5.Lookup(-844756260))
				{
					writer.Builder.Append(StringTable5.Lookup(-843964041));
				}

				string summary = current.GetSummary();
				writer.Builder.Append(ObjectFormatter.ggpu(summary));
				previous = current;
			}

			writer.Builder.Append(StringTable5.Lookup(-843718362));
			// Resetting previous here keeps a separator from joining the last child of one marker
			// to the first child of the next.
			previous = null;
		}
	}
}
