/*
 * Turns layout nodes into scene nodes. Text line layouts become a TextLine5 paragraph with a
 * computed style and HyperlinkRun children, and single atoms are first wrapped into a layout.
 * Shapes become PositionedLayer nodes, and anything else goes to the base ItemMatcher. Paragraph
 * styles read and update shared DocumentState values (the remembered container, the Y stored
 * through SetFontSize, and the leading), so nodes must be processed in document order. Segments
 * are gathered row by row, each line end gets a space or carriage return, and adjacent segments
 * may then be merged into runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ParagraphLayoutHandler : ItemMatcher
{
	/// <summary>
	/// Set by the two-argument Process: true after the text or shape path, false after the base
	/// path; the one-argument Process uses it to decide whether to add the node to the page.
	/// </summary>
	private bool appendToPage;
	private bool allowFloat;
	/// <summary>
	/// The paragraph created most recently; AppendSegments adds runs emitted mid-list here rather
	/// than to its target argument.
	/// </summary>
	private SceneNode currentNode;
	/// <summary>
	/// Cleared when the container changes and set at the end of BuildParagraphStyle.
	/// </summary>
	private TextLineLayout3 previousLayout;

	internal override bool Process(PathNode2 node)
	{
		bool handled = Process(node, out currentNode);
		if (handled && appendToPage)
			DocumentState.GetPage().AddChild(currentNode);
		return handled;
	}

	internal bool Process(PathNode2 node, out SceneNode result)
	{
		result = null;
		if (IsTextNode(node))
		{
			// An atom on its own is wrapped in a new layout that has the same parent and holds
			// each cursor's current element, and is then processed as a layout.
			ScriptedAtom atom = node as ScriptedAtom;
			if (atom != null)
			{
				TextLineLayout3 wrapper = new TextLineLayout3();
				wrapper.SetNext(node.GetNext());
				foreach (GridCursor cursor in atom)
					wrapper.AddElement(cursor.GetCurrent());
				return Process(wrapper, out result);
			}

			TextLineLayout3 layout = (TextLineLayout3)node;
			layout.PruneEmptyGroups();
			ObjectMap style = BuildParagraphStyle(layout);
			TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
			// With Default alignment, mode 0 and keep-together off, the margins computed by
			// BuildParagraphStyle are dropped.
			if (settings.GetAlignment() == DisplayMode4.Default && settings.GetMode() == 0 && !settings.GetKeepTogether())
			{
				style.Remove(StyleKey.RightMargin);
				style.Remove(StyleKey.LeftMargin);
			}

			result = new TextLine5(style, layout);
			currentNode = result;

			// Flow alignment uses the plain collector; every other alignment uses the overload
			// that decides hard breaks and may shift margins in style.
			List<object> segments = settings.GetAlignment() == DisplayMode4.Flow ? CollectSegments(layout) : CollectSegments(layout, style);
			// Takes the largest Index among hidden segments, so hidden indices 4 and 9 give
			// ElementID "9"; if no hidden segment has a nonzero index, no ElementID is set.
			int maxIndex = 0;
			foreach (object item in segments)
			{
				TextSegment4 segment = item as TextSegment4;
				if (segment != null && segment.GetHidden())
				{
					if (maxIndex == 0)
						maxIndex = segment.Index;
					else
						maxIndex = Math.Max(maxIndex, segment.Index);
				}
			}
			if (maxIndex != 0)
				style[StyleKey.ElementID] = maxIndex.ToString();

			AppendSegments(segments, ref result);

			// A scaled first segment moves Y down by ascent × (1 − scale), with ascent falling
			// back to 0.61 × font size when it is near zero; ascent 10 and scale 0.8 give an
			// offset of 2. This needs style to already hold a float Y.
			if (segments.Count > 0)
			{
				TextSegment4 first = segments[0] as TextSegment4;
				if (first != null && !first.GetScale().Equals(1f))
				{
					float ascent = first.GetFont().GetAscent();
					if (Math.Abs(ascent) < 0.001)
						ascent = 0.61f * first.GetFont().GetSize();
					float offset = ascent * (1f - first.GetScale());
					style[StyleKey.Y] = (float)style[StyleKey.Y] + offset;
					style[StyleKey.YScale] = first.GetScale();
				}
			}
			appendToPage = true;
			return true;
		}

		if (IsShapeNode(node))
		{
			AddShape((ShapeSequence)node, ref result);
			appendToPage = true;
			return true;
		}

		bool handledByBase = base.Process(node);
		appendToPage = false;
		return handledByBase;
	}

	/// <summary>
	/// Measures how far the shape's left edge, right edge and centre are from those of its root
	/// container (or from 0 when there is none) and picks the nearest. Distances of 2, 30 and 14
	/// give Left.
	/// </summary>
	private static ObjectMap GetShapeAlignmentStyle(ShapeSequence shape)
	{
		bool found = false;
		PathNode2 root = GroupingPass.FindRootContainer(shape, ref found);
		double[] distances = new double[3];
		distances[0] = Math.Abs(shape.GetBounds2().Left - (root == null ? 0f : root.GetBounds2().Left));
		distances[1] = Math.Abs(shape.GetBounds2().Right - (root == null ? 0f : root.GetBounds2().Right));
		distances[2] = Math.Abs(shape.GetCenter().X - (root == null ? 0f : root.GetCenter().X));

		int index;
		StatisticsHelper.Minimum(distances, out index);
		Alignment3 alignment;
		switch (index)
		{
			case 0:
				alignment = Alignment3.Left;
				break;
			case 1:
				alignment = Alignment3.Right;
				break;
			case 2:
				alignment = Alignment3.Center;
				break;
			default:
				throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
		}

		ObjectMap style = new ObjectMap();
		style.Store(StyleKey.HorizontalAlignment, alignment);
		return style;
	}

	/// <summary>
	/// True only when the parent is a LayoutRow that is not horizontal; AddShape passes the
	/// negation to the layer.
	/// </summary>
	private static bool IsInsideVerticalRow(PathNode2 node)
	{
		if (!(node.GetNext() is LayoutRow))
			return false;
		return !((LayoutRow)node.GetNext()).IsHorizontal();
	}

	/// <summary>
	/// Walks the items while holding one pending segment. A non-segment item flushes the pending
	/// segment to target, then adds any shape. A new segment either merges into the pending one or
	/// causes the pending one to be emitted to currentNode. The last pending segment goes to
	/// target.
	/// </summary>
	private void AppendSegments(List<object> items, ref SceneNode target)
	{
		TextLine5 line = target as TextLine5;
		TextSegment4 pending = null;
		TextSegment4 previous = null;
		float offset = 0f;

		for (int index = 0; index < items.Count; index++)
		{
			TextSegment4 segment = items[index] as TextSegment4;
			if (segment == null)
			{
				if (pending != null)
				{
					target.AddChild(CreateRun(pending));
					pending = null;
				}
				ShapeSequence shape = items[index] as ShapeSequence;
				if (shape != null)
					AddShape(shape, ref target);
			}
			else
			{
				// List position and tabs are recorded for every segment before any merging, so
				// segments that get merged still contribute.
				ApplyListPosition(segment, line);
				ApplyTabs(segment, line);
				if (pending == null)
				{
					previous = pending;
					pending = segment;
				}
				else
				{
					TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
					// Merging needs the pending text to lack the decoded marker and IsSameAs to
					// hold. It also needs alignment other than Default, plus either mode ≠ 0 or
					// both non-Flow alignment and not visible.
					if (pending.GetText().IndexOf(StringDecoder2.GetString(1580706482)) == -1 && segment.IsSameAs(pending))
					{
						if ((settings.GetAlignment() != DisplayMode4.Flow && !settings.GetVisible()) || settings.GetMode() != 0)
						{
							if (settings.GetAlignment() != DisplayMode4.Default)
							{
								pending.SetText(pending.GetText() + segment.GetText());
								continue;
							}
						}
					}
					HyperlinkRun run = CreateRun(pending);
					currentNode.AddChild(run);
					previous = pending;
					pending = segment;
				}
			}
		}

		// If an earlier segment was emitted, BuildLeadingSpaces is measured from that segment's
		// right edge, and the result is prefixed only when it equals the decoded string.
		if (pending != null)
		{
			if (previous != null)
			{
				List<float[]> tabs = new List<float[]>();
				string spaces = pending.BuildLeadingSpaces(previous.GetBounds().Right, -1f, ref offset, tabs, 0f, AlignMode2.Default);
				if (spaces == StringDecoder2.GetString(1580706615))
					pending.SetText(spaces + pending.GetText());
			}
			HyperlinkRun lastRun = CreateRun(pending);
			target.AddChild(lastRun);
		}
	}

	/// <summary>
	/// Stores the first nonzero opacity seen on the line as ListTextPosition; later segments never
	/// overwrite it, and nothing is stored while the underline flag is set.
	/// </summary>
	private void ApplyListPosition(TextSegment4 segment, TextLine5 line)
	{
		if (DocumentState.IsUnderline() || segment.GetOpacity() == 0f || line == null)
			return;
		if (!line.GetResource().ContainsKey(StyleKey.ListTextPosition))
			line.GetResource().Store(StyleKey.ListTextPosition, segment.GetOpacity());
	}

	/// <summary>
	/// Adds every segment's breakpoints to one TabsPositions list on the line, creating the list
	/// when it is first needed.
	/// </summary>
	private static void ApplyTabs(TextSegment4 segment, TextLine5 line)
	{
		if (segment.GetBreakpoints().Count == 0 || line == null)
			return;
		if (!line.GetResource().ContainsKey(StyleKey.TabsPositions))
			line.GetResource().Store(StyleKey.TabsPositions, new List<float[]>());
		((List<float[]>)line.GetResource()[StyleKey.TabsPositions]).AddRange(segment.GetBreakpoints());
	}

	/// <summary>
	/// The layer becomes target when there is none, otherwise a child of it. The shape's
	/// bottom-left, aligned to its root container when one is found, then becomes the stored Y that
	/// the next paragraph's top offset is measured from.
	/// </summary>
	private void AddShape(ShapeSequence shape, ref SceneNode target)
	{
		PositionedLayer layer = new PositionedLayer(shape, !IsInsideVerticalRow(shape), allowFloat, shape.IsMarked(), GetShapeAlignmentStyle(shape));
		if (target == null)
			target = layer;
		else
			target.AddChild(layer);

		bool found = false;
		PathNode2 root = GroupingPass.FindRootContainer(shape, ref found);
		PointF bottomLeft = new PointF(shape.GetBounds2().Left, shape.GetBounds2().Bottom);
		PointF position = root == null ? bottomLeft : root.GetAlignedPoint(bottomLeft, DocumentState.GetSpacing());
		DocumentState.SetFontSize(position.Y);
	}

	/// <summary>
	/// Copies the segment's formatting into a new style map. Editable mode stores the ElementID,
	/// otherwise Invisible is stored, and OverflowHeight is set only when the height is nonzero.
	/// </summary>
	private static HyperlinkRun CreateRun(TextSegment4 segment)
	{
		ObjectMap style = new ObjectMap();
		style.Store(StyleKey.Font, segment.GetFont());
		style.Store(StyleKey.Color, ArgbColorConverter.ToColor(segment.GetForeground()));
		if (segment.GetShadow() != null)
			style.Store(StyleKey.Highlight, ArgbColorConverter.ToColor(segment.GetShadow()));
		style.Store(StyleKey.Superscript, segment.GetOwner());
		style.Store(StyleKey.BaseLine, segment.GetOffset());
		style.Store(StyleKey.WordSpacing, segment.GetIndent());
		style.Store(StyleKey.LetterSpacing, segment.GetBaseline());
		style.Store(StyleKey.Width, segment.GetSize().Width);
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().IsEditable())
			style.Store(StyleKey.ElementID, segment.Index.ToString());
		else
			style.Store(StyleKey.Invisible, segment.GetExpanded());
		if (!segment.GetHeight().Equals(0f))
			style.Store(StyleKey.OverflowHeight, segment.GetHeight());
		return new HyperlinkRun(segment.GetText(), style, segment.GetFormat(), segment.GetMargins());
	}

	/// <summary>
	/// Rows with more than one element are sorted left to right first. In every row except the
	/// last, the last segment of each atom gets a carriage return (underline flag set) or a space.
	/// The right limit is −1 under the Default brush.
	/// </summary>
	private List<object> CollectSegments(TextLineLayout3 layout)
	{
		List<object> result = new List<object>();
		for (int rowIndex = 0; rowIndex < layout.RowCount(); rowIndex++)
		{
			PathSegmentList row = layout[rowIndex];
			if (row.CountElements() > 1)
				row.GetSelection(SortKey.LeftToRight, false);

			for (int i = 0; i < row.CountElements(); i++)
			{
				ScriptedAtom atom = row[i] as ScriptedAtom;
				if (atom == null)
				{
					ShapeSequence shape = row[i] as ShapeSequence;
					if (shape != null)
						result.Add(shape);
				}
				else
				{
					List<object> segments = atom.BuildSegments(DocumentState.GetBrush(), layout.GetBounds2().Left, DocumentState.GetBrush() == AlignMode2.Default ? -1f : layout.GetBounds2().Right);
					if (segments.Count != 0)
					{
						TextSegment4 last = segments[segments.Count - 1] as TextSegment4;
						if (last != null && rowIndex != layout.RowCount() - 1)
							last.SetText(last.GetText() + (DocumentState.IsUnderline() ? '\r' : ' '));
						result.AddRange(segments);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Looks one row ahead and builds the first atom of the next row, caching it in prebuilt so it
	/// is not built twice. A line end becomes a hard break when its label has more than 150
	/// characters, or when the next row's first baseline exceeds that segment's width with no first
	/// indent. It also becomes one when the next non-blank segment, with a leading space, would
	/// have fit in this row's free width. Layout right 500, atom right 400 and a measured 90 give
	/// 100 ≥ 89, so the line ends with a carriage return.
	/// </summary>
	private List<object> CollectSegments(TextLineLayout3 layout, ObjectMap style)
	{
		List<object> result = new List<object>();
		Dictionary<ScriptedAtom, List<object>> prebuilt = new Dictionary<ScriptedAtom, List<object>>();
		Dictionary<TextSegment4, bool> lineBreaks = new Dictionary<TextSegment4, bool>();
		List<TextSegment4> lineEnds = new List<TextSegment4>();
		bool marginsShifted = false;
		float firstIndent = 0f;

		for (int rowIndex = 0; rowIndex < layout.RowCount(); rowIndex++)
		{
			PathSegmentList row = layout[rowIndex];
			TextSegment4 nextFirst = null;
			List<object> nextSegments = null;

			// firstIndent is taken only while on row 0, from the opacity of row 1's first segment.
			if (rowIndex < layout.RowCount() - 1)
			{
				PathSegmentList nextRow = layout[rowIndex + 1];
				if (nextRow.CountElements() > 0 && nextRow[0] is ScriptedAtom)
				{
					ScriptedAtom nextAtom = (ScriptedAtom)nextRow[0];
					nextSegments = nextAtom.BuildSegments(DocumentState.GetBrush(), layout.GetBounds2().Left, DocumentState.GetBrush() != AlignMode2.Default ? layout.GetBounds2().Right : -1f);
					prebuilt[nextAtom] = nextSegments;
					if (nextSegments.Count > 0)
					{
						nextFirst = nextSegments[0] as TextSegment4;
						if (rowIndex == 0)
							firstIndent = nextFirst.GetOpacity();
					}
				}
			}

			if (row.CountElements() > 1)
				row.GetSelection(SortKey.LeftToRight, false);

			for (int i = 0; i < row.CountElements(); i++)
			{
				ScriptedAtom atom = row[i] as ScriptedAtom;
				if (atom == null)
				{
					ShapeSequence shape = row[i] as ShapeSequence;
					if (shape != null)
						result.Add(shape);
					continue;
				}

				List<object> segments;
				if (!prebuilt.TryGetValue(atom, out segments))
					segments = atom.BuildSegments(DocumentState.GetBrush(), layout.GetBounds2().Left, DocumentState.GetBrush() != AlignMode2.Default ? layout.GetBounds2().Right : -1f);

				if (segments.Count == 0)
					continue;

				TextSegment4 last = segments[segments.Count - 1] as TextSegment4;
				if (last != null && rowIndex != layout.RowCount() - 1)
				{
					bool hardBreak = atom.GetLabel().Length > 150;
					if (!hardBreak)
						hardBreak = nextFirst != null && nextFirst.GetBaseline() > ScriptedAtom.GetSegmentWidth(nextFirst) && firstIndent == 0f;

					// Both margins are shifted once by firstIndent, and only if RightMargin
					// exists; LeftMargin 72 with indent 18 becomes 54.
					if (!marginsShifted && firstIndent != 0f)
					{
						if (style.ContainsKey(StyleKey.RightMargin))
						{
							style[StyleKey.LeftMargin] = (float)style[StyleKey.LeftMargin] - firstIndent;
							style[StyleKey.RightMargin] = (float)style[StyleKey.RightMargin] - firstIndent;
						}
						marginsShifted = true;
					}

					if (!hardBreak && nextSegments != null)
					{
						foreach (TextSegment4 next in nextSegments)
						{
							if (!string.IsNullOrEmpty(next.GetText().Trim(' ')))
							{
								float freeSpace = layout.GetBounds2().Right - atom.GetBounds2().Right;
								hardBreak = freeSpace >= next.GetFont().MeasureWidth(StringDecoder2.GetString(1580706615) + next.GetText()) - 1f;
								break;
							}
						}
					}

					lineEnds.Add(last);
					lineBreaks[last] = hardBreak;
				}
				result.AddRange(segments);
			}
		}

		// When the underline flag is set, any recorded line end removes RightMargin.
		if (lineBreaks.Count > 0 && DocumentState.IsUnderline())
			style.Remove(StyleKey.RightMargin);

		// Separators are appended only after all rows are done, so every break decision uses the
		// unmodified text.
		foreach (TextSegment4 lineEnd in lineEnds)
			lineEnd.SetText(lineEnd.GetText() + (DocumentState.IsUnderline() || lineBreaks[lineEnd] ? '\r' : ' '));

		return result;
	}

	/// <summary>
	/// Follows GetNext links to the first PositionedElement3, or returns null at the end of the
	/// chain.
	/// </summary>
	private PositionedElement3 FindPositionedAncestor(PathNode2 node)
	{
		if (node == null)
			return null;
		PositionedElement3 positioned = node as PositionedElement3;
		if (positioned != null)
			return positioned;
		return FindPositionedAncestor(node.GetNext());
	}

	/// <summary>
	/// The layout continues the previous container when its parent matches the remembered one in
	/// both bounds and label. Otherwise it is a new container and previousLayout is cleared. The
	/// method then sets line interval, alignment, margins, position and height, and updates the
	/// remembered container, leading and bottom Y.
	/// </summary>
	private ObjectMap BuildParagraphStyle(TextLineLayout3 layout)
	{
		TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
		ObjectMap style = new ObjectMap();
		float nominalWidth = layout.GetNominalWidth();
		bool newContainer = true;
		float shift = 0f;

		if (DocumentState.GetResources() != null && layout.GetNext() != null
			&& DocumentState.GetResources().GetBounds2() == layout.GetNext().GetBounds2()
			&& DocumentState.GetResources().GetLabel() == layout.GetNext().GetLabel())
			newContainer = false;
		else
			previousLayout = null;

		PositionedElement3 positioned = FindPositionedAncestor(layout.GetNext());
		if (!newContainer || positioned != null)
		{
			float gap = layout.GetLineGap();
			float firstHeight = layout.GetFirstHeight();
			style.Store(StyleKey.FirstLineHeight, firstHeight);

			// Under Default alignment and brush, a line gap larger than the first line's height
			// becomes a negative ShiftY that is also subtracted from Y later; gap 14 and first
			// height 12 give −2. A smaller gap becomes TopMargin unless the underline flag is set.
			if (settings.GetAlignment() == DisplayMode4.Default && DocumentState.GetBrush() == AlignMode2.Default)
			{
				if (gap > firstHeight)
				{
					shift = gap - firstHeight;
					style.Store(StyleKey.ShiftY, -shift);
				}
				else if (!DocumentState.IsUnderline())
				{
					style.Store(StyleKey.TopMargin, firstHeight - gap);
				}
			}
			else if (DocumentState.GetBrush() == AlignMode2.Default && gap < firstHeight)
			{
				// firstHeight 20 and gap 6.5 leave remainder 0.5, whose fraction 0.5 is at least
				// 0.4, so the gap grows to 7.
				float remainder = firstHeight % gap;
				float fraction = remainder - (float)Math.Floor(remainder);
				gap += fraction < 0.4 ? 0f : fraction;
			}

			if (settings.GetAlignment() == DisplayMode4.Default && DocumentState.GetBrush() == AlignMode2.Default && layout.GetNext() is TextLineLayout3 && gap > firstHeight)
			{
				style.Store(StyleKey.TopMargin, gap - firstHeight);
				gap = firstHeight;
			}
			style.Store(StyleKey.LineInterval, gap);
		}
		else
		{
			// A new container with no positioned ancestor uses the first line's height under the
			// Default brush and the line gap otherwise.
			style.Store(StyleKey.LineInterval, DocumentState.GetBrush() == AlignMode2.Default ? layout.GetFirstHeight() : layout.GetLineGap());
		}

		Alignment3 alignment = settings.GetAlignment() == DisplayMode4.Default && DocumentState.GetBrush() == AlignMode2.Default ? Alignment3.Left : layout.GetAlignment();
		style.Store(StyleKey.HorizontalAlignment, alignment);
		if (alignment == Alignment3.Justified)
			style.Store(StyleKey.Width, layout.GetBounds2().Width);

		PointF layoutTopLeft = new PointF(layout.GetBounds2().Left, layout.GetBounds2().Top);
		PointF topLeft = layout.GetNext() != null
			? layout.GetNext().GetAlignedPoint(layoutTopLeft, DocumentState.GetSpacing())
			: layoutTopLeft;
		if (positioned != null)
		{
			PointF aligned = positioned.GetAlignedPoint(new PointF(layout.GetBounds2().Left, layout.GetBounds2().Top), DocumentState.GetSpacing());
			topLeft.X = aligned.X;
		}

		// topOffset is the distance from the previous paragraph's stored bottom to this top: a
		// bottom of 100 and a top of 112 give 12.
		float topOffset = topLeft.Y - DocumentState.GetFontSize();
		if (newContainer)
		{
			if (positioned != null && layout.CountElements() > 0)
			{
				float firstTop = layout[0].GetBounds2().Y;
				PathNode2 container = DocumentState.GetResources();
				// Searches the remembered container chain for the positioned ancestor. If it is
				// found and the offset is above 1, the offset is used; otherwise the distance from
				// the first row's top to the ancestor's top is used.
				for (; container != null; container = container.GetNext())
				{
					if (container.GetBounds2() == positioned.GetBounds2() && container.GetLabel() == positioned.GetLabel())
						break;
				}
				style.Store(StyleKey.TopMargin, topOffset > 1f && container != null ? topOffset : firstTop - positioned.GetBounds2().Y);
			}
			else
			{
				style.Store(StyleKey.TopMargin, topOffset < 0f ? 0f : topOffset);
			}
		}
		else if (DocumentState.IsUnderline() || DocumentState.GetBrush() != AlignMode2.Default)
		{
			style.Store(StyleKey.TopMargin, topOffset < 0f ? 0f : topOffset);
		}

		DocumentState.SetResources(layout.GetNext());
		// A left margin at or beyond the page width is reset to 0.
		if (DocumentState.GetPage().GetResource().ContainsKey(StyleKey.Width) && topLeft.X >= (float)DocumentState.GetPage().GetResource()[StyleKey.Width])
			topLeft.X = 0f;
		style.Store(StyleKey.LeftMargin, topLeft.X);

		if (layout.RowCount() > 1 && !DocumentState.IsUnderline() && DocumentState.GetPage().GetResource().ContainsKey(StyleKey.Width) && layout.GetNext() != null)
		{
			if (layout.GetNext().GetBounds2().Width < (float)DocumentState.GetPage().GetResource()[StyleKey.Width])
			{
				// Only for layouts with several rows, no underline flag, a page width, and a
				// parent narrower than the page. The right margin is the layout's right edge only
				// when the parent has no parent of its own, and 0 otherwise.
				float rightMargin = 0f;
				if (layout.GetNext().GetNext() == null)
					rightMargin = layout.GetBounds2().Right;
				style.Store(StyleKey.RightMargin, rightMargin < 0f ? 0f : rightMargin);
			}
		}

		// Width 120 against nominal 100 gives stretch 1.04, so a height of 52 adds 52 − 50 = 2 to
		// the leading.
		float stretch = 1f + (layout.GetBounds2().Width / nominalWidth - 1f) / 5f;
		DocumentState.SetLeading(DocumentState.GetLeading() + (layout.GetBounds2().Height - layout.GetBounds2().Height / stretch));

		PointF layoutBottomRight = new PointF(layout.GetBounds2().Right, layout.GetBounds2().Bottom);
		PointF bottomRight = layout.GetNext() != null
			? layout.GetNext().GetAlignedPoint(layoutBottomRight, DocumentState.GetSpacing())
			: layoutBottomRight;
		// The old bottom is kept before being overwritten because the lift below compares the
		// first atom's top against it.
		float previousBottom = DocumentState.GetFontSize();
		DocumentState.SetFontSize(bottomRight.Y);

		ScriptedAtom firstAtom = layout.ElementAt(0, 0).GetCurrent() as ScriptedAtom;
		float ascent = 0f;
		if (firstAtom != null)
		{
			ascent = firstAtom.GetMaxFontSize();
			if (Math.Abs(ascent) < 0.001)
				ascent = 0.61f * firstAtom.GetRotation();

			RectangleF atomBounds;
			if (firstAtom.HasSubscripts() || firstAtom.HasSuperscripts())
			{
				atomBounds = firstAtom.CreateSegment(0).GetCurrent().GetBounds2();
				if ((settings.GetAlignment() == DisplayMode4.Flow || settings.GetVisible()) && settings.GetMode() == 0)
					atomBounds.X = firstAtom.GetBounds2().X;
			}
			else
			{
				atomBounds = firstAtom.GetBounds2();
			}

			float lift = 0f;
			// In nonzero mode, an overlap with the previous bottom that is smaller than the
			// layout's GetRotation lifts Y: a bottom of 205, a top of 200 and a value of 8 give a
			// lift of 5.
			if (settings.GetMode() != 0)
			{
				float overlap = previousBottom - atomBounds.Top;
				if (overlap > 0f && overlap < layout.GetRotation())
					lift = previousBottom - atomBounds.Top;
			}

			style.Store(StyleKey.Y, atomBounds.Y + lift - ascent - shift);
			style.Store(StyleKey.X, atomBounds.X);
			if (settings.GetReadOnly())
				style.Store(StyleKey.RightBound, layout.GetBounds2().Right);
			style.Store(StyleKey.Height, atomBounds.Height + layout.GetRotation() * 1.5f);
		}

		previousLayout = layout;
		return style;
	}

	private static bool IsTextNode(PathNode2 node)
	{
		return node is TextLineLayout3 || node is ScriptedAtom;
	}

	private static bool IsShapeNode(PathNode2 node)
	{
		return node is ShapeSequence;
	}

	/// <summary>
	/// Affects only the layers created by later AddShape calls.
	/// </summary>
	internal void SetAllowFloat(bool value)
	{
		allowFloat = value;
	}
}
