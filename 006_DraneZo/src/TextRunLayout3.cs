/*
 * Lays out a single character cell. Prepare resolves the font metrics, margin, pen width and
 * style, then builds a command payload. Collect creates a box and emits layout items, adding more
 * items when the margin's X differs from Z. ApplyStyle marks the window final when the cursor's
 * next delta is 1. Collect and Recollect both leave the dirty flag set, and only CheckLoaded
 * clears it, so Recollect returns items only after a CheckLoaded call in between.
 */
using System.Collections.Generic;

internal sealed class TextRunLayout3 : LayoutBase3
{
	private IntVector3 margin;
	private int penWidth;
	private GlyphMetrics metrics;
	private StyleSpec style;
	public override void Prepare()
	{
		CharacterCell cell = (CharacterCell)(object)Owner;
		// Metrics must be resolved here first, because BuildCommands measures the character with
		// them.
		metrics = FontResolver4.FindFontForText(cell, (Argument2)this);
		LayoutMetrics layout = LayoutMetrics.FromSpec(cell.GetBounds());
		margin = layout.GetMargin();
		penWidth = cell.GetPen().ComputeWidth(metrics);
		style = cell.GetStyle();
		SetObserver(style);
		CommandBuilder builder = BuildCommands(cell);
		builder.SetSpacing(metrics.GetAscent());
		SetPayload(builder);
	}
	private CommandBuilder BuildCommands(CharacterCell cell)
	{
		CommandBuilder builder = new CommandBuilder();
		char character = cell.GetCharacter();
		int order;
		int width = metrics.MeasureChar(character);
		int offset = 0;
		order = cell.GetMinOrder();
		// Breaking spaces go through AddCharCommand unless they are zero-width, in which case no
		// command is added. Every other character becomes a one-character text command.
		if (CharacterClassifier3.IsBreakingSpace(character))
		{
			if (!CharacterClassifier3.IsZeroWidth(character))
			{
				builder.AddCharCommand(character, width, CharacterClassifier3.IsBasicSpace(character), offset, order);
			}
		}
		else
		{
			// A negative minimum order means no order, so a null array is passed.
			int[] orders = order >= 0 ? new int[]{order} : null;
			builder.AddCommand(character.ToString(), width, (int[])null, orders, (int[][])null, offset);
		}
		CacheWriter.WriteKey(builder, cell.GetKey());
		CacheWriter.WriteRecordName(builder, cell.GetRecordName());
		CacheWriter.WriteTransform(builder, cell.GetTransform());
		CacheWriter.WriteResult(builder, cell.GetResult());
		return builder;
	}
	public override List<IGraphicsState2> Collect(RenderOptions6 options, int limit)
	{
		Payload = CreateBox(options);
		NodeStack items = new TrailingSentinelList();
		// With no box, this returns null and leaves the flag dirty, so Recollect also returns null
		// until CheckLoaded runs.
		if (Payload == null)
		{
			SetDirty(true);
			return null;
		}
		CharacterCell cell = (CharacterCell)(object)Owner;
		IntVector3 extent = IntVector3.CreateUniform(Payload.GetWidth());
		Payload.SetHeight(metrics.GetAscent() - metrics.GetLeading());
		CacheWriter.WriteMetrics(Payload, metrics);
		Payload.SetProperty(TypeRegistry5.TextColor, (object)cell.GetColor());
		BreakInfo = new Breakpoint(metrics, metrics.GetSize(), cell.GetFont(), cell.GetWidth(), cell.GetSecondaryFont(), cell.GetSize(), options.GetBreakpoint());
		AddLeadingSpacers(items);
		Window = new LayoutBase3.SourceWindow(0, extent, false, BreakInfo);
		// When the margin's X equals its Z, a single item is emitted. Otherwise a record, a
		// segment and a second item follow, all labeled -1.
		if (margin.XEqualsZ())
		{
			items.Add((IGraphicsState2)new LayoutItem3(Window.Extent.GetY(), Window.Style, Resolve(new LabeledValue((ILayoutNode2)this, 0)), false));
		}
		else
		{
			items.Add((IGraphicsState2)new LayoutItem3(Window.Extent.GetY(), Window.Style, Resolve(new LabeledValue((ILayoutNode2)this, 0)), false));
			items.Add((IGraphicsState2)new ValueRecord(0, OperandBase.DefaultLimit, false, (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), true));
			items.Add((IGraphicsState2)new Segment(0, 0, 0, (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), true));
			items.Add((IGraphicsState2)new LayoutItem3(0, null, Resolve(new LabeledValue((ILayoutNode2)this, -1)), true));
		}
		AddTrailingSpacers(items);
		List<IGraphicsState2> result = new List<IGraphicsState2>();
		result.Add((IGraphicsState2)items);
		SetDirty(true);
		return result;
	}
	public override string GetLabel(NodeBase6 node)
	{
		return ((CommandBuilder)(object)Payload).BuildText();
	}
	public override void ApplyStyle(NodeBase6 node, OffsetCursor cursor)
	{
		// Only a next delta of exactly 1 finalizes the window. The cursor advances by one either
		// way.
		if (cursor.GetNextDelta() == 1)
		{
			Window.IsFinal = true;
			IsLoaded = true;
		}
		cursor.Consume(1);
	}
	public override bool CheckLoaded(List<IGraphicsState2> items)
	{
		// Clearing the flag here is what lets the next Recollect produce items.
		SetDirty(false);
		return IsLoaded;
	}
	public override List<IGraphicsState2> Recollect(List<IGraphicsState2> items, int limit)
	{
		if (IsDirty())
		{
			return null;
		}
		List<IGraphicsState2> result = new List<IGraphicsState2>();
		AddLeadingSpacers(result);
		// A window count of zero takes the simple branch even when the margin's X differs from Z.
		if (margin.XEqualsZ() || Window.Count == 0)
		{
			result.Add((IGraphicsState2)new LayoutItem3(Window.Extent.GetY(), Window.Style, Resolve(new LabeledValue((ILayoutNode2)this, 0)), false));
			if (Window.IsFinal)
			{
				// Only a final window ends with a record that carries the pen width.
				result.Add((IGraphicsState2)new ValueRecord(penWidth, ValueRecord.DefaultLimit2, true, (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), false));
			}
		}
		else
		{
			// For example, with an extent Y of 100, a window count of 2 and a margin Y of 5, the
			// first item gets 100 - 2*5 = 90.
			result.Add((IGraphicsState2)new LayoutItem3(Window.Extent.GetY() - Window.Count * margin.GetY(), Window.Style, Resolve(new LabeledValue((ILayoutNode2)this, 0)), false));
			result.Add((IGraphicsState2)new ValueRecord(0, OperandBase.DefaultLimit, false, (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), true));
			result.Add((IGraphicsState2)new Segment(margin.Scale(Window.Count), (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), true));
			result.Add((IGraphicsState2)new LayoutItem3(0, null, Resolve(new LabeledValue((ILayoutNode2)this, -1)), true));
			if (Window.IsFinal)
			{
				result.Add((IGraphicsState2)new ValueRecord(penWidth, ValueRecord.DefaultLimit2, true, (NodeBase6)new LabeledValue((ILayoutNode2)this, -1), false));
			}
		}
		AddTrailingSpacers(result);
		SetDirty(true);
		return result;
	}
}
