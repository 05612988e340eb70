/*
 * Turns word-processing paragraphs, runs of grouped-style paragraphs and formulas into HTML
 * elements and CSS declarations. ConvertParagraph sends text frames to FrameConversion and
 * grouped-style paragraphs to ConvertGroupedParagraphs. For other paragraphs it picks or reuses a
 * target element, moves in any elements queued for it through RegisterList, and lets
 * BuildParagraphContent fill it. BuildParagraphContent gathers declarations through
 * AddParagraphStyles, ConvertBorders and the break font, and passes the child nodes to
 * FieldRegistry and NodeCollectionProcessor. It then stores on the element only what its built-in
 * style block does not already say. The static pendingElements map is shared by all calls, and its
 * entries stay until their target is converted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenbeMex;
using ZenbeMex.Math;
using ZenbeMex.Rendering;
using ZenbeMex.Saving;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;

/// <summary>
/// Converts Word paragraphs to HTML elements and CSS declarations.
/// </summary>
internal static class ParagraphConverter
{
	/// <summary>
	/// Style identifier whose consecutive paragraphs are grouped into one block.
	/// </summary>
	private const int GroupedStyleIdentifier = 181;

	/// <summary>
	/// Elements that wait for the element with the given id.
	/// </summary>
	static Dictionary<Guid, List<Element3>> pendingElements;

	static ParagraphConverter()
	{
		// The map is keyed by the id that an element's wrapper returns from hhl(). Each list keeps
		// insertion order and may hold the same element more than once. ConvertParagraph drains a
		// key and removes it when it converts the matching target.
		pendingElements = new Dictionary<Guid, List<Element3>>();
	}

	/// <summary>
	/// Stores an element that must be put into the element with the given id.
	/// </summary>
	internal static void RegisterList(Guid id, Element3 element)
	{
		// An existing list gets the element appended. Otherwise a new one-element list is stored,
		// so no list is empty when it is first stored.
		if (pendingElements.ContainsKey(id))
		{
			pendingElements[id].Add(element);
			return;
		}
		pendingElements.Add(id, new List<Element3>(1) { element });
	}

	/// <summary>
	/// Converts the paragraph node.
	/// </summary>
	/// <param name="paragraph">The paragraph node.</param>
	/// <param name="parent">The element that receives the result.</param>
	/// <param name="ownElement">Whether this paragraph gets an element of its own.</param>
	/// <param name="stylesheet">The stylesheet that collects the style blocks.</param>
	/// <returns>Returns next node.</returns>
	internal static Node ConvertParagraph(Paragraph paragraph, Element3 parent, bool ownElement, CssStylesheet stylesheet)
	{
		// Text frames are handed off whole, and their return value decides where the caller
		// resumes; none of the steps below run for them.
		if (FrameConversion.GetFrameKind(paragraph) == FrameConversion.FrameKind.TextFrame)
		{
			return FrameConversion.ConvertFrame(paragraph, parent, stylesheet);
		}
		// Grouped paragraphs consume the following siblings of the same style, so the returned
		// node may be several paragraphs ahead.
		if (IsGroupedStyle(paragraph))
		{
			return ConvertGroupedParagraphs(paragraph, parent, stylesheet);
		}
		Element3 target;
		// Without an own element, the paragraph's content and declarations go straight onto
		// parent, and the pending lookup below then uses the parent's id.
		if (!ownElement)
		{
			target = parent;
		}
		else
		{
			// The listed plain styles get a FlowOnlyElement. Heading1 to Heading5 map to levels 1
			// to 5, and Heading6 to Heading9 all collapse to level 6. Any other style, including
			// user styles, gets a FragmentElement.
			switch (paragraph.ParagraphFormat.StyleIdentifier)
			{
				case StyleIdentifier.Normal:
				case StyleIdentifier.Header:
				case StyleIdentifier.Footer:
				case StyleIdentifier.Caption:
				case StyleIdentifier.Title:
				case StyleIdentifier.NormalWeb:
					target = new FlowOnlyElement();
					break;
				case StyleIdentifier.Heading1:
					target = new HeadingElement(1);
					break;
				case StyleIdentifier.Heading2:
					target = new HeadingElement(2);
					break;
				case StyleIdentifier.Heading3:
					target = new HeadingElement(3);
					break;
				case StyleIdentifier.Heading4:
					target = new HeadingElement(4);
					break;
				case StyleIdentifier.Heading5:
					target = new HeadingElement(5);
					break;
				case StyleIdentifier.Heading6:
				case StyleIdentifier.Heading7:
				case StyleIdentifier.Heading8:
				case StyleIdentifier.Heading9:
					target = new HeadingElement(6);
					break;
				default:
					target = new FragmentElement();
					break;
			}
			// A heading paragraph that contains any shape, searched in all descendants, is demoted
			// to a FragmentElement instead of a heading element.
			if (paragraph.ParagraphFormat.IsHeading && paragraph.HasChildNodes &&
			    paragraph.GetChildNodes(NodeType.Shape, true).Count > 0)
			{
				target = new FragmentElement();
			}
			parent.PrependElement(target);
		}
		// Elements queued through RegisterList for this target's id are moved into it before the
		// paragraph's own content is built. The key is then removed so they are not inserted
		// twice. The Count check skips the lookups when nothing is queued.
		if (pendingElements.Count > 0 && pendingElements.ContainsKey(((NodeWrapper)target).As().hhl()) &&
		    !CollectionHelpers.IsEmpty(pendingElements[((NodeWrapper)target).As().hhl()]))
		{
			foreach (Element3 pending in pendingElements[((NodeWrapper)target).As().hhl()])
			{
				target.Prepend(pending);
			}
			pendingElements.Remove(((NodeWrapper)target).As().hhl());
		}
		// includeBorders is true here, so the borders of neighbouring paragraphs are taken into
		// account.
		BuildParagraph(paragraph, target, true, stylesheet);
		// Returns the next sibling whatever its type; the caller resumes conversion there.
		return paragraph.NextSibling;
	}

	/// <summary>
	/// Converts the content and formatting of the paragraph.
	/// </summary>
	internal static DeclarationCollection BuildParagraph(Paragraph paragraph, Element3 element, bool includeBorders, CssStylesheet stylesheet)
	{
		// Same as BuildParagraphContent with no extra declarations to merge.
		return BuildParagraphContent(paragraph, element, includeBorders, stylesheet, null);
	}

	/// <summary>
	/// Converts the content and formatting of the paragraph, adding the given declarations.
	/// </summary>
	internal static DeclarationCollection BuildParagraphContent(Paragraph paragraph, Element3 element, bool includeBorders,
		CssStylesheet stylesheet, DeclarationCollection extraDeclarations)
	{
		DeclarationCollection declarations;
		DeclarationCollection ownDeclarations;
		// nodeFlag is read from the element's wrapper. It goes both to the style-block builder and
		// to AddParagraphStyles, where it decides whether negative left indents are kept.
		Style style = paragraph.ParagraphFormat.Style;
		bool nodeFlag = ((NodeWrapper)element).As().jaa();
		DeclarationCollection styleDeclarations = null;
		// Only built-in paragraph styles other than User become a shared class. The class name is
		// a fixed prefix plus the StyleIdentifier name. The block for that class is built and
		// added to the stylesheet on first use, then reused by every later paragraph of that
		// style.
		if (style != null && style.BuiltIn && style.StyleIdentifier != StyleIdentifier.User && style.Type == StyleType.Paragraph)
		{
			string styleName = style.StyleIdentifier.ToString();
			string className = string.Concat(StringResolver.bsm(-1069082034), styleName);
			StyleBlock existingBlock = stylesheet[className, false];
			if (existingBlock != null)
			{
				styleDeclarations = existingBlock.GetContents();
			}
			else
			{
				StyleBlock newBlock = StyleConverter.dvj(style, nodeFlag);
				styleDeclarations = newBlock.GetContents();
				stylesheet.Add(newBlock);
			}
			// The element gets the class name whether the block was new or reused.
			element.GetAttributes().iky().SetValue(className);
		}
		// declarations collects the paragraph's direct formatting. It starts empty, is built
		// independently of the style block, and is compared with that block further down.
		declarations = new DeclarationCollection();
		AddParagraphStyles(paragraph.ParagraphFormat, declarations, false, nodeFlag);
		if (includeBorders)
		{
			ConvertBorders(paragraph, declarations);
		}
		// The run formatting of the paragraph-break font is added to the same collection, after
		// the paragraph formatting.
		CssStyleConverter.BuildRunStyles(paragraph.ParagraphBreakFont, declarations);
		// One declaration produced by the steps above is dropped before extraDeclarations is
		// merged, so an entry of that name supplied by the caller survives.
		if (declarations.Contains(StringResolver.bsm(-1069137610)))
		{
			declarations.Remove(StringResolver.bsm(-1069137610));
		}
		declarations.MergeFrom(extraDeclarations, true);
		// This changes the source paragraph itself, merging adjacent runs that have identical
		// formatting, before its child nodes are read.
		paragraph.JoinRunsWithSameFormatting();
		NodeCollection childNodes = paragraph.ChildNodes;
		if (paragraph.ParagraphFormat.Bidi)
		{
			element.GetAttributes().epy((INamedValue)QuoteStyle.Verbatim);
		}
		// ContinueField returns the child node from which processing resumes; a null result skips
		// child processing entirely.
		Node startNode = FieldRegistry.ContinueField(((NodeWrapper)element).As().hhl(), paragraph, element, declarations, stylesheet);
		if (startNode != null)
		{
			NodeCollectionProcessor.ProcessNodesFrom(childNodes, startNode, element, declarations, stylesheet);
		}
		// When a style block exists, only entries that differ from it go into the element's own
		// entries. Without one, every declaration goes in. An empty result creates no own entries
		// at all.
		ownDeclarations = null;
		if (styleDeclarations != null)
		{
			DeclarationCollection changed = StyleEntries.ExcludeUnchanged(styleDeclarations, declarations);
			if (!changed.IsEmpty())
			{
				ownDeclarations = StyleEntries.GetOrCreateEntriesByName(element, null, stylesheet);
				ownDeclarations.MergeFrom(changed, true);
			}
		}
		else if (!declarations.IsEmpty())
		{
			ownDeclarations = StyleEntries.GetOrCreateEntriesByName(element, null, stylesheet);
			ownDeclarations.MergeFrom(declarations, true);
		}
		// One named declaration is never kept in the element's own entries, though it stays in the
		// returned collection.
		if (ownDeclarations != null && ownDeclarations.Contains(StringResolver.bsm(-1069136736)))
		{
			ownDeclarations.Remove(StringResolver.bsm(-1069136736));
		}
		// A paragraph with no runs, whose text is exactly one of three control characters, still
		// gets a text element marked ImportMarker.Disabled. Its content is one of two resolved
		// strings, chosen by comparing the paragraph text with a third.
		if (paragraph.Runs.Count <= 0 && StringHelpers.EqualsAnyOfThreeChars(paragraph.GetText(), '\r', '\u0007', '\u000C'))
		{
			TextElement2 text = element.PrependElement(new TextElement2(paragraph.GetText() == StringResolver.bsm(-1069163763)
				? StringResolver.bsm(-1069163760)
				: StringResolver.bsm(-1069163771)));
			// In this case the declaration removed from declarations earlier is also removed from
			// the element's own entries.
			if (ownDeclarations != null)
			{
				ownDeclarations.Remove(StringResolver.bsm(-1069137610));
			}
			StyleEntries.GetOrCreateEntriesByName(text, null, stylesheet).Add(ImportMarker.Disabled);
		}
		else if (paragraph.Runs.Count > 0 && !paragraph.IsListItem && declarations.Contains(StringResolver.bsm(-1069136448)))
		{
			// With a percentage line height on a paragraph that has runs and is not a list item,
			// the first run's font size is written in points. It is skipped when a declared
			// font-size length is already within MathHelper's tolerance of it. Example: a 12 pt
			// first run with 12pt declared adds nothing, while 10pt declared or no font size adds
			// 12pt.
			if (((LineHeightValue)declarations[StringResolver.bsm(-1069136448)]).IsPercent())
			{
				bool addFontSize = true;
				if (declarations.Contains(StringResolver.bsm(-1069137363)))
				{
					FontSize fontSize = (FontSize)declarations[StringResolver.bsm(-1069137363)];
					addFontSize = !fontSize.IsLength() ||
					              MathHelper.AreNotClose(fontSize.GetLength().FloatValue, (float)paragraph.Runs[0].Font.Size);
				}
				if (addFontSize)
				{
					// The element's own entries are created only now if nothing earlier needed
					// them.
					if (ownDeclarations == null)
					{
						ownDeclarations = StyleEntries.GetOrCreateEntriesByName(element, null, stylesheet);
					}
					ownDeclarations.Contains2(FontSize.FromLength(Length.FromValueWithUnit(paragraph.Runs[0].Font.Size, Length.Unit.Pt)));
				}
			}
		}
		// A paragraph made of one run whose text is exactly one of two control characters gets a
		// text element of a resolved string, marked ImportMarker.Disabled. This can coincide with
		// the line-height branch above but never with the no-run branch.
		if (paragraph.Runs.Count == 1 && paragraph.Runs[0] != null &&
		    StringHelpers.EqualsEitherChar(paragraph.Runs[0].Text, '\u000B', '\u000C'))
		{
			StyleEntries.GetOrCreateEntriesByName(element.PrependElement(new TextElement2(StringResolver.bsm(-1069163771))), null, stylesheet)
				.Add(ImportMarker.Disabled);
		}
		// Returns the full collection of direct declarations, not only those stored on the
		// element.
		return declarations;
	}

	/// <summary>
	/// Gets a value that indicates whether the paragraph has no content.
	/// </summary>
	internal static bool IsEmptyParagraph(Paragraph paragraph)
	{
		// Null yields false. Otherwise the paragraph must have no child nodes, and its text must
		// equal one resolved string.
		return paragraph != null && paragraph.ChildNodes.Count <= 0 &&
		       paragraph.GetText() == StringResolver.bsm(-1069163763);
	}

	/// <summary>
	/// Walks backwards over bookmark starts and ends only. Any other non-paragraph node, such as a
	/// table, stops the search and yields null.
	/// </summary>
	private static Paragraph GetPreviousParagraph(Paragraph paragraph)
	{
		if (paragraph == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069163741), StringResolver.bsm(-1069186044));
		}
		for (Node sibling = paragraph.PreviousSibling; sibling != null; sibling = sibling.PreviousSibling)
		{
			if (sibling.NodeType == NodeType.Paragraph)
			{
				return (Paragraph)sibling;
			}
			if (sibling.NodeType != NodeType.BookmarkStart && sibling.NodeType != NodeType.BookmarkEnd)
			{
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// Mirror of GetPreviousParagraph in the forward direction, with the same rule for bookmarks.
	/// </summary>
	private static Paragraph GetNextParagraph(Paragraph paragraph)
	{
		if (paragraph == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069163720), StringResolver.bsm(-1069186044));
		}
		for (Node sibling = paragraph.NextSibling; sibling != null; sibling = sibling.NextSibling)
		{
			if (sibling.NodeType == NodeType.Paragraph)
			{
				return (Paragraph)sibling;
			}
			if (sibling.NodeType != NodeType.BookmarkStart && sibling.NodeType != NodeType.BookmarkEnd)
			{
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// Converts a run of consecutive paragraphs of the grouped style into one block.
	/// </summary>
	/// <returns>Returns next node.</returns>
	private static Node ConvertGroupedParagraphs(Paragraph paragraph, Element3 parent, CssStylesheet stylesheet)
	{
		// Rejects a paragraph of another style. The message includes the identifier's name and its
		// integer value.
		if (!IsGroupedStyle(paragraph))
		{
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069163723),
				paragraph.ParagraphFormat.StyleIdentifier, (int)paragraph.ParagraphFormat.StyleIdentifier));
		}
		Paragraph current;
		DeclarationCollection itemDeclarations;
		// One FragmentElement container holds all grouped paragraphs. It takes the first
		// paragraph's formatting, borders included, plus clear on both sides. The style block of
		// the first paragraph's style is offered to the stylesheet through TryAddBlock.
		FragmentElement container = parent.PrependElement(new FragmentElement());
		bool nodeFlag = ((NodeWrapper)parent).As().jaa();
		DeclarationCollection containerDeclarations = StyleEntries.GetOrCreateEntriesByName(container, null, stylesheet);
		AddParagraphStyles(paragraph.ParagraphFormat, containerDeclarations, true, nodeFlag);
		containerDeclarations.Add(ClearValue.Both);
		StyleBlock styleBlock = StyleConverter.dvj(paragraph.ParagraphFormat.Style, nodeFlag);
		stylesheet.TryAddBlock(styleBlock);
		current = paragraph;
		// Each paragraph becomes a FlowOnlyElement with the first paragraph's style class, a zero
		// margin, BorderBottomStyle.Default, and bottom padding equal to its own space after. For
		// example, SpaceAfter 6 gives 6 pt of padding.
		do
		{
			FlowOnlyElement item = container.PrependElement(new FlowOnlyElement());
			AttributeSet attributes = item.GetAttributes().iky();
			attributes.SetEntry(new CssClassList(paragraph.ParagraphFormat.Style.StyleIdentifier.ToString(), false));
			itemDeclarations = StyleEntries.GetOrCreateEntriesByName(item, null, stylesheet);
			itemDeclarations.Add(MarginStyle.FromLength(Length.FromValueWithUnit(0f, Length.Unit.Pt)));
			itemDeclarations.Add(BorderBottomStyle.Default);
			itemDeclarations.Add(BottomPaddingValue.die(Length.FromValueWithUnit(current.ParagraphFormat.SpaceAfter, Length.Unit.Pt)));
			current.JoinRunsWithSameFormatting();
			// Field continuation is keyed by the parent's id, not the item's.
			Node startNode = FieldRegistry.ContinueField(((NodeWrapper)parent).As().hhl(), current, item, itemDeclarations, stylesheet);
			if (startNode != null)
			{
				NodeCollectionProcessor.ProcessNodesFrom(current.ChildNodes, startNode, item, itemDeclarations, stylesheet);
			}
			// When the siblings end or a non-paragraph follows, the method returns that next node
			// at once and skips the removal below. Otherwise the loop moves on while the next
			// paragraph still has the grouped style.
			Node next = current.NextSibling;
			if (next == null || next.NodeType != NodeType.Paragraph)
			{
				return next;
			}
			current = (Paragraph)next;
		}
		while (IsGroupedStyle(current));
		// Reached only when the loop ends on a paragraph of another style. One named declaration
		// is removed from the last item's entries, and that paragraph is returned so the caller
		// converts it next.
		itemDeclarations.Remove(StringResolver.bsm(-1069138828));
		return current;
	}

	private static bool IsGroupedStyle(Paragraph paragraph)
	{
		return (int)paragraph.ParagraphFormat.StyleIdentifier == GroupedStyleIdentifier;
	}

	/// <summary>
	/// Renders the formula to a PNG image and adds it to the element.
	/// </summary>
	/// <returns>Returns next node.</returns>
	internal static Node ConvertOfficeMath(OfficeMath officeMath, Element3 parent, CssStylesheet stylesheet)
	{
		ImageElement2 image;
		MemoryStream stream;
		// The formula is rendered as PNG into memory, and the stream is rewound to position 0 so
		// PngImage reads from the first byte. The image name comes from the parent's
		// NameGenerator, and its pixel size is taken at scale 1 and 96 dpi.
		OfficeMathRenderer renderer = officeMath.GetMathRenderer();
		ImageSaveOptions saveOptions = new ImageSaveOptions(SaveFormat.Png);
		stream = new MemoryStream();
		renderer.Save(stream, saveOptions);
		stream.Position = 0L;
		PngImage png = new PngImage(NameGenerator.GetFor((NodeWrapper)parent).NextId(), stream);
		System.Drawing.Size size = renderer.GetSizeInPixels(1f, 96f);
		image = new ImageElement2((IImageResource)png);
		image.SetHeight(size.Height);
		image.SetWidth(size.Width);
		// Display formulas are placed by justification. The centered kinds and Default give the
		// image DisplayValue.End and an initial margin. Right wraps it in a FragmentElement with
		// right text alignment. Left and Inline add it plainly. Non-display formulas are added
		// plainly.
		if (officeMath.DisplayType == OfficeMathDisplayType.Display)
		{
			if (officeMath.Justification == OfficeMathJustification.CenterGroup ||
			    officeMath.Justification == OfficeMathJustification.Center ||
			    officeMath.Justification == OfficeMathJustification.Default)
			{
				parent.PrependElement(image);
				DeclarationCollection imageDeclarations = StyleEntries.GetOrCreateEntriesByName(image, null, stylesheet);
				imageDeclarations.Add(DisplayValue.End);
				imageDeclarations.Add(MarginStyle.CreateInitial());
			}
			else if (officeMath.Justification == OfficeMathJustification.Right)
			{
				FragmentElement wrapper = parent.PrependElement(new FragmentElement());
				StyleEntries.GetOrCreateEntriesByName(wrapper, null, stylesheet).Add(TextAlign.Right);
				wrapper.PrependElement(image);
			}
			else if (officeMath.Justification == OfficeMathJustification.Left ||
			         officeMath.Justification == OfficeMathJustification.Inline)
			{
				parent.PrependElement(image);
			}
		}
		else
		{
			parent.PrependElement(image);
		}
		return officeMath.NextSibling;
	}

	/// <summary>
	/// Builds the top margin from the space before the paragraph.
	/// </summary>
	internal static MarginTop BuildSpaceBefore(ParagraphFormat format)
	{
		// Automatic spacing becomes a fixed 14 pt whatever SpaceBefore says. Otherwise SpaceBefore
		// is used in points, so 6 gives 6pt.
		if (format.SpaceBeforeAuto)
		{
			return MarginTop.FromLength(Length.FromValueWithUnit(14f, Length.Unit.Pt));
		}
		return MarginTop.FromLength(Length.FromValueWithUnit(format.SpaceBefore, Length.Unit.Pt));
	}

	/// <summary>
	/// Builds the bottom margin from the space after the paragraph.
	/// </summary>
	internal static MarginBottomValue BuildSpaceAfter(ParagraphFormat format)
	{
		// Same rule as BuildSpaceBefore: automatic spacing gives 14 pt, otherwise SpaceAfter in
		// points.
		if (format.SpaceAfterAuto)
		{
			return MarginBottomValue.FromLength(Length.FromValueWithUnit(14f, Length.Unit.Pt));
		}
		return MarginBottomValue.FromLength(Length.FromValueWithUnit(format.SpaceAfter, Length.Unit.Pt));
	}

	private static void ConvertBorders(Paragraph paragraph, DeclarationCollection declarations)
	{
		// Throws for null declarations; a null paragraph throws inside GetPreviousParagraph
		// instead.
		if (declarations == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069163848), StringResolver.bsm(-1069185420));
		}
		Paragraph previous = GetPreviousParagraph(paragraph);
		Paragraph next = GetNextParagraph(paragraph);
		// The paragraph's borders are combined with the previous paragraph's bottom and horizontal
		// borders and the next paragraph's top border. A missing neighbour passes null for its
		// parts.
		BorderConverter.AddMixedBorderRules(paragraph.ParagraphFormat.Borders,
			previous == null ? null : previous.ParagraphFormat.Borders.Bottom,
			previous == null ? null : previous.ParagraphFormat.Borders.Horizontal,
			next == null ? null : next.ParagraphFormat.Borders.Top,
			declarations);
	}

	/// <summary>
	/// Adds the declarations of the paragraph format.
	/// </summary>
	/// <param name="format">The paragraph format.</param>
	/// <param name="declarations">The declarations to fill.</param>
	/// <param name="includeBorders">Whether the borders are added.</param>
	/// <param name="allowAnyLeftIndent">Whether a negative left indent is added too.</param>
	internal static void AddParagraphStyles(ParagraphFormat format, DeclarationCollection declarations, bool includeBorders, bool allowAnyLeftIndent)
	{
		TextAlign alignment;
		// Borders here use the collapsed rules with no neighbour context and are merged with the
		// flag set to false.
		if (includeBorders)
		{
			DeclarationCollection borderDeclarations = new DeclarationCollection();
			BorderConverter.AddCollapsedBorderRules(format.Borders, borderDeclarations);
			declarations.MergeFrom(borderDeclarations, false);
		}
		// In right-to-left paragraphs Left and Right swap, so Left gives right alignment. Center
		// and Justify are unchanged, and any other value maps to Start. The result is added only
		// when it is not the default value.
		switch (format.Alignment)
		{
			case ParagraphAlignment.Left:
				alignment = format.Bidi ? TextAlign.Right : TextAlign.Left;
				break;
			case ParagraphAlignment.Right:
				alignment = format.Bidi ? TextAlign.Left : TextAlign.Right;
				break;
			case ParagraphAlignment.Center:
				alignment = TextAlign.Center;
				break;
			case ParagraphAlignment.Justify:
				alignment = TextAlign.Justify;
				break;
			default:
				alignment = TextAlign.Start;
				break;
		}
		if (!alignment.IsDefault)
		{
			declarations.Add(alignment);
		}
		// Top and bottom margins are added every time, even when zero.
		declarations.Add(BuildSpaceBefore(format));
		declarations.Add(BuildSpaceAfter(format));
		// The left indent is added when it is non-zero and positive, or of any sign when
		// allowAnyLeftIndent is set; for example, -18 is dropped unless the flag is true. The
		// right indent has no sign condition.
		if (MathHelper.IsNotZero(format.LeftIndent) && (format.LeftIndent > 0d || allowAnyLeftIndent))
		{
			declarations.Add(MarginLeft.FromLength(Length.FromValueWithUnit(format.LeftIndent, Length.Unit.Pt)));
		}
		if (MathHelper.IsNotZero(format.RightIndent))
		{
			declarations.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(format.RightIndent, Length.Unit.Pt)));
		}
		double lineSpacing = format.LineSpacing;
		LineSpacingRule rule = format.LineSpacingRule;
		// AtLeast and Exactly both become a fixed line height in points. Multiple with 12 gives
		// LineHeightValue.Empty. Other Multiple values are scaled: 18 gives extra 1.5, spacing 21,
		// and 21 / 12 * 100 = 175 percent. Any other rule throws NotSupportedException.
		switch (rule)
		{
			case LineSpacingRule.AtLeast:
			case LineSpacingRule.Exactly:
				declarations.Add(LineHeightValue.FromLength(Length.FromValueWithUnit(lineSpacing, Length.Unit.Pt)));
				break;
			case LineSpacingRule.Multiple:
				if (MathHelper.AreClose(lineSpacing, 12d))
				{
					declarations.Add(LineHeightValue.Empty);
				}
				else
				{
					double extra = lineSpacing / 12d;
					lineSpacing += extra * 2d;
					declarations.Add(LineHeightValue.FromLength(Length.FromValueWithUnit(lineSpacing / 12d * 100d, Length.Unit.Percent)));
				}
				break;
			default:
				throw new NotSupportedException(string.Format(StringResolver.bsm(-1069163851), rule, (int)rule));
		}
		double firstLineIndent = format.FirstLineIndent;
		if (MathHelper.IsNotZero(firstLineIndent))
		{
			declarations.Add(TextIndent.FromLength(Length.FromValueWithUnit(firstLineIndent, Length.Unit.Pt)));
		}
		// Any drop cap adds two declarations: PrimitiveKind.Level1 and PageBreakAfter.Avoid.
		if (format.DropCapPosition != DropCapPosition.None)
		{
			declarations.Add(PrimitiveKind.Level1);
			declarations.Add(PageBreakAfter.Avoid);
		}
		// The foreground pattern colour wins over the background one. When it is set, the method
		// returns at once, so at most one background colour is added.
		if (!format.Shading.ForegroundPatternColor.IsEmpty)
		{
			declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(format.Shading.ForegroundPatternColor)));
			return;
		}
		if (!format.Shading.BackgroundPatternColor.IsEmpty)
		{
			declarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(format.Shading.BackgroundPatternColor)));
		}
	}
}
