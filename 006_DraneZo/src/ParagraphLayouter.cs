/*
 * Turns laid-out items into content nodes. A ShapeGroup, or a lone ScriptTextBlock wrapped into
 * one, becomes a ParagraphBlock: its attributes come from geometry and export options, and its
 * line segments are merged into TextFragments. A ContourMarker becomes a ContourNode. Any other
 * item goes to the base visitor. Paragraphs pass state to the next one through LayoutContextHost:
 * scale holds the anchored bottom of the last paragraph or marker, and footer holds the last
 * group's owner. The next paragraph's top margin and continuation test read these values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ParagraphLayouter : LayoutVisitor
{
	/// <summary>
	/// True when the last Layout call built a node itself, and false when it delegated to base. The
	/// outer Layout reads it to decide whether to add currentNode to the header.
	/// </summary>
	private bool producedNode;
	private bool compactSpacing;
	/// <summary>
	/// The paragraph being filled. AppendSegments adds merged fragments directly to it.
	/// </summary>
	private ContentNode currentNode;
	private ShapeGroup lastGroup;

	internal override bool Layout(LayoutItem3 a)
	{
		bool b = Layout(a, out currentNode);
		if (b)
		{
			// Items handled by base.Layout leave producedNode false, so nothing is added to the
			// header for them.
			if (producedNode)
			{
				LayoutContextHost.GetHeader().AddElement(currentNode);
			}
		}
		return b;
	}

	internal bool Layout(LayoutItem3 a, out ContentNode b)
	{
		b = null;
		if (IsTextGroup(a))
		{
			// A lone ScriptTextBlock gets a new ShapeGroup with the same owner, and the recursive
			// call then takes the ShapeGroup path.
			ScriptTextBlock m = a as ScriptTextBlock;
			if (m != null)
			{
				ShapeGroup j = new ShapeGroup();
				j.SetOwner(a.GetOwner());
				foreach (PositionedItem w in m)
				{
					j.AddElement(w.GetItem());
				}
				return Layout(j, out b);
			}
			AttributeSet c;
			TextSegment5 d;
			ShapeGroup e;
			int f;
			ExportOptions2 h;
			System.Collections.Generic.List<object> i;
			e = (ShapeGroup)a;
			e.Compact();
			// Attributes are built before splitting, because the formatted split can shift
			// LeftMargin and RightMargin in c. Building them also updates the host's scale and
			// footer.
			c = CreateParagraphAttributes(e);
			h = AppContext.GetCurrent().GetExportOptions();
			if (h.GetOutputMode() == OutputMode.Formatted)
			{
				if ((int)h.GetLayoutMode() == 0 && !h.GetKeepMargins())
				{
					c.Remove(PropertyKey.RightMargin);
					c.Remove(PropertyKey.LeftMargin);
				}
			}
			b = new ParagraphBlock(c, e);
			currentNode = b;
			// Raw output always ends inner lines with a space, or '\r' when GetDirty is set. The
			// attribute-aware split decides per line between a space and a hard break.
			i = h.GetOutputMode() == OutputMode.Raw ? SplitLines(e) : SplitLines(e, c);
			f = 0;
			// f becomes the largest ElementId among segments that have one, and 0 means none. For
			// example, ids 3, 7 and 5 give 7.
			foreach (object o in i)
			{
				TextSegment5 k = o as TextSegment5;
				if (k != null && k.HasElementId())
				{
					if (f == 0)
					{
						f = k.ElementId;
					}
					else
					{
						f = Math.Max(f, k.ElementId);
					}
				}
			}
			if (f != 0)
			{
				c[PropertyKey.ElementID] = f.ToString();
			}
			AppendSegments(i, ref b);
			float l;
			float p;
			if (i.Count > 0)
			{
				d = i[0] as TextSegment5;
				if (d != null)
				{
					// A vertically scaled first segment moves the paragraph down by ascent × (1 −
					// scale). For example, ascent 8 and scale 0.5 add 4 to Y. When the ascent is
					// near zero, 0.61 × font size is used instead. This relies on Y having been
					// set in CreateParagraphAttributes.
					if (!d.GetVerticalScale().Equals(1f))
					{
						l = d.GetFont().GetAscent();
						if (Math.Abs(l) < 0.001)
						{
							l = 0.61f * d.GetFont().GetSize();
						}
						p = l * (1f - d.GetVerticalScale());
						c[PropertyKey.Y] = (float)c[PropertyKey.Y] + p;
						c[PropertyKey.YScale] = d.GetVerticalScale();
					}
				}
			}
			producedNode = true;
			return true;
		}
		if (IsMarker(a))
		{
			AddMarker((ContourMarker)a, ref b);
			producedNode = true;
			return true;
		}
		{
			bool q = base.Layout(a);
			producedNode = false;
			return q;
		}
	}

	/// <summary>
	/// Picks Left, Right or Center by the smallest gap between the marker and its enclosing
	/// container: left edges, right edges or centres. For example, gaps of 2, 30 and 14 give Left.
	/// Without a container, each gap is measured from 0.
	/// </summary>
	private static AttributeSet GetAlignmentAttributes(ContourMarker a)
	{
		double[] c = new double[3];
		Alignment d;
		AttributeSet e;
		bool g = false;
		LayoutItem3 b = LayoutOptimizer.FindEnclosingContainer(a, ref g);
		c[0] = Math.Abs(a.GetBounds2().Left - (b == null ? 0f : b.GetBounds2().Left));
		c[1] = Math.Abs(a.GetBounds2().Right - (b == null ? 0f : b.GetBounds2().Right));
		c[2] = Math.Abs(a.GetCenter().X - (b == null ? 0f : b.GetCenter().X));
		int n;
		ExtremaFinder.FindMinimum(c, out n);
		switch (n)
		{
			case 0:
			{
				d = Alignment.Left;
				break;
			}
			case 1:
			{
				d = Alignment.Right;
				break;
			}
			case 2:
			{
				d = Alignment.Center;
				break;
			}
			default:
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844710103));
			}
		}
		e = new AttributeSet();
		e.Set(PropertyKey.HorizontalAlignment, d);
		return e;
	}

	private static bool IsInHorizontalGroup(LayoutItem3 a)
	{
		if (!(a.GetOwner() is GroupLayout))
		{
			return false;
		}
		return !((GroupLayout)a.GetOwner()).GetIsVertical();
	}

	/// <summary>
	/// c holds a segment not yet emitted and f the one emitted before it. A non-text entry flushes
	/// c first, so text stays in order around markers. In the text path, b and currentNode are the
	/// same ParagraphBlock.
	/// </summary>
	private void AppendSegments(System.Collections.Generic.List<object> a, ref ContentNode b)
	{
		ParagraphBlock h = b as ParagraphBlock;
		TextSegment5 c = null;
		TextSegment5 d;
		int e;
		TextSegment5 f = null;
		ExportOptions2 g;
		ContourMarker i;
		string j;
		TextFragment k;
		System.Collections.Generic.List<float[]> l;
		TextFragment m;
		float n = 0f;
		for (e = 0; e < a.Count; e++)
		{
			d = a[e] as TextSegment5;
			if (d == null)
			{
				if (c != null)
				{
					b.AddElement(CreateFragment(c));
					c = null;
				}
				i = a[e] as ContourMarker;
				if (i != null)
				{
					AddMarker(i, ref b);
				}
			}
			else
			{
				ApplyListIndent(d, h);
				ApplyTabPositions(d, h);
				if (c == null)
				{
					// c is null here, so f resets to null after a marker flush. The next run then
					// gets no leading-text prefix at the end.
					f = c;
					c = d;
				}
				else
				{
					g = AppContext.GetCurrent().GetExportOptions();
					// Merging happens only when c lacks a specific table string, and d accepts c
					// as a merge partner. The options must also allow it: either not raw and not
					// raw positions, or a nonzero layout mode, and the output mode must not be
					// Formatted. Otherwise c becomes its own fragment and d becomes pending.
					if (c.GetText().IndexOf(StringTable5.Lookup(-844753817)) == -1 && d.CanMergeWith(c))
					{
						if (g.GetOutputMode() != OutputMode.Raw && !g.GetUseRawPositions() || (int)g.GetLayoutMode() != 0)
						{
							if (g.GetOutputMode() != OutputMode.Formatted)
							{
								c.SetText(c.GetText() + d.GetText());
								continue;
							}
						}
					}
					k = CreateFragment(c);
					currentNode.AddElement(k);
					f = c;
					c = d;
				}
			}
		}
		if (c != null)
		{
			if (f != null)
			{
				l = new System.Collections.Generic.List<float[]>();
				// The leading text is derived from the gap between the previous fragment's right
				// edge and the last segment. It is prepended only when it equals one particular
				// table string.
				j = c.GetLeadingText(f.GetBounds().Right, -1f, ref n, l, 0f, BooleanFlag.False);
				if (j == StringTable5.Lookup(-844756260))
				{
					c.SetText(j + c.GetText());
				}
			}
			m = CreateFragment(c);
			b.AddElement(m);
		}
	}

	private void ApplyListIndent(TextSegment5 a, ParagraphBlock b)
	{
		// Only the first nonzero indent is stored, and nothing is stored while GetDirty is set.
		if (LayoutContextHost.GetDirty() || a.GetIndent() == 0f || b == null)
		{
			return;
		}
		if (!b.GetAttributes().Contains(PropertyKey.ListTextPosition))
		{
			b.GetAttributes().Set(PropertyKey.ListTextPosition, a.GetIndent());
		}
	}

	private static void ApplyTabPositions(TextSegment5 a, ParagraphBlock b)
	{
		if (a.GetTabPositions().Count == 0 || b == null)
		{
			return;
		}
		// Tab positions from every segment are appended into one shared list, created on first
		// use, and duplicates are kept.
		if (!b.GetAttributes().Contains(PropertyKey.TabsPositions))
		{
			b.GetAttributes().Set(PropertyKey.TabsPositions, new System.Collections.Generic.List<float[]>());
		}
		((System.Collections.Generic.List<float[]>)b.GetAttributes()[PropertyKey.TabsPositions]).AddRange(a.GetTabPositions());
	}

	private void AddMarker(ContourMarker a, ref ContentNode b)
	{
		// The marker is treated as vertical unless its owner is a horizontal GroupLayout. It
		// becomes the result node if there is none yet; otherwise it is added as a child.
		ContourNode c = new ContourNode(a, !IsInHorizontalGroup(a), compactSpacing, a.GetContour(), GetAlignmentAttributes(a));
		if (b == null)
		{
			b = c;
		}
		else
		{
			b.AddElement(c);
		}
		bool d = false;
		LayoutItem3 e = LayoutOptimizer.FindEnclosingContainer(a, ref d);
		System.Drawing.PointF j = e == null ? new System.Drawing.PointF(a.GetBounds2().Left, a.GetBounds2().Bottom) : e.GetAnchoredPoint(new System.Drawing.PointF(a.GetBounds2().Left, a.GetBounds2().Bottom), LayoutContextHost.GetOffsetY());
		// The marker's anchored bottom-left Y becomes the host scale, so the next paragraph
		// measures its top margin from there.
		LayoutContextHost.SetScale(j.Y);
	}

	private static TextFragment CreateFragment(TextSegment5 a)
	{
		AttributeSet b = new AttributeSet();
		b.Set(PropertyKey.Font, a.GetFont());
		b.Set(PropertyKey.Color, ArgbColorMapper.ToColor(a.GetColor()));
		if (a.GetHighlightColor() != null)
		{
			b.Set(PropertyKey.Highlight, ArgbColorMapper.ToColor(a.GetHighlightColor()));
		}
		b.Set(PropertyKey.Superscript, a.GetSuperscript());
		b.Set(PropertyKey.BaseLine, a.GetBaseline());
		b.Set(PropertyKey.WordSpacing, a.GetWordSpacing());
		b.Set(PropertyKey.LetterSpacing, a.GetLetterSpacing());
		System.Drawing.SizeF c = a.GetSize();
		b.Set(PropertyKey.TextWidth, c.Width);
		// Fragments carry an ElementID when element marking is on, and an Invisible flag
		// otherwise. Overflow height is set only when nonzero.
		if (AppContext.GetCurrent().GetExportOptions().GetMarkElements())
		{
			b.Set(PropertyKey.ElementID, a.ElementId.ToString());
		}
		else
		{
			b.Set(PropertyKey.Invisible, a.IsInvisible());
		}
		if (!a.GetOverflowHeight().Equals(0f))
		{
			b.Set(PropertyKey.OverflowHeight, a.GetOverflowHeight());
		}
		return new TextFragment(a.GetText(), b, a.GetSourceStart(), a.GetSourceEnd());
	}

	private System.Collections.Generic.List<object> SplitLines(ShapeGroup a)
	{
		int b;
		TextLineGroup c;
		int d;
		System.Collections.Generic.List<object> e;
		System.Collections.Generic.List<object> f = new System.Collections.Generic.List<object>();
		for (b = 0; b < a.GetCount(); b++)
		{
			c = a[b];
			if (c.CountElements() > 1)
			{
				c.CollectElements(Orientation2.Horizontal, false);
			}
			for (d = 0; d < c.CountElements(); d++)
			{
				TextSegment5 g;
				ScriptTextBlock h = c[d] as ScriptTextBlock;
				if (h == null)
				{
					ContourMarker i = c[d] as ContourMarker;
					if (i != null)
					{
						f.Add(i);
					}
				}
				else
				{
					e = h.SplitIntoLines(LayoutContextHost.GetTheme(), a.GetBounds2().Left, LayoutContextHost.GetTheme() == BooleanFlag.False ? -1f : a.GetBounds2().Right);
					if (e.Count != 0)
					{
						g = e[e.Count - 1] as TextSegment5;
						if (g != null && b != a.GetCount() - 1)
						{
							// Every line except the group's last ends with a separator, so
							// concatenated lines do not run together.
							g.SetText(g.GetText() + (!LayoutContextHost.GetDirty() ? ' ' : '\r'));
						}
						f.AddRange(e);
					}
				}
			}
		}
		return f;
	}

	private System.Collections.Generic.List<object> SplitLines(ShapeGroup a, AttributeSet b)
	{
		int c;
		System.Collections.Generic.List<object> d;
		float e;
		TextLineGroup f;
		TextSegment5 g;
		int h;
		ScriptTextBlock i;
		bool j;
		TextLineGroup k;
		System.Collections.Generic.List<object> l;
		System.Collections.Generic.List<object> m = new System.Collections.Generic.List<object>();
		System.Collections.Generic.Dictionary<TextSegment5, bool> n;
		TextSegment5 p;
		System.Collections.Generic.Dictionary<ScriptTextBlock, System.Collections.Generic.List<object>> r = new System.Collections.Generic.Dictionary<ScriptTextBlock, System.Collections.Generic.List<object>>();
		n = new System.Collections.Generic.Dictionary<TextSegment5, bool>();
		System.Collections.Generic.List<TextSegment5> s = new System.Collections.Generic.List<TextSegment5>();
		bool v = false;
		e = 0f;
		for (c = 0; c < a.GetCount(); c++)
		{
			f = a[c];
			g = null;
			d = null;
			// The first block of the next line is split ahead of time and cached in r. That lets
			// this line use its first segment, and the split is not repeated when that line's turn
			// comes. On the first line, e takes that segment's indent.
			if (c < a.GetCount() - 1)
			{
				k = a[c + 1];
				if (k.CountElements() > 0 && k[0] is ScriptTextBlock)
				{
					d = ((ScriptTextBlock)k[0]).SplitIntoLines(LayoutContextHost.GetTheme(), a.GetBounds2().Left, LayoutContextHost.GetTheme() == BooleanFlag.False ? -1f : a.GetBounds2().Right);
					r[(ScriptTextBlock)k[0]] = d;
					if (d.Count > 0)
					{
						g = d[0] as TextSegment5;
						if (c == 0)
						{
							e = g.GetIndent();
						}
					}
				}
			}
			if (f.CountElements() > 1)
			{
				f.CollectElements(Orientation2.Horizontal, false);
			}
			for (h = 0; h < f.CountElements(); h++)
			{
				i = f[h] as ScriptTextBlock;
				if (i == null)
				{
					ContourMarker w = f[h] as ContourMarker;
					if (w != null)
					{
						m.Add(w);
					}
				}
				else
				{
					if (!r.TryGetValue(i, out l))
					{
						l = i.SplitIntoLines(LayoutContextHost.GetTheme(), a.GetBounds2().Left, LayoutContextHost.GetTheme() == BooleanFlag.False ? -1f : a.GetBounds2().Right);
					}
					if (l.Count != 0)
					{
						p = l[l.Count - 1] as TextSegment5;
						if (p != null && c != a.GetCount() - 1)
						{
							// j marks a hard break. It is set by a label over 150 characters, or
							// by a next line spaced wider than a space with no indent. Otherwise
							// it is set when the next line's first non-blank text would have
							// fitted to the right of this block. For example, with 100 units free
							// and a measured width of 80, 100 ≥ 79 gives a break.
							j = i.GetLabel().Length > 150;
							if (!j)
							{
								j = g != null && g.GetLetterSpacing() > ScriptTextBlock.GetSpaceWidth(g) && e == 0f;
							}
							// Both margins move left by the indent once per paragraph, and only
							// when a RightMargin is present.
							if (!v && e != 0f)
							{
								if (b.Contains(PropertyKey.RightMargin))
								{
									b[PropertyKey.LeftMargin] = (float)b[PropertyKey.LeftMargin] - e;
									b[PropertyKey.RightMargin] = (float)b[PropertyKey.RightMargin] - e;
								}
								v = true;
							}
							if (!j && d != null)
							{
								foreach (TextSegment5 q in d)
								{
									string @in = q.GetText();
									char[] x = new char[1];
									x[0] = ' ';
									if (!string.IsNullOrEmpty(@in.Trim(x)))
									{
										System.Drawing.RectangleF by = a.GetBounds2();
										j = by.Right - i.GetBounds2().Right >= q.GetFont().MeasureWidth(StringTable5.Lookup(-844756260) + q.GetText()) - 1f;
										break;
									}
								}
							}
							s.Add(p);
							n[p] = j;
						}
						m.AddRange(l);
					}
				}
			}
		}
		if (n.Count > 0 && LayoutContextHost.GetDirty())
		{
			b.Remove(PropertyKey.RightMargin);
		}
		// Separators are added only after every line has been examined. GetDirty forces '\r' on
		// all of them.
		foreach (TextSegment5 y in s)
		{
			y.SetText(y.GetText() + ((LayoutContextHost.GetDirty() || n[y]) ? '\r' : ' '));
		}
		return m;
	}

	/// <summary>
	/// Walks up the owner chain to the nearest ContainerBlock, or returns null at the root.
	/// </summary>
	private ContainerBlock FindContainer(LayoutItem3 a)
	{
		if (a == null)
		{
			return null;
		}
		ContainerBlock b = a as ContainerBlock;
		if (b != null)
		{
			return b;
		}
		return FindContainer(a.GetOwner());
	}

	private AttributeSet CreateParagraphAttributes(ShapeGroup a)
	{
		AttributeSet b;
		float c;
		float d;
		ExportOptions2 e = AppContext.GetCurrent().GetExportOptions();
		b = new AttributeSet();
		ScriptTextBlock f;
		ContainerBlock g;
		float h;
		LayoutItem3 i;
		float j;
		bool k;
		float l;
		float m;
		float n;
		float p;
		Alignment q;
		float r;
		float s;
		float v = a.GetMeasure();
		k = true;
		l = 0f;
		// k is false when this group's owner matches the previous paragraph's owner stored in
		// footer by bounds and label. The group then continues that owner.
		if (LayoutContextHost.GetFooter() != null && a.GetOwner() != null && LayoutContextHost.GetFooter().GetBounds2() == a.GetOwner().GetBounds2() && LayoutContextHost.GetFooter().GetLabel() == a.GetOwner().GetLabel())
		{
			k = false;
		}
		else
		{
			lastGroup = null;
		}
		g = FindContainer(a.GetOwner());
		ShapeGroup w;
		if (!k || g != null)
		{
			c = a.GetLineSpacing();
			d = a.GetFirstLineHeight();
			b.Set(PropertyKey.FirstLineHeight, d);
			if (e.GetOutputMode() == OutputMode.Formatted && LayoutContextHost.GetTheme() == BooleanFlag.False)
			{
				// When spacing c exceeds first-line height d, the excess is recorded as a negative
				// ShiftY. l carries that excess into the Y calculation below.
				if (c > d)
				{
					l = c - d;
					b.Set(PropertyKey.ShiftY, -l);
				}
				else if (!LayoutContextHost.GetDirty())
				{
					b.Set(PropertyKey.TopMargin, d - c);
				}
			}
			else if (LayoutContextHost.GetTheme() == BooleanFlag.False && c < d)
			{
				// Spacing is raised by the fractional part of d % c when that part is at least
				// 0.4. For example, d=25.5 and c=12 give 1.5, so c becomes 12.5.
				n = d % c;
				p = n - (float)Math.Floor(n);
				c += (p < 0.4d ? 0f : p);
			}
			if (e.GetOutputMode() == OutputMode.Formatted && LayoutContextHost.GetTheme() == BooleanFlag.False)
			{
				w = a.GetOwner() as ShapeGroup;
				// Under a ShapeGroup owner, extra spacing becomes top margin, and the line
				// interval drops to the first-line height.
				if (w != null && c > d)
				{
					b.Set(PropertyKey.TopMargin, c - d);
					c = d;
				}
			}
			b.Set(PropertyKey.LineInterval, c);
		}
		else
		{
			b.Set(PropertyKey.LineInterval, LayoutContextHost.GetTheme() == BooleanFlag.False ? a.GetFirstLineHeight() : a.GetLineSpacing());
		}
		// Formatted output with theme False always aligns left, whatever the group's own
		// alignment.
		q = e.GetOutputMode() == OutputMode.Formatted && LayoutContextHost.GetTheme() == BooleanFlag.False ? Alignment.Left : a.GetAlignment();
		b.Set(PropertyKey.HorizontalAlignment, q);
		float x;
		float y;
		LayoutItem3 z;
		PositionedItem ac;
		System.Drawing.RectangleF @as;
		System.Drawing.RectangleF at;
		if (q == Alignment.Justified)
		{
			at = a.GetBounds2();
			b.Set(PropertyKey.TextWidth, at.Width);
		}
		System.Drawing.PointF bdc;
		if (a.GetOwner() != null)
		{
			bdc = a.GetOwner().GetAnchoredPoint(new System.Drawing.PointF(a.GetBounds2().Left, a.GetBounds2().Top), LayoutContextHost.GetOffsetY());
		}
		else
		{
			bdc = new System.Drawing.PointF(a.GetBounds2().Left, a.GetBounds2().Top);
		}
		System.Drawing.PointF cm = bdc;
		if (g != null)
		{
			System.Drawing.PointF dx = g.GetAnchoredPoint(new System.Drawing.PointF(a.GetBounds2().Left, a.GetBounds2().Top), LayoutContextHost.GetOffsetY());
			cm.X = dx.X;
		}
		// h is the gap between this paragraph's top and the bottom recorded by the previous
		// paragraph or marker.
		h = cm.Y - LayoutContextHost.GetScale();
		if (k)
		{
			if (g != null && a.CountElements() > 0)
			{
				System.Drawing.RectangleF dy = a[0].GetBounds2();
				x = dy.Y;
				i = LayoutContextHost.GetFooter();
				// Searches the footer's owner chain for the container. Only when it is found and
				// the gap exceeds 1 is h used. Otherwise the top margin is the first line's
				// distance from the container top.
				for (; i != null; i = i.GetOwner())
				{
					if (i.GetBounds2() == g.GetBounds2() && i.GetLabel() == g.GetLabel())
					{
						break;
					}
				}
				b.Set(PropertyKey.TopMargin, h > 1f && i != null ? h : x - g.GetBounds2().Y);
			}
			else
			{
				b.Set(PropertyKey.TopMargin, h < 0f ? 0f : h);
			}
		}
		else if (LayoutContextHost.GetDirty() || LayoutContextHost.GetTheme() != BooleanFlag.False)
		{
			b.Set(PropertyKey.TopMargin, h < 0f ? 0f : h);
		}
		// Stored so the next call can tell whether its group continues this owner.
		LayoutContextHost.SetFooter(a.GetOwner());
		// A left margin at or beyond the header width is reset to 0.
		if (LayoutContextHost.GetHeader().GetAttributes().Contains(PropertyKey.Width) && cm.X >= (float)LayoutContextHost.GetHeader().GetAttributes()[PropertyKey.Width])
		{
			cm.X = 0f;
		}
		b.Set(PropertyKey.LeftMargin, cm.X);
		if (a.GetCount() > 1 && !LayoutContextHost.GetDirty() && LayoutContextHost.GetHeader().GetAttributes().Contains(PropertyKey.Width) && a.GetOwner() != null)
		{
			System.Drawing.RectangleF gs = a.GetOwner().GetBounds2();
			if (gs.Width < (float)LayoutContextHost.GetHeader().GetAttributes()[PropertyKey.Width] && a.GetCount() > 1)
			{
				m = 0f;
				// Only a group whose owner has no owner of its own gets its right edge as
				// RightMargin, and any other group gets 0.
				if (a.GetOwner() == null || a.GetOwner().GetOwner() == null)
				{
					System.Drawing.RectangleF id = a.GetBounds2();
					m = id.Right;
				}
				b.Set(PropertyKey.RightMargin, m < 0f ? 0f : m);
			}
		}
		// Widening relative to the measure adds height − height / y to OffsetX. For example, width
		// 120 over measure 100 gives y = 1.04, and height 52 adds 2.
		y = 1f + (a.GetBounds2().Width / v - 1f) / 5f;
		LayoutState state = LayoutContextHost;
		state.SetOffsetX(state.GetOffsetX() + (a.GetBounds2().Height - a.GetBounds2().Height / y));
		System.Drawing.PointF rg = a.GetOwner() == null ? new System.Drawing.PointF(a.GetBounds2().Right, a.GetBounds2().Bottom) : a.GetOwner().GetAnchoredPoint(new System.Drawing.PointF(a.GetBounds2().Right, a.GetBounds2().Bottom), LayoutContextHost.GetOffsetY());
		// The previous bottom is kept in t before scale moves to this group's anchored bottom. The
		// layout-mode correction below still needs it.
		float t = LayoutContextHost.GetScale();
		LayoutContextHost.SetScale(rg.Y);
		z = a.ElementAt(0, 0).GetItem();
		f = z as ScriptTextBlock;
		j = 0f;
		if (f != null)
		{
			j = f.GetMaxFontSize();
			if (Math.Abs(j) < 0.001)
			{
				j = 0.61f * f.GetFontSize();
			}
			// With sub- or superscripts, the first created segment's bounds are used. In
			// raw-position mode with layout mode 0, its X is taken from the whole block.
			if (f.HasSubscripts() || f.HasSuperscripts())
			{
				ac = f.CreateSegment(0);
				@as = ac.GetItem().GetBounds2();
				if ((e.GetOutputMode() == OutputMode.Raw || e.GetUseRawPositions()) && (int)e.GetLayoutMode() == 0)
				{
					System.Drawing.RectangleF ri = f.GetBounds2();
					@as.X = ri.X;
				}
			}
			else
			{
				@as = f.GetBounds2();
			}
			r = 0f;
			if ((int)e.GetLayoutMode() != 0)
			{
				s = t - @as.Top;
				// If the previous bottom lies below this block's top by less than the font size, Y
				// is pushed down by that overlap. For example, t=105, top=100 and font 12 give
				// r=5.
				if (s > 0f && s < a.GetFontSize())
				{
					r = t - @as.Top;
				}
			}
			// Y = top + r − max font size − l. For example, 100 + 5 − 12 − 2 = 91.
			b.Set(PropertyKey.Y, (@as.Y + r) - j - l);
			b.Set(PropertyKey.X, @as.X);
			if (e.GetKeepRightEdge())
			{
				b.Set(PropertyKey.Right, a.GetBounds2().Right);
			}
			b.Set(PropertyKey.Height, @as.Height + a.GetFontSize() * 1.5f);
		}
		lastGroup = a;
		return b;
	}

	private static bool IsTextGroup(LayoutItem3 a)
	{
		if (a is ShapeGroup)
		{
			return true;
		}
		return a is ScriptTextBlock;
	}

	private static bool IsMarker(LayoutItem3 a)
	{
		return a is ContourMarker;
	}

	internal void SetCompactSpacing(bool a)
	{
		compactSpacing = a;
	}
}
