/*
 * Packs a list of items either into a horizontal line (ComputeLine) or a vertical block (Fit and
 * FitWithinLimit). In each case it first measures the items' natural size and collects their
 * stretch and shrink amounts. It then sets the target size and spreads the difference using the
 * stretch or shrink totals of the order given by GetMaxOrder. When only the base order is
 * available, a scaled ratio is stored in `pending` and a diagnostic is written through the
 * session's writer if that ratio passes a session threshold. Context and session are bound only by
 * CloneWithContext, so a constructed instance must be cloned before it is used.
 */
using System;
using System.Collections.Generic;

internal class FlowAdjuster : SyntaxWalkerBase
{
	internal FlowAdjuster()
	{
	}

	/// <summary>
	/// Rebinds the clone to a new context and session and clears the ratio left from the copied
	/// instance.
	/// </summary>
	private void Initialize(ExpressionParser4 context, ScriptDecompiler session)
	{
		this.context = context;
		this.session = session;
		this.pending = 0;
	}

	protected ExpressionParser4 GetContext()
	{
		return this.context;
	}

	protected ScriptDecompiler GetSession()
	{
		return this.session;
	}

	internal int GetPending()
	{
		return this.pending;
	}

	internal KeywordOperator ComputeLine(List<ResourceBase2> items, int width, FilterMode mode)
	{
		// `pending` is reset on each call, so after an exact fit or a stretch or shrink by a
		// higher order GetPending reads 0.
		this.pending = 0;
		KeyValuePair<int, KeywordOperator> keyValuePair = this.MeasureLine(items, mode);
		int natural = keyValuePair.Key;
		KeywordOperator line = keyValuePair.Value;
		this.SetLineWidth(line, width, natural, mode);
		// The difference between target and natural width picks the path. For example, target 120
		// and natural 100 give 20, so the line stretches. A difference of 0 neither stretches nor
		// reports.
		int num = line.Width - natural;
		bool flag = num > 0 ? this.StretchLine(line, num) : (num < 0 ? this.ShrinkLine(line, num) : false);
		if (flag)
		{
			this.ReportLine(line);
		}
		// A line can be reported twice: once for a bad fit and again when ShouldContinue rejects
		// its children.
		bool flag2 = !this.ShouldContinue(line.GetChildren());
		if (flag2)
		{
			this.ReportLine(line);
		}
		// The caller receives the line returned by Transform, which may not be the object measured
		// above.
		line = this.Transform(line, width, mode);
		return line;
	}

	/// <summary>
	/// Sums item widths and keeps the largest height and depth seen. Glue stretch and shrink go
	/// into line.Primary and line.Secondary. The natural width is returned next to the line, which
	/// carries the height and depth.
	/// </summary>
	private KeyValuePair<int, KeywordOperator> MeasureLine(List<ResourceBase2> items, FilterMode mode)
	{
		KeywordOperator line = new KeywordOperator();
		line.Spacing = 0;
		line.SetChildren(items);
		this.OnBeforeStart();
		int first = 0;
		int second = 0;
		int height = 0;
		int depth = 0;
		int width = 0;
		this.OnAfterEnd();
		int i = 0;
		// Runs of character nodes are consumed by the inner while, which advances `i` itself and
		// sets `item` to null at the end of the list. For example, [char, char, glue] leaves i at
		// 2 with item = glue for the switch. A null item ends the whole scan.
		while (items != null && i < items.Count)
		{
			ResourceBase2 item = items[i];
			bool again;
			do
			{
				again = false;
				while (item is CharCodeNode)
				{
					CharCodeNode charNode = (CharCodeNode)item;
					// The pair returned here replaces `first` and `second`, which carry into the
					// next character's call.
					int[] pair = this.CreatePair(charNode, first, second, mode);
					first = pair[0];
					second = pair[1];
					BitmapFontReader font = this.session.GetFormatter().GetFont(charNode.FontIndex).GetReader();
					PackedFlags3 glyph = font.FindGlyph(charNode.Code);
					width += font.GetWidth(glyph.GetFlags());
					int num = font.GetHeight(glyph.GetMajor());
					if (num > height)
					{
						height = num;
					}
					num = font.GetDepth(glyph.GetMinor());
					if (num > depth)
					{
						depth = num;
					}
					i++;
					item = (i == items.Count) ? null : items[i];
				}
				if (item == null)
				{
					break;
				}
				switch (item.GetCategory())
				{
				case NodeKind13.HorizontalList:
				case NodeKind13.VerticalList:
				case NodeKind13.Rule:
				case NodeKind13.Unset:
				{
					BaseNode node = (BaseNode)item;
					width += node.Width;
					// Categories ordered at or after Rule get no spacing. For list boxes the
					// spacing shifts the box: with Start 10, Spacing 3 and Length 2, the height
					// candidate is 7 and the depth candidate is 5.
					int spacing = (item.GetCategory() >= NodeKind13.Rule) ? 0 : ((StyledElement2)node).Spacing;
					if (node.Start - spacing > height)
					{
						height = node.Start - spacing;
					}
					if (node.Length + spacing > depth)
					{
						depth = node.Length + spacing;
					}
					break;
				}
				case NodeKind13.Insertion:
				case NodeKind13.Mark:
				case NodeKind13.Adjust:
				{
					// Insertion, mark and adjust items are moved out only when the context has a
					// pending-label list. Otherwise they stay in the line and add no size.
					bool flag = !this.HasRowList();
					if (flag)
					{
						break;
					}
					this.AppendRow(item);
					items.RemoveAt(i);
					// Stepping back after RemoveAt makes the later increment land on the item that
					// moved into this slot.
					i--;
					break;
				}
				case NodeKind13.Whatsit:
					this.OnEnterBlock((ResourceHolder4)item);
					break;
				case NodeKind13.Glue:
				{
					RepeatNode2 repeatNode = (RepeatNode2)item;
					width += repeatNode.operand.Width;
					line.Primary.Add(repeatNode.operand.Stretch);
					line.Secondary.Add(repeatNode.operand.Shrink);
					// Glue with a repeat below 100 adds only width and stretch or shrink. At 100
					// or more, its body's Start and Length can also raise the height and depth.
					if (repeatNode.repeat < 100)
					{
						break;
					}
					if (repeatNode.body.Start > height)
					{
						height = repeatNode.body.Start;
					}
					if (repeatNode.body.Length > depth)
					{
						depth = repeatNode.body.Length;
					}
					break;
				}
				case NodeKind13.Kern:
					this.OnVisitNode((LeadingSpacing)item);
					width += ((LeadingSpacing)item).Indent;
					break;
				case NodeKind13.Math:
					width += ((PixelFormat2)item).Amount;
					this.OnReorder(items, i);
					break;
				case NodeKind13.Ligature:
					this.OnBeforeItem(item, mode);
					// The ligature is replaced by its head and the switch runs again without
					// advancing `i`. If the head is a character node, the inner while takes over
					// from there. If the head is null, the scan ends just as at the end of the
					// list.
					item = ((AlternationGroup)item).Head;
					again = true;
					break;
				default:
					this.OnAfterItem(item, mode);
					break;
				}
				if (!again)
				{
					i++;
				}
			}
			while (again);
			if (item == null)
			{
				break;
			}
		}
		// Flush is an empty hook here, for subclasses to override.
		this.Flush();
		line.Start = height;
		line.Length = depth;
		return new KeyValuePair<int, KeywordOperator>(width, line);
	}

	private void SetLineWidth(KeywordOperator line, int width, int natural, FilterMode mode)
	{
		// In Additional mode the requested width is an amount added to the natural width. For
		// example, 20 with a natural width of 100 gives 120.
		bool flag = mode == FilterMode.Additional;
		if (flag)
		{
			width += natural;
		}
		line.Width = width;
	}

	protected virtual bool HasRowList()
	{
		return this.context.GetPendingLabels() != null;
	}

	protected virtual void AppendRow(ResourceBase2 item)
	{
		// An adjust item gives up its children to the label list and is then disposed. Any other
		// item is added as it is.
		bool flag = item.GetCategory() != NodeKind13.Adjust;
		if (flag)
		{
			this.context.GetPendingLabels().Add(item);
		}
		else
		{
			this.context.GetPendingLabels().AddRange(((ContainerOperator)item).GetChildren());
			item.Dispose();
		}
	}

	protected virtual void Flush()
	{
	}

	/// <summary>
	/// The stretch ratio is the excess divided by the total for the order returned by GetMaxOrder.
	/// For example, an excess of 30 over a total of 60 gives Size 0.5. With a zero total the order
	/// is reset to None and Size is left as it was.
	/// </summary>
	private bool StretchLine(KeywordOperator line, int excess)
	{
		BorderSpec order = line.Primary.GetMaxOrder();
		line.Border = order;
		line.Style = LineStyle4.Stretching;
		int total = line.Primary.GetTotal(order);
		bool result;
		if (total != 0)
		{
			line.Size = (float)excess / (float)total;
		}
		else
		{
			line.Border = BorderSpec.None;
		}
		// A ratio is computed and reported only when stretching falls to the base order and the
		// line has children.
		bool flag = order != BorderSpec.None || line.GetChildren().Count == 0;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.pending = FixedPointMath.ComputeScale(excess, line.Primary.GetTotal(BorderSpec.None));
			result = this.ReportLooseLine();
		}
		return result;
	}

	private bool ReportLooseLine()
	{
		bool flag = this.pending <= this.session.GetCounterSlot27();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			// The leading text depends on whether the ratio passes 100. The ratio number is
			// written last.
			this.session.GetWriter().WriteLineBreak().Write(this.pending > 100 ? StringDecoder2.GetString(1579587837) : StringDecoder2.GetString(1579587817)).Write(StringDecoder2.GetString(1579587725)).WriteNumber(this.pending);
			result = true;
		}
		return result;
	}

	private bool ShrinkLine(KeywordOperator line, int excess)
	{
		BorderSpec order = line.Secondary.GetMaxOrder();
		line.Border = order;
		line.Style = LineStyle4.Shrinking;
		int total = line.Secondary.GetTotal(order);
		// The shrink ratio is the shortfall over the shrink total, for example 20 / 40 = 0.5. A
		// zero total turns the style back to None.
		line.Size = (total != 0) ? (-(float)excess / total) : 0f;
		bool result;
		if (total == 0)
		{
			line.Style = LineStyle4.None;
		}
		bool flag = order != BorderSpec.None || line.GetChildren().Count == 0;
		if (flag)
		{
			result = false;
		}
		else
		{
			int natural = line.Secondary.GetTotal(BorderSpec.None);
			// When the base shrink total cannot cover the shortfall, the line is marked fully
			// shrunk (Size 1) and `pending` is set to 1000000. For example, excess -50 with a
			// natural shrink of 30 leaves an overflow of 20.
			bool flag2 = total < -excess;
			if (flag2)
			{
				this.pending = 1000000;
				line.Size = 1f;
				bool reported = this.ReportOverfullLine(natural, excess);
				// After a report, if the session value from GetLimitSlot17 is positive and the
				// overflow passes the limit from GetLimitSlot09, an extra RangeOperand carrying
				// that value is appended to the line's children.
				bool flag3 = reported && this.session.GetLimitSlot17() > 0 && -excess - natural > this.session.GetLimitSlot09();
				if (flag3)
				{
					line.GetChildren().Add(new RangeOperand(this.session.GetLimitSlot17()));
				}
				result = reported;
			}
			else
			{
				this.pending = FixedPointMath.ComputeScale(-excess, natural);
				result = this.ReportTightLine();
			}
		}
		return result;
	}

	private bool ReportOverfullLine(int natural, int excess)
	{
		// The report is skipped only when the overflow is within the limit and the threshold
		// counter is at least 100. A threshold below 100 reports every overfull line.
		bool flag = -excess - natural <= this.session.GetLimitSlot09() && !(this.session.GetCounterSlot27() < 100);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.session.GetWriter().WriteLineBreak().WriteOnNewLine(StringDecoder2.GetString(1579587738)).WriteDimension(-excess - natural).Write(StringDecoder2.GetString(1579587747));
			result = true;
		}
		return result;
	}

	private bool ReportTightLine()
	{
		bool flag = this.pending <= this.session.GetCounterSlot27();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.session.GetWriter().WriteLineBreak().WriteOnNewLine(StringDecoder2.GetString(1579588429)).WriteNumber(this.pending);
			result = true;
		}
		return result;
	}

	private void ReportLine(KeywordOperator line)
	{
		// With the context's pending flag set, a single prefix is written. Otherwise the prefix
		// depends on the counter's sign, written as its absolute value, or a plain prefix is used
		// when the counter is 0; the session's current line number is written in that case.
		bool flag = this.context.GetFlagPending();
		if (flag)
		{
			this.session.GetWriter().Write(StringDecoder2.GetString(1579588433));
			this.WriteLineDetails(line);
		}
		else
		{
			bool flag2 = this.context.GetCounter() != 0;
			if (flag2)
			{
				this.session.GetWriter().Write((this.context.GetCounter() > 0) ? StringDecoder2.GetString(1579588389) : StringDecoder2.GetString(1579588356)).WriteNumber(Math.Abs(this.context.GetCounter())).Write(StringDecoder2.GetString(1580423844));
			}
			else
			{
				this.session.GetWriter().Write(StringDecoder2.GetString(1579588554));
			}
			this.session.GetWriter().WriteNumber(this.session.CurrentLine);
			this.WriteLineDetails(line);
		}
	}

	private void WriteLineDetails(KeywordOperator line)
	{
		// The writer is reset before the children are listed. The box itself is written inside a
		// BeginIndent/EndIndent pair.
		this.session.GetWriter().WriteLineBreak();
		this.session.GetWriter().Reset(0);
		this.session.GetWriter().WriteItems<ResourceBase2>(line.GetChildren());
		this.session.GetWriter().WriteLineBreak();
		this.session.BeginIndent();
		this.session.GetWriter().WriteBox(line);
		this.session.EndIndent(true);
	}

	internal TagWriterElement Fit(List<ResourceBase2> items, int height, bool additional)
	{
		// A depth limit of 1073741823 is passed, so the final depth is capped only when it is
		// above that value.
		return this.FitWithinLimit(items, height, additional, 1073741823);
	}

	internal TagWriterElement FitWithinLimit(List<ResourceBase2> items, int height, bool additional, int limit)
	{
		this.pending = 0;
		KeyValuePair<int, TagWriterElement> keyValuePair = this.MeasureBlock(items, limit);
		int natural = keyValuePair.Key;
		TagWriterElement block = keyValuePair.Value;
		this.SetBlockHeight(block, height, natural, additional);
		// Unlike the line path, there is no Transform or ShouldContinue step. An exact fit clears
		// style, order and ratio. Any diagnostic goes to context.ReportBox.
		int num = block.Start - natural;
		bool flag = num == 0;
		TagWriterElement result;
		if (flag)
		{
			block.Style = LineStyle4.None;
			block.Border = BorderSpec.None;
			block.Size = 0f;
			result = block;
		}
		else
		{
			bool flag2 = num > 0 ? this.StretchBlock(block, num) : this.ShrinkBlock(block, num);
			if (flag2)
			{
				this.context.ReportBox(block);
			}
			result = block;
		}
		return result;
	}

	/// <summary>
	/// Builds the total height from top to bottom. Each box adds the depth carried from the
	/// previous item plus its own Start, then its Length becomes the carried depth. Glue and kern
	/// push the carried depth into the total.
	/// </summary>
	private KeyValuePair<int, TagWriterElement> MeasureBlock(List<ResourceBase2> items, int limit)
	{
		TagWriterElement block = new TagWriterElement();
		block.Spacing = 0;
		block.SetChildren(items);
		int width = 0;
		int depth = 0;
		int total = 0;
		for (int i = 0; items != null && i < items.Count; i++)
		{
			ResourceBase2 item = items[i];
			bool flag = item is CharCodeNode;
			if (flag)
			{
				// A character node here causes a message to be written through the session, and
				// the node is still passed on to the category switch.
				this.session.WriteCallStatement(StringDecoder2.GetString(1579588588));
			}
			NodeKind13 kind = item.GetCategory();
			switch (kind)
			{
			case NodeKind13.HorizontalList:
			case NodeKind13.VerticalList:
			case NodeKind13.Rule:
			case NodeKind13.Unset:
			{
				BaseNode node = (BaseNode)item;
				total += depth + node.Start;
				depth = node.Length;
				// For list boxes the spacing counts toward width, so width is the largest of box
				// width plus spacing.
				int spacing = (kind >= NodeKind13.Rule) ? 0 : ((StyledElement2)node).Spacing;
				if (node.Width + spacing > width)
				{
					width = node.Width + spacing;
				}
				break;
			}
			case NodeKind13.Whatsit:
				this.OnExitBlock((ResourceHolder4)item);
				break;
			case NodeKind13.Glue:
			{
				total += depth;
				depth = 0;
				RepeatNode2 repeatNode = (RepeatNode2)item;
				total += repeatNode.operand.Width;
				block.Primary.Add(repeatNode.operand.Stretch);
				block.Secondary.Add(repeatNode.operand.Shrink);
				bool flag2 = repeatNode.repeat >= 100 && repeatNode.body.Width > width;
				if (flag2)
				{
					width = repeatNode.body.Width;
				}
				break;
			}
			case NodeKind13.Kern:
				total += depth + ((LeadingSpacing)item).Indent;
				depth = 0;
				break;
			}
		}
		block.Width = width;
		// A final depth above the limit is capped. The excess moves into the total: a depth of 50
		// with a limit of 20 adds 30 and leaves Length 20.
		bool flag3 = depth > limit;
		if (flag3)
		{
			total += depth - limit;
		}
		block.Length = (depth > limit) ? limit : depth;
		return new KeyValuePair<int, TagWriterElement>(total, block);
	}

	private void SetBlockHeight(TagWriterElement block, int height, int natural, bool additional)
	{
		bool flag = additional;
		if (flag)
		{
			height += natural;
		}
		block.Start = height;
	}

	private bool StretchBlock(TagWriterElement block, int excess)
	{
		BorderSpec order = block.Primary.GetMaxOrder();
		block.Border = order;
		block.Style = LineStyle4.Stretching;
		int total = block.Primary.GetTotal(order);
		// Unlike StretchLine, a zero total sets Size to 0 here.
		block.Size = (total != 0) ? ((float)excess / (float)total) : 0f;
		bool result;
		if (total == 0)
		{
			block.Border = BorderSpec.None;
		}
		bool flag = order != BorderSpec.None || block.GetChildren().Count == 0;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.pending = FixedPointMath.ComputeScale(excess, block.Primary.GetTotal(BorderSpec.None));
			result = this.ReportLooseBlock();
		}
		return result;
	}

	private bool ReportLooseBlock()
	{
		// Blocks are judged against GetCounterSlot28, while lines use GetCounterSlot27.
		bool flag = this.pending <= this.session.GetCounterSlot28();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.session.GetWriter().WriteLineBreak().WriteOnNewLine(this.pending > 100 ? StringDecoder2.GetString(1579587837) : StringDecoder2.GetString(1579587817)).Write(StringDecoder2.GetString(1579588576)).WriteNumber(this.pending);
			result = true;
		}
		return result;
	}

	private bool ShrinkBlock(TagWriterElement block, int excess)
	{
		BorderSpec order = block.Secondary.GetMaxOrder();
		block.Border = order;
		block.Style = LineStyle4.Shrinking;
		int total = block.Secondary.GetTotal(order);
		block.Size = (total != 0) ? ((float)(-excess) / (float)total) : 0f;
		bool result;
		if (total == 0)
		{
			block.Style = LineStyle4.None;
		}
		bool flag = order != BorderSpec.None || block.GetChildren().Count == 0;
		if (flag)
		{
			result = false;
		}
		else
		{
			int natural = block.Secondary.GetTotal(BorderSpec.None);
			bool flag2 = total < -excess;
			if (flag2)
			{
				// An overfull block gets the same 1000000 ratio and full shrink as a line, but
				// nothing is appended to its children.
				this.pending = 1000000;
				block.Size = 1f;
				result = this.ReportOverfullBlock(natural, excess);
			}
			else
			{
				this.pending = FixedPointMath.ComputeScale(-excess, natural);
				result = this.ReportTightBlock();
			}
		}
		return result;
	}

	private bool ReportOverfullBlock(int natural, int excess)
	{
		// The block overflow limit comes from GetLimitSlot10, and the threshold counter from
		// GetCounterSlot28.
		bool flag = -excess - natural <= this.session.GetLimitSlot10() && !(this.session.GetCounterSlot28() < 100);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.session.GetWriter().WriteLineBreak().WriteOnNewLine(StringDecoder2.GetString(1579588489)).WriteDimension(-excess - natural).Write(StringDecoder2.GetString(1579588502));
			result = true;
		}
		return result;
	}

	private bool ReportTightBlock()
	{
		bool flag = this.pending <= this.session.GetCounterSlot28();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			this.session.GetWriter().WriteLineBreak().WriteOnNewLine(StringDecoder2.GetString(1579588512)).WriteNumber(this.pending);
			result = true;
		}
		return result;
	}

	internal FlowAdjuster CloneWithContext(ExpressionParser4 context, ScriptDecompiler session)
	{
		// MemberwiseClone keeps the runtime subclass type and its fields. Initialize then replaces
		// context and session and clears `pending`.
		FlowAdjuster flowAdjuster = (FlowAdjuster)base.MemberwiseClone();
		flowAdjuster.Initialize(context, session);
		return flowAdjuster;
	}

	private ExpressionParser4 context;

	private ScriptDecompiler session;

	/// <summary>
	/// Holds the last ratio computed: 0 when none was, 1000000 for an overfull line or block.
	/// GetPending exposes it.
	/// </summary>
	private int pending = 0;
}
