/*
 * Sizes a list of layout nodes as a horizontal line or a vertical column and sets the box's glue
 * order, sign and ratio so its contents fill a target width or height. Layout and LayoutColumns
 * each reset the shared badness field, measure natural size and stretch and shrink totals, fix the
 * target, then stretch or shrink. When badness or overflow passes the emitter's limits, a message
 * is written and the box is shown. The parser supplies pending operand lists and nesting state;
 * the emitter supplies fonts, limits and the writer.
 */
using System;
using System.Collections.Generic;

internal partial class FlowLayouter : LayoutBase
{
	private ScriptParser parser;

	private Emitter3 emitter;

	/// <summary>
	/// Badness of the latest Layout or LayoutColumns call, read through GetOverflow; reset per
	/// call, set only for normal glue order with a non-empty list, and 1000000 when shrink can't
	/// cover the excess.
	/// </summary>
	private int badness;

	/// <summary>
	/// Called by Clone to rebind the copy and clear its badness.
	/// </summary>
	private void Initialize(ScriptParser parser, Emitter3 emitter)
	{
		this.parser = parser;
		this.emitter = emitter;
		badness = 0;
	}

	protected ScriptParser GetContext()
	{
		return parser;
	}

	protected Emitter3 GetSession()
	{
		return emitter;
	}

	internal int GetOverflow()
	{
		return badness;
	}

	/// <summary>
	/// Target width is absolute unless mode is Flag.Additional. Excess is target minus natural:
	/// natural 300 with target 320 gives 20 and a stretch, target 280 gives -20 and a shrink, and 0
	/// calls neither.
	/// </summary>
	internal IndentedElement Layout(List<Node2> nodes, int width, Flag mode)
	{
		badness = 0;
		KeyValuePair<int, IndentedElement> keyValuePair = MeasureLine(nodes, mode);
		int key = keyValuePair.Key;
		IndentedElement value = keyValuePair.Value;
		SetLineWidth(value, width, key, mode);
		int excess = value.Width - key;
		// Stretch and Shrink return true only after writing a report, and only then is the line
		// printed.
		if (excess > 0 ? Stretch(value, excess) : (excess < 0 && Shrink(value, excess)))
		{
			EmitLine(value);
		}
		value = FinishLine(value, width, mode);
		return value;
	}

	/// <summary>
	/// Returns the natural width as key and a line box over the same node list, with height and
	/// depth as the largest values seen; nodes may be removed from the list as they move to the
	/// parser.
	/// </summary>
	private KeyValuePair<int, IndentedElement> MeasureLine(List<Node2> nodes, Flag mode)
	{
		IndentedElement line = new IndentedElement();
		line.Shift = 0;
		line.SetItems(nodes);
		BeginMeasure();
		int ligatureState = 0;
		int kernState = 0;
		int height = 0;
		int depth = 0;
		int width = 0;
		ResetMetrics();
		int index = 0;
		while (nodes != null && index < nodes.Count)
		{
			Node2 node = nodes[index];
			bool rescan;
			do
			{
				rescan = false;
				// Runs of characters are measured from their font's glyph metrics, with this loop
				// advancing index itself; running off the end sets node to null.
				while (node is CharCell)
				{
					CharCell cell = (CharCell)node;
					int[] state = MeasureChar(cell, ligatureState, kernState, mode);
					ligatureState = state[0];
					kernState = state[1];
					int fontIndex = cell.Index;
					FontFile font = emitter.GetHelper().GetFont(fontIndex).GetFile();
					CharInfo2 info = font.FindGlyph(cell.Symbol);
					width += font.GetLeftClassIndex(info.GetWidthIndex());
					int metric = font.GetRightClassIndex(info.GetHeightIndex());
					if (metric > height)
					{
						height = metric;
					}
					metric = font.GetMixClassIndex(info.GetDepthIndex());
					if (metric > depth)
					{
						depth = metric;
					}
					index++;
					node = (index == nodes.Count) ? null : nodes[index];
				}
				if (node != null)
				{
					switch (node.GetKind())
					{
					case NodeKind4.HList:
					case NodeKind4.VList:
					case NodeKind4.Rule:
					case NodeKind4.Unset:
					{
						BlockNode3 block = (BlockNode3)node;
						width += block.Width;
						// Only HList and VList carry a shift, relying on Rule and later kinds
						// ordering after them; a shift of 3 on a box of height 10 and depth 2
						// counts as height 7 and depth 5.
						int shift = ((node.GetKind() >= NodeKind4.Rule) ? 0 : ((StyledElement)block).Shift);
						if (block.Height - shift > height)
						{
							height = block.Height - shift;
						}
						if (block.Depth + shift > depth)
						{
							depth = block.Depth + shift;
						}
						break;
					}
					case NodeKind4.Insert:
					case NodeKind4.Mark:
					case NodeKind4.Adjust:
						// With a pending operand list, the node leaves this list and index steps
						// back so the index++ below lands on the node that took its place.
						if (HasContextItems())
						{
							MoveItemToContext(node);
							nodes.RemoveAt(index);
							index--;
						}
						break;
					case NodeKind4.Whatsit:
						MeasureElement((ElementBase14)node);
						break;
					case NodeKind4.Glue:
					{
						NestedLevel glue = (NestedLevel)node;
						width += glue.Target.Width;
						line.StretchTotals.Add(glue.Target.Stretch);
						line.ShrinkTotals.Add(glue.Target.Shrink);
						// Glue with Level 100 or more also contributes its Child's height and
						// depth.
						if (glue.Level >= 100)
						{
							if (glue.Child.Height > height)
							{
								height = glue.Child.Height;
							}
							if (glue.Child.Depth > depth)
							{
								depth = glue.Child.Depth;
							}
						}
						break;
					}
					case NodeKind4.Kern:
						MeasureGap((Gap)node);
						width += ((Gap)node).Width;
						break;
					case NodeKind4.Math:
						width += ((MarkerItem)node).Width;
						ProcessMarker(nodes, index);
						break;
					// The node is replaced by its Character and rescanned without advancing index,
					// so the character loop measures it and consumes the ligature's slot.
					case NodeKind4.Ligature:
						PrepareArray(node, mode);
						node = ((ArrayNode2)node).Character;
						rescan = true;
						break;
					default:
						MeasureOther(node, mode);
						break;
					}
					if (!rescan)
					{
						index++;
					}
				}
			}
			while (rescan);
			// A null node means the character loop reached the end of the list.
			if (node == null)
			{
				break;
			}
		}
		OnLayoutComplete();
		line.Height = height;
		line.Depth = depth;
		return new KeyValuePair<int, IndentedElement>(width, line);
	}

	/// <summary>
	/// With Flag.Additional, a width of 20 over a natural 300 becomes 320.
	/// </summary>
	private void SetLineWidth(IndentedElement line, int width, int naturalWidth, Flag mode)
	{
		if (mode == Flag.Additional)
		{
			width += naturalWidth;
		}
		line.Width = width;
	}

	protected virtual bool HasContextItems()
	{
		return parser.GetPendingOperands() != null;
	}

	protected virtual void MoveItemToContext(Node2 node)
	{
		// Adjust nodes hand their children to the pending list and are disposed; other nodes are
		// added whole.
		if (node.GetKind() == NodeKind4.Adjust)
		{
			parser.GetPendingOperands().AddRange(((ElementContainer)node).GetChildren());
			node.Dispose();
		}
		else
		{
			parser.GetPendingOperands().Add(node);
		}
	}

	protected virtual void OnLayoutComplete()
	{
	}

	/// <summary>
	/// Uses the highest stretch order present: excess 20 over a total of 40 gives ratio 0.5. A zero
	/// total falls back to normal order without setting the ratio; a higher order or an empty list
	/// gives no badness and no report.
	/// </summary>
	private bool Stretch(IndentedElement line, int excess)
	{
		CellRef order = line.StretchTotals.GetHighestOrder();
		line.GlueOrder = order;
		line.GlueSign = LayoutNode.Stretching;
		int total = line.StretchTotals.GetTotal(order);
		if (total != 0)
		{
			line.GlueRatio = (float)excess / (float)total;
		}
		else
		{
			line.GlueOrder = CellRef.Normal;
		}
		if (order != CellRef.Normal || line.GetItems().Count == 0)
		{
			return false;
		}
		badness = SafeIntMath.ComputeCube(excess, line.StretchTotals.GetTotal(CellRef.Normal));
		return EmitStretch();
	}

	private bool EmitStretch()
	{
		// Reports only when badness exceeds HBadness, picking one of two texts by whether badness
		// is at most 100.
		if (badness > emitter.GetHBadness())
		{
			DocumentPrinter printer = emitter.GetWriter().FlushSection();
			string text = ((badness <= 100) ? StringTable5.Lookup(-843638985) : StringTable5.Lookup(-843638981));
			printer.AppendText(text).AppendText(StringTable5.Lookup(-843638837)).AppendInt(badness);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ratio is the share of available shrink used: excess -15 over total 30 gives 0.5; a zero
	/// total returns the sign to normal.
	/// </summary>
	private bool Shrink(IndentedElement line, int excess)
	{
		CellRef order = line.ShrinkTotals.GetHighestOrder();
		line.GlueOrder = order;
		line.GlueSign = LayoutNode.Shrinking;
		int total = line.ShrinkTotals.GetTotal(order);
		line.GlueRatio = ((total != 0) ? ((float)(-excess) / (float)total) : 0f);
		if (total == 0)
		{
			line.GlueSign = LayoutNode.Normal;
		}
		if (order != CellRef.Normal || line.GetItems().Count == 0)
		{
			return false;
		}
		int normalTotal = line.ShrinkTotals.GetTotal(CellRef.Normal);
		// Shrink can't absorb the excess, so the ratio is capped at 1 and badness maxed; excess
		// -30 against total 20 leaves 10 over. A rule of the emitter's overfull width is added if
		// reported and the overflow passes HFuzz.
		if (total < -excess)
		{
			badness = 1000000;
			line.GlueRatio = 1f;
			bool reported = EmitOverfull(normalTotal, excess);
			if (reported && emitter.GetOverfullRule() > 0 && -excess - normalTotal > emitter.GetHFuzz())
			{
				line.GetItems().Add(new TripleValueNode(emitter.GetOverfullRule()));
			}
			return reported;
		}
		badness = SafeIntMath.ComputeCube(-excess, normalTotal);
		return EmitShrink();
	}

	private bool EmitOverfull(int shrink, int excess)
	{
		int overflow = -excess - shrink;
		// Skipped when overflow is within HFuzz and HBadness is at least 100; otherwise the
		// overflow is written as a fixed-point value.
		if (overflow <= emitter.GetHFuzz() && emitter.GetHBadness() >= 100)
		{
			return false;
		}
		emitter.GetWriter().FlushSection().AppendWithSpacing(StringTable5.Lookup(-843638812)).AppendFixed(overflow)
			.AppendText(StringTable5.Lookup(-843638787));
		return true;
	}

	private bool EmitShrink()
	{
		if (badness > emitter.GetHBadness())
		{
			emitter.GetWriter().FlushSection().AppendWithSpacing(StringTable5.Lookup(-843638901)).AppendInt(badness);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Heading depends on parser state: when nested, one text and no line number; otherwise a text
	/// for the operand count's sign with its absolute value, or a text for zero, then the emitter's
	/// line number.
	/// </summary>
	private void EmitLine(IndentedElement line)
	{
		if (parser.GetIsNested())
		{
			emitter.GetWriter().AppendText(StringTable5.Lookup(-843638865));
			WriteLine(line);
			return;
		}
		else if (parser.GetOperandCount() != 0)
		{
			emitter.GetWriter().AppendText(parser.GetOperandCount() > 0 ? StringTable5.Lookup(-843640717) : StringTable5.Lookup(-843640750)).AppendInt(Math.Abs(parser.GetOperandCount()))
				.AppendText(StringTable5.Lookup(-844955915));
		}
		else
		{
			emitter.GetWriter().AppendText(StringTable5.Lookup(-843640812));
		}
		emitter.GetWriter().AppendInt(emitter.lineNumber);
		WriteLine(line);
	}

	/// <summary>
	/// Writes the nodes between section flushes with the style reset, then renders the box with the
	/// output mode saved and restored around it.
	/// </summary>
	private void WriteLine(IndentedElement line)
	{
		emitter.GetWriter().FlushSection();
		emitter.GetWriter().SetLastStyle(0);
		emitter.GetWriter().WriteNodes(line.GetItems());
		emitter.GetWriter().FlushSection();
		emitter.SaveOutputMode();
		emitter.GetWriter().Render(line);
		emitter.RestoreOutputMode(true);
	}

	/// <summary>
	/// Passing 1073741823 as maxDepth means only depths above it are clamped.
	/// </summary>
	internal ColumnResult LayoutColumn(List<Node2> nodes, int height, bool additional)
	{
		return LayoutColumns(nodes, height, additional, 1073741823);
	}

	internal ColumnResult LayoutColumns(List<Node2> nodes, int height, bool additional, int maxDepth)
	{
		badness = 0;
		KeyValuePair<int, ColumnResult> keyValuePair = MeasureColumn(nodes, maxDepth);
		int key = keyValuePair.Key;
		ColumnResult value = keyValuePair.Value;
		SetColumnHeight(value, height, key, additional);
		int excess = value.Height - key;
		// Unlike Layout, an exact fit returns at once with normal glue and zero ratio.
		if (excess == 0)
		{
			value.GlueSign = LayoutNode.Normal;
			value.GlueOrder = CellRef.Normal;
			value.GlueRatio = 0f;
			return value;
		}
		if (excess > 0 ? StretchColumn(value, excess) : ShrinkColumn(value, excess))
		{
			parser.Show(value);
		}
		return value;
	}

	private KeyValuePair<int, ColumnResult> MeasureColumn(List<Node2> nodes, int maxDepth)
	{
		ColumnResult column = new ColumnResult();
		column.Shift = 0;
		column.SetItems(nodes);
		int width = 0;
		int depth = 0;
		int height = 0;
		// Height adds each box's height plus the previous item's depth, so only the last depth
		// remains: boxes of height 10 depth 2 then height 8 depth 3 give height 20, depth 3. Glue
		// and kerns fold the pending depth into height.
		for (int index = 0; nodes != null && index < nodes.Count; index++)
		{
			Node2 node = nodes[index];
			if (node is CharCell)
			{
				// A character in a vertical list triggers a warning; measuring continues.
				emitter.Warn(StringTable5.Lookup(-843640790));
			}
			switch (node.GetKind())
			{
			case NodeKind4.HList:
			case NodeKind4.VList:
			case NodeKind4.Rule:
			case NodeKind4.Unset:
			{
				BlockNode3 block = (BlockNode3)node;
				height += depth + block.Height;
				depth = block.Depth;
				int shift = ((node.GetKind() >= NodeKind4.Rule) ? 0 : ((StyledElement)block).Shift);
				if (block.Width + shift > width)
				{
					width = block.Width + shift;
				}
				break;
			}
			case NodeKind4.Whatsit:
				MeasureColumnElement((ElementBase14)node);
				break;
			case NodeKind4.Glue:
			{
				height += depth;
				depth = 0;
				NestedLevel glue = (NestedLevel)node;
				height += glue.Target.Width;
				column.StretchTotals.Add(glue.Target.Stretch);
				column.ShrinkTotals.Add(glue.Target.Shrink);
				if (glue.Level >= 100 && glue.Child.Width > width)
				{
					width = glue.Child.Width;
				}
				break;
			}
			case NodeKind4.Kern:
				height += depth + ((Gap)node).Width;
				depth = 0;
				break;
			}
		}
		column.Width = width;
		// Depth beyond maxDepth moves into height: depth 5 with maxDepth 2 adds 3 to height and
		// leaves depth 2.
		if (depth > maxDepth)
		{
			height += depth - maxDepth;
		}
		column.Depth = ((depth > maxDepth) ? maxDepth : depth);
		return new KeyValuePair<int, ColumnResult>(height, column);
	}

	private void SetColumnHeight(ColumnResult column, int height, int naturalHeight, bool additional)
	{
		if (additional)
		{
			height += naturalHeight;
		}
		column.Height = height;
	}

	private bool StretchColumn(ColumnResult column, int excess)
	{
		CellRef order = column.StretchTotals.GetHighestOrder();
		column.GlueOrder = order;
		column.GlueSign = LayoutNode.Stretching;
		int total = column.StretchTotals.GetTotal(order);
		// Unlike Stretch, a zero total sets the ratio to 0.
		column.GlueRatio = ((total != 0) ? ((float)excess / (float)total) : 0f);
		if (total == 0)
		{
			column.GlueOrder = CellRef.Normal;
		}
		if (order != CellRef.Normal || column.GetItems().Count == 0)
		{
			return false;
		}
		badness = SafeIntMath.ComputeCube(excess, column.StretchTotals.GetTotal(CellRef.Normal));
		return EmitColumnStretch();
	}

	private bool EmitColumnStretch()
	{
		if (badness > emitter.GetVBadness())
		{
			DocumentPrinter printer = emitter.GetWriter().FlushSection();
			string text = ((badness <= 100) ? StringTable5.Lookup(-843638985) : StringTable5.Lookup(-843638981));
			printer.AppendWithSpacing(text).AppendText(StringTable5.Lookup(-843640770)).AppendInt(badness);
			return true;
		}
		return false;
	}

	private bool ShrinkColumn(ColumnResult column, int excess)
	{
		CellRef order = column.ShrinkTotals.GetHighestOrder();
		column.GlueOrder = order;
		column.GlueSign = LayoutNode.Shrinking;
		int total = column.ShrinkTotals.GetTotal(order);
		column.GlueRatio = ((total != 0) ? ((float)(-excess) / (float)total) : 0f);
		if (total == 0)
		{
			column.GlueSign = LayoutNode.Normal;
		}
		if (order != CellRef.Normal || column.GetItems().Count == 0)
		{
			return false;
		}
		int normalTotal = column.ShrinkTotals.GetTotal(CellRef.Normal);
		// Same overflow case as Shrink, but no rule is added to a column.
		if (total < -excess)
		{
			badness = 1000000;
			column.GlueRatio = 1f;
			return EmitColumnOverfull(normalTotal, excess);
		}
		badness = SafeIntMath.ComputeCube(-excess, normalTotal);
		return EmitColumnShrink();
	}

	private bool EmitColumnOverfull(int shrink, int excess)
	{
		int overflow = -excess - shrink;
		// Vertical counterpart of EmitOverfull, using VFuzz and VBadness.
		if (overflow <= emitter.GetVFuzz() && emitter.GetVBadness() >= 100)
		{
			return false;
		}
		emitter.GetWriter().FlushSection().AppendWithSpacing(StringTable5.Lookup(-843640617)).AppendFixed(overflow)
			.AppendText(StringTable5.Lookup(-843640608));
		return true;
	}

	private bool EmitColumnShrink()
	{
		if (badness > emitter.GetVBadness())
		{
			emitter.GetWriter().FlushSection().AppendWithSpacing(StringTable5.Lookup(-843640578)).AppendInt(badness);
			return true;
		}
		return false;
	}

	internal FlowLayouter Clone(ScriptParser parser, Emitter3 emitter)
	{
		// MemberwiseClone is shallow, so other reference fields stay shared with the original;
		// only parser, emitter and badness are replaced.
		FlowLayouter clone = (FlowLayouter)MemberwiseClone();
		clone.Initialize(parser, emitter);
		return clone;
	}
}
