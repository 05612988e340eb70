/*
 * Implements the scriptable table element of the HTML object model, together with several
 * rendering helpers that sit beside it. The table finds its head, foot, body and row children
 * through node filters built on each access. Its create and delete methods insert or remove those
 * sections relative to the caption and the first child. The hatch fill turns a pattern setting
 * into a group of stroked, parallel line paths clipped to a rectangle, and the save operator
 * pushes the graphics state stack. A shared factory hands out one handler per element kind under a
 * lock and caches text scanners per rendering state in the document's resources.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLTableElement")]
[Priority(PriorityLevel.Normal)]
internal sealed partial class HTMLTableElement : HtmlElement
{
	/// <summary>
	/// Returns the first child matched by a filter for the given section key, or null when none
	/// matches; when several exist, only the first in collection order is used.
	/// </summary>
	private TableSectionElement FindSection(AttributeKey3 sectionKey)
	{
		NodeFilter filter = NodeFilter.Create(sectionKey, (Node3)this);
		CellCollection nodeList = new CellCollection(this, filter);
		if (nodeList.Length > 0)
		{
			return nodeList[0] as TableSectionElement;
		}
		return null;
	}

	/// <summary>
	/// Caches the last body section on the first lookup that finds one and returns that cached
	/// element on later calls; while no body exists the field stays null and the lookup is repeated
	/// on each call.
	/// </summary>
	internal TableSectionElement GetLastTBody()
	{
		bool flag = this.lastTBody == null;
		if (flag)
		{
			CellList blockNodes = this.TBodies;
			bool flag2 = blockNodes.Length > 0;
			if (flag2)
			{
				this.lastTBody = (blockNodes[blockNodes.Length - 1] as TableSectionElement);
			}
		}
		return this.lastTBody;
	}

	/// <summary>
	/// Each string attribute below reads its value from the style store with an empty-string
	/// default and writes it back under the same key, so a value that was never set reads as empty
	/// rather than null.
	/// </summary>
	[DomName("align")]
	public string Align
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.Align, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Align, value);
		}
	}

	[DomName("bgColor")]
	public string BgColor
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.BgColor, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.BgColor, value);
		}
	}

	[DomName("border")]
	public string Border
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.Border, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Border, value);
		}
	}

	[DomName("cellPadding")]
	public string CellPadding
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.CellPadding, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.CellPadding, value);
		}
	}

	[DomName("cellSpacing")]
	public string CellSpacing
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.CellSpacing, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.CellSpacing, value);
		}
	}

	[DomName("frame")]
	public string Frame
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.Frame, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Frame, value);
		}
	}

	[DomName("rules")]
	public string Rules
	{
		get
		{
			// Unlike the other attributes, rules falls back to a default string from the string
			// table instead of an empty one.
			return this.GetStyleValue(AttributeNames.AttributeNames.Rules, StringTable5.Lookup(-844747028));
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Rules, value);
		}
	}

	[DomName("summary")]
	public string Summary
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.Summary, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Summary, value);
		}
	}

	[DomName("width")]
	public string Width
	{
		get
		{
			return this.GetStyleValue(AttributeNames.AttributeNames.Width, string.Empty);
		}
		set
		{
			this.SetStyleValue(AttributeNames.AttributeNames.Width, value);
		}
	}

	[DomName("tHead")]
	[DomNullable]
	public TableSectionElement THead
	{
		get
		{
			// Recomputed on every read with nothing cached, so changes to the children show up on
			// the next access.
			return this.FindSection(AttributeNames.AttributeNameTable.THead);
		}
	}

	[DomName("tFoot")]
	[DomNullable]
	public TableSectionElement TFoot
	{
		get
		{
			return this.FindSection(AttributeNames.AttributeNameTable.TFoot);
		}
	}

	[DomName("rows")]
	public CellList Rows
	{
		get
		{
			// Each access builds a new filter and collection rather than reusing a stored one.
			NodeFilter filter = NodeFilter.Create(AttributeNames.AttributeNameTable.TableRow, (Node3)this);
			return new CellCollection(this, filter);
		}
	}

	[DomName("tBodies")]
	public CellList TBodies
	{
		get
		{
			NodeFilter filter = NodeFilter.Create(AttributeNames.AttributeNameTable.TBody, (Node3)this);
			return new CellCollection(this, filter);
		}
	}

	[DomName("createTHead")]
	public Element6 CreateTHead()
	{
		// An existing head is returned as is, so repeated calls never add a second head.
		HtmlElement tableSectionElement = this.THead;
		bool flag = tableSectionElement != null;
		Element6 result;
		if (flag)
		{
			result = tableSectionElement;
		}
		else
		{
			HtmlElement newTableSectionElement = this.OwnerDocument.CreateElement(StringTable5.Lookup(-844941015)) as HtmlElement;
			HtmlElement caption = this.Caption;
			bool flag2 = caption != null;
			if (flag2)
			{
				// The new head goes right after the caption so the caption stays first.
				result = (this.InsertBefore(newTableSectionElement, caption.NextSibling) as HtmlElement);
			}
			else
			{
				// Without a caption, the head is placed before the first element child, which
				// makes it the first element.
				result = (this.InsertBefore(newTableSectionElement, this.FirstElementChild) as HtmlElement);
			}
		}
		return result;
	}

	[DomName("deleteTHead")]
	public void DeleteTHead()
	{
		this.RemoveIfPresent(this.THead);
	}

	[DomName("createTFoot")]
	public Element6 CreateTFoot()
	{
		bool flag = this.TFoot == null;
		if (flag)
		{
			// The foot is appended after all children, and the getter then runs again so that the
			// returned element is the one the section filter finds.
			this.AppendChild(this.OwnerDocument.CreateElement(StringTable5.Lookup(-844940995)));
		}
		return this.TFoot;
	}

	[DomName("deleteTFoot")]
	public void DeleteTFoot()
	{
		this.RemoveIfPresent(this.TFoot);
	}

	[DomName("createCaption")]
	public Element6 CreateCaption()
	{
		bool flag = this.Caption == null;
		if (flag)
		{
			// Captions are inserted ahead of the first element child so they come before any head,
			// body or rows.
			this.InsertBefore(this.OwnerDocument.CreateElement(StringTable5.Lookup(-844939451)), this.FirstElementChild);
		}
		return this.Caption;
	}

	[DomName("deleteCaption")]
	public void DeleteCaption()
	{
		this.RemoveIfPresent(this.Caption);
	}

	/// <summary>
	/// Lets the delete methods be called when the section is absent: a null element is ignored
	/// instead of being passed to RemoveChild.
	/// </summary>
	private void RemoveIfPresent(HtmlElement element)
	{
		bool flag = element != null;
		if (flag)
		{
			this.RemoveChild(element);
		}
	}

	[DomName("deleteRow")]
	public void DeleteRow(int index)
	{
		CellList rows = this.Rows;
		// Valid indices run from -1 to count minus one, and -1 selects the last row. With three
		// rows, -1 and 2 both remove rows[2], while 3 or -2 raise the error.
		bool flag = index < -1 || index >= rows.Length;
		if (index == -1 && rows.Length == 0)
		{
			return;
		}
		if (flag)
		{
			ErrorHelper.ThrowErrorCode1();
		}
		HtmlElement row = ((index != -1) ? rows[index] : rows[rows.Length - 1]) as HtmlElement;
		// The row is removed from whichever element holds it, not from the table itself.
		row.ParentElement.RemoveChild(row);
	}

	/// <summary>
	/// Filled lazily by GetLastTBody and reused on later calls.
	/// </summary>
	private TableSectionElement lastTBody;
}

/// <summary>
/// Fill setting with no properties: cloning yields a new empty instance, and its key name comes
/// from the string table.
/// </summary>
internal sealed class NoFill : ConfigNode2
{
	internal override ConfigNode2 CloneTyped()
	{
		return new NoFill();
	}

	internal static string GetFillKeyName()
	{
		return StringTable5.Lookup(-844736617);
	}

	internal override string GetKeyName()
	{
		return NoFill.GetFillKeyName();
	}
}

/// <summary>
/// Hatch fill setting whose pattern property selects which families of lines ApplyHatch draws into
/// a rectangle.
/// </summary>
internal sealed class HatchFill : BaseElement2
{
	public ValueParser.FillPattern GetHatchStyle()
	{
		// The stored property value is cast straight to the pattern enum.
		return (ValueParser.FillPattern)this.GetProperty(StringTable5.Lookup(-844747364)).GetValue();
	}

	internal override ConfigNode2 CloneTyped()
	{
		return new HatchFill();
	}

	internal static string GetHatchKeyName()
	{
		return StringTable5.Lookup(-844735208);
	}

	internal override string GetKeyName()
	{
		return HatchFill.GetHatchKeyName();
	}

	internal override string[] RequiredKeys()
	{
		// The color source label read in ApplyHatch and the key supplied by KeyProvider2 are both
		// listed as required.
		return new string[] { NameProvider6.GetLabel(), KeyProvider2.GetKey() };
	}

	internal void ApplyHatch(GroupElement2 group, PointF point, SizeF size, PathElement target)
	{
		// Lines are stroked in black at width 0.75 unless an inherited color attribute supplies
		// another color.
		PathElement gstate = new PathElement();
		ColorValue6 color = ColorValue6.Black;
		NameProvider6 colorSource = this.GetInheritedAttribute(NameProvider6.GetLabel()) as NameProvider6;
		bool flag = colorSource != null;
		if (flag)
		{
			color = colorSource.GetPoint();
		}
		gstate.SetPen(new PenSettings(color));
		gstate.GetPen().SetWidth(0.75f);
		// The group is added before any lines are drawn, so a pattern with no case still leaves an
		// empty stroked group in the parent.
		group.Add(gstate);
		switch (this.GetHatchStyle())
		{
		// Patterns not listed below draw nothing.
		default:
			return;
		case ValueParser.FillPattern.Horizontal:
			HatchFill.DrawHorizontalLines(point, size, gstate);
			return;
		case ValueParser.FillPattern.Vertical:
			HatchFill.DrawVerticalLines(point, size, gstate);
			return;
		// Cross hatch draws both the horizontal and the vertical set into the same group.
		case ValueParser.FillPattern.CrossHatch:
			HatchFill.DrawHorizontalLines(point, size, gstate);
			HatchFill.DrawVerticalLines(point, size, gstate);
			return;
		case ValueParser.FillPattern.DiagonalLeft:
			HatchFill.DrawLeftDiagonals(point, size, gstate);
			return;
		case ValueParser.FillPattern.DiagonalRight:
			HatchFill.DrawRightDiagonals(point, size, gstate);
			return;
		// Cross diagonal draws both diagonal sets into the same group.
		case ValueParser.FillPattern.CrossDiagonal:
			HatchFill.DrawLeftDiagonals(point, size, gstate);
			HatchFill.DrawRightDiagonals(point, size, gstate);
			return;
		}
	}

	/// <summary>
	/// Draws parallel 45-degree lines measured outward from the corner at (X, Y + Height). For step
	/// i, the line cuts both edges at distance d = i / 0.7071 from that corner. Each end is
	/// clipped: once d passes the width it moves onto the edge at X + Width, and once it passes the
	/// height it moves onto the edge at Y. Example with width 20, height 10 and i = 5: d is 7.07,
	/// so the line runs from (X, Y + 2.93) to (X + 7.07, Y + 10).
	/// </summary>
	private static void DrawLeftDiagonals(PointF point, SizeF size, PathElement gstate)
	{
		float diagonal = (float)Math.Sqrt(Math.Pow((double)size.Width, 2.0) + Math.Pow((double)size.Height, 2.0));
		float cos = 0.7071f;
		// Lines are 10 units apart starting at 5, and the loop stops once d reaches the width plus
		// the height, so the last line reaches the far corner.
		for (int i = 5; (float)i / cos < size.Width + size.Height; i += 10)
		{
			PathBuilder7 path = new PathBuilder7();
			gstate.Add(path);
			float tmpWidth = (float)i / cos;
			PointF point2;
			bool flag = tmpWidth > size.Width;
			if (flag)
			{
				point2 = new PointF(point.X + size.Width, point.Y + size.Height - tmpWidth + size.Width);
			}
			else
			{
				point2 = new PointF(point.X + tmpWidth, point.Y + size.Height);
			}
			PointF nextP;
			bool flag2 = tmpWidth > size.Height;
			if (flag2)
			{
				nextP = new PointF(point.X + tmpWidth - size.Height, point.Y);
			}
			else
			{
				nextP = new PointF(point.X, point.Y + size.Height - tmpWidth);
			}
			path.AddLine(nextP, point2);
		}
	}

	/// <summary>
	/// Mirror of DrawLeftDiagonals measured from the corner at (X, Y). Each line joins (X, Y + d)
	/// and (X + d, Y) with d = i / 0.7071. An end that passes the height moves onto the edge at Y +
	/// Height, and one that passes the width moves onto the edge at X + Width.
	/// </summary>
	private static void DrawRightDiagonals(PointF point, SizeF size, PathElement gstate)
	{
		float diagonal = (float)Math.Sqrt(Math.Pow((double)size.Width, 2.0) + Math.Pow((double)size.Height, 2.0));
		float cos = 0.7071f;
		for (int i = 5; (float)i / cos < size.Width + size.Height; i += 10)
		{
			PathBuilder7 path = new PathBuilder7();
			gstate.Add(path);
			float tmpWidth = (float)i / cos;
			PointF point2;
			bool flag = tmpWidth > size.Width;
			if (flag)
			{
				point2 = new PointF(point.X + size.Width, point.Y + tmpWidth - size.Width);
			}
			else
			{
				point2 = new PointF(point.X + tmpWidth, point.Y);
			}
			PointF nextP;
			bool flag2 = tmpWidth > size.Height;
			if (flag2)
			{
				nextP = new PointF(point.X + tmpWidth - size.Height, point.Y + size.Height);
			}
			else
			{
				nextP = new PointF(point.X, point.Y + tmpWidth);
			}
			path.AddLine(nextP, point2);
		}
	}

	/// <summary>
	/// Draws vertical lines every 10 units starting 5 in from the left edge, each spanning the full
	/// height. A width of 30 gives lines at X + 5, 15 and 25, and a width of 5 or less gives none.
	/// </summary>
	private static void DrawVerticalLines(PointF point, SizeF size, PathElement gstate)
	{
		for (int i = 5; (float)i < size.Width; i += 10)
		{
			PathBuilder7 path = new PathBuilder7();
			gstate.Add(path);
			path.AddLine(new PointF(point.X + (float)i, point.Y), new PointF(point.X + (float)i, point.Y + size.Height));
		}
	}

	/// <summary>
	/// Horizontal counterpart of DrawVerticalLines: lines are spaced 10 apart from Y + 5 while
	/// still inside the height, and each spans the full width.
	/// </summary>
	private static void DrawHorizontalLines(PointF point, SizeF size, PathElement gstate)
	{
		for (int i = 5; (float)i < size.Height; i += 10)
		{
			PathBuilder7 path = new PathBuilder7();
			gstate.Add(path);
			path.AddLine(new PointF(point.X, point.Y + (float)i), new PointF(point.X + size.Width, point.Y + (float)i));
		}
	}
}

/// <summary>
/// Operator that saves the current graphics state by pushing the resolver's state stack.
/// </summary>
internal class SaveGraphicsState : OperatorBase
{
	protected override void Execute(GraphicsState4 resolver)
	{
		resolver.GetStateStack().Push();
	}

	/// <summary>
	/// Builds the save operator object for output, passing the operator number through and this
	/// instance as its sink.
	/// </summary>
	public override DraneZo.Operator CreateSaveOperator(int operatorNumber)
	{
		return new DraneZo.Operators.GSave(operatorNumber, (IOperatorSink)this);
	}
}

internal sealed class ObjectFactory7
{
	/// <summary>
	/// Returns a single shared handler per element kind, created on first request and kept in the
	/// static map; the lock keeps concurrent first requests from adding the same kind twice.
	/// Table-related, hidden and none kinds, and any kind not listed, yield null without touching
	/// the map.
	/// </summary>
	public static LookupTableBase ResolveByKind(ElementKind7 kind)
	{
		lock (ObjectFactory7.handlerStore)
		{
			switch (kind)
			{
			case ElementKind7.Text:
				if (!ObjectFactory7.handlerStore.ContainsKey(kind))
				{
					ObjectFactory7.handlerStore.Add(kind, new TextHandler());
				}
				return ObjectFactory7.handlerStore[kind];
			case ElementKind7.Image:
				if (!ObjectFactory7.handlerStore.ContainsKey(kind))
				{
					ObjectFactory7.handlerStore.Add(kind, new ImageHandler());
				}
				return ObjectFactory7.handlerStore[kind];
			case ElementKind7.Block:
			case ElementKind7.Inline:
			case ElementKind7.InlineBlock:
			case ElementKind7.ListItem:
				if (!ObjectFactory7.handlerStore.ContainsKey(kind))
				{
					// The four layout kinds share one factory call, but each kind gets its own
					// stored handler.
					ObjectFactory7.handlerStore.Add(kind, HandlerFactory5.Create(kind));
				}
				return ObjectFactory7.handlerStore[kind];
			case ElementKind7.Error:
				if (!ObjectFactory7.handlerStore.ContainsKey(kind))
				{
					ObjectFactory7.handlerStore.Add(kind, new ErrorCodeMap());
				}
				return ObjectFactory7.handlerStore[kind];
			case ElementKind7.Color:
				if (!ObjectFactory7.handlerStore.ContainsKey(kind))
				{
					ObjectFactory7.handlerStore.Add(kind, new ColorHandler());
				}
				return ObjectFactory7.handlerStore[kind];
			case ElementKind7.None:
			case ElementKind7.Hidden:
			case ElementKind7.Table:
			case ElementKind7.TableRow:
			case ElementKind7.TableCell:
				return null;
			}
			return null;
		}
	}

	/// <summary>
	/// Looks up a scanner for the rendering state in the document's resource cache. On a miss it
	/// chooses one by the state's runtime type and caches it; types that match no branch return
	/// null and nothing is cached.
	/// </summary>
	public static ITextScanner ResolveWrapper(ITextRenderingState state)
	{
		ITextScanner cached;
		if (state.GetDocument().GetResources().GetScannerCache().TryGetValue(state, out cached))
		{
			return cached;
		}
		ITextScanner scanner = null;
		if (state is FontDescriptorObject)
		{
			scanner = new FontResourceWrapper(state);
		}
		else if (state is CffFont || state is DictionaryWriter)
		{
			scanner = new ImageResourceWrapper(state);
		}
		else
		{
			if (state is PdfDictionaryResource)
			{
				// Dictionary resources get a new builder on every call, because this branch
				// returns before the cache is written.
				return new LayoutBuilder5(state);
			}
			// Either side of a font pair can arrive here; the other side is reached through the
			// parent or descendant link, so both the font and the CID font are available below.
			if (state is FontObject || state is CidFont)
			{
				FontObject font = state as FontObject;
				CidFont cidFont;
				if (font == null)
				{
					cidFont = (CidFont)state;
					font = (FontObject)cidFont.GetParentFont();
				}
				else
				{
					cidFont = (CidFont)font.GetDescendantFont();
				}
				// An identity CMap selects the CMap encoding. Otherwise the base font's encoding
				// name decides: the name from the string table also maps to the CMap encoding, and
				// any other name maps to the stream wrapper.
				if (cidFont.GetCMap() != null && cidFont.GetCMap().GetKind() == CMapKind.Identity)
				{
					scanner = new CMapEncoding(font);
				}
				else if (cidFont.GetBaseFont().GetEncoding().GetName() != StringTable5.Lookup(-845038822))
				{
					scanner = new StreamWrapper2(font);
				}
				else
				{
					scanner = new CMapEncoding(font);
				}
			}
		}
		if (scanner == null)
		{
			return null;
		}
		// Keyed by the state itself, so a later call with the same state returns from the cache
		// check above.
		state.GetDocument().GetResources().GetScannerCache().Add(state, scanner);
		return scanner;
	}

	/// <summary>
	/// Shared by all callers and guarded by the lock in ResolveByKind.
	/// </summary>
	private static readonly ResourceMap<ElementKind7, LookupTableBase> handlerStore = new ResourceMap<ElementKind7, LookupTableBase>();
}
