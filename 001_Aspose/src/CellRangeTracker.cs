/*
 * Tracks one formula builder while formula cells across an area are applied, relocating the
 * builder from the last cell it served to each new cell. Before applying to a cell away from the
 * current position, it may walk the area with a SplitVisitor from an end chosen by where that cell
 * lies, writing at the output's delayed position. A format failure during the walk closes that
 * direction for later calls, and output is rolled back. Each cell with state 0 then receives the
 * relocated formula, optionally with text written to the output, and the inherited cell count is
 * decremented.
 */
using System.Text;
using Aspose.Cells;

internal sealed class CellRangeTracker : AreaContext
{
	/// <summary>
	/// The formula being relocated; most moves replace it with a copy.
	/// </summary>
	internal FormulaValue2 builder;

	/// <summary>
	/// Position the builder currently refers to.
	/// </summary>
	internal int row;

	internal int column;

	/// <summary>
	/// Cleared after a failed walk toward cells before or after the current position, respectively.
	/// </summary>
	private bool canShiftBackward = true;

	private bool canShiftForward = true;

	/// <summary>
	/// False only between Reset and the next AdvanceTo, which lets that move reuse the builder
	/// without copying.
	/// </summary>
	private bool needsCopy = true;

	/// <summary>
	/// False while a walk runs, and after a failed walk that leaves no direction open.
	/// </summary>
	private bool isShiftable = true;

	/// <summary>
	/// The builder is prepared with 1 unless the output keeps data.
	/// </summary>
	internal CellRangeTracker(EvalContext3 context, CellArea area, FormulaValue2 dataSource)
		: base(area)
	{
		if (!context.Output.KeepsData)
		{
			dataSource.Prepare(1);
		}
		this.builder = dataSource;
		this.row = context.Row;
		this.column = context.Column;
	}

	/// <summary>
	/// Starts from a copy of another tracker's builder, relocated from that tracker's position to
	/// the context's position.
	/// </summary>
	internal CellRangeTracker(EvalContext3 context, CellArea area, CellRangeTracker source)
		: base(area)
	{
		this.builder = source.builder.Copy(1056964608);
		new Sentinel().Accept(this.builder);
		this.builder.Relocate(context, source.row, source.column, false);
		this.isShiftable = source.isShiftable;
		this.row = context.Row;
		this.column = context.Column;
	}

	internal void AdvanceTo(EvalContext3 context)
	{
		if (this.needsCopy)
		{
			this.builder = this.builder.Copy(2130706432);
		}
		else
		{
			this.needsCopy = true;
		}
		new Sentinel().Accept(this.builder);
		this.builder.Relocate(context, this.row, this.column, false);
		this.row = context.Row;
		this.column = context.Column;
	}

	internal override void Reset()
	{
		this.needsCopy = false;
		this.builder.Normalize();
	}

	/// <summary>
	/// flag is true when the current position comes before the cell in row-major order; for
	/// example, (2, 5) comes before both (3, 0) and (2, 6).
	/// </summary>
	internal void ApplyToCell(FormulaCell cell, EvalContext3 context)
	{
		bool flag = this.row < cell.Row || (this.row == cell.Row && this.column < cell.Column);
		if (this.needsCopy && this.isShiftable && (this.row != cell.Row || this.column != cell.Column) && (flag ? this.canShiftBackward : this.canShiftForward))
		{
			SplitVisitor splitVisitor = new SplitVisitor(new EvalContext3(context), this);
			this.isShiftable = false;
			// The output position is moved to the delayed position for the walk and restored in
			// finally.
			int savedPosition = context.Output.Position;
			context.Output.Position = context.Output.DelayedPosition;
			int offset = context.Output.Offset;
			try
			{
				if (this.row < cell.Row)
				{
					if (this.column == cell.Column)
					{
						CellArea columnArea = CellArea.Copy(this.Area);
						columnArea.StartColumn = this.column;
						columnArea.EndColumn = this.column;
						context.Walker.Walk(columnArea, this.Area.EndRow, this.column, splitVisitor, true, true);
					}
					else
					{
						context.Walker.Walk(this.Area, this.Area.EndRow, this.Area.EndColumn, splitVisitor, true, true);
					}
				}
				else if (this.row == cell.Row)
				{
					CellArea rowArea = CellArea.Copy(this.Area);
					rowArea.StartRow = this.row;
					rowArea.EndRow = this.row;
					if (this.column < cell.Column)
					{
						context.Walker.Walk(rowArea, this.row, this.Area.EndColumn, splitVisitor, true, true);
					}
					else
					{
						context.Walker.Walk(rowArea, this.row, this.Area.StartColumn, splitVisitor, false, true);
					}
				}
				else if (this.column == cell.Column)
				{
					CellArea columnArea2 = CellArea.Copy(this.Area);
					columnArea2.StartColumn = this.column;
					columnArea2.EndColumn = this.column;
					context.Walker.Walk(columnArea2, this.Area.StartRow, this.column, splitVisitor, false, true);
				}
				else
				{
					context.Walker.Walk(this.Area, this.Area.StartRow, this.Area.StartColumn, splitVisitor, false, true);
				}
				this.isShiftable = true;
			}
			catch (StreamFormatException2)
			{
				// A format failure closes only the direction that was tried; the walk stays
				// possible if the other direction is still open.
				if (flag)
				{
					this.canShiftBackward = false;
					this.isShiftable = this.canShiftForward;
				}
				else
				{
					this.canShiftForward = false;
					this.isShiftable = this.canShiftBackward;
				}
				context.Output.Rollback(context.Output.Position, offset);
			}
			catch
			{
				// Any other failure leaves isShiftable false, so later calls skip the walk.
				context.Output.Rollback(context.Output.Position, offset);
			}
			finally
			{
				this.Reset();
				context.Output.Position = savedPosition;
			}
		}
		// Only cells with state 0 receive the formula, and each one counts down the inherited cell
		// count.
		if (cell.GetState() == 0)
		{
			context.CurrentArea = this.Area;
			this.AdvanceTo(context);
			StringBuilder text = null;
			try
			{
				if (context.Output.Writer.Options.IsEnabled())
				{
					text = context.BeginCellText(cell);
					text.Append(StringTable.GetString(-301450229));
					if (context.Output.WriteRefErrors)
					{
						cell.ApplyFormula(this.builder, context);
						context.AppendText(text.Append(StringTable.GetString(-301450126)).ToString());
					}
					else if (context.Output.Writer.Options.Target != null)
					{
						cell.ApplyFormula(this.builder, context);
						if (cell.IsArray())
						{
							if (context.Output.UseValueError)
							{
								text.Append(StringTable.GetString(-301450158));
							}
							else
							{
								text.Append(StringTable.GetString(-301449856));
							}
							context.AppendText(text.ToString());
						}
						else
						{
							cell.WriteResult(context, text);
						}
					}
					else
					{
						// The previous type and value are captured before ApplyFormula so that
						// they are written as the result.
						ValueKind5 valueType = cell.ValueType;
						object value = cell.Value;
						cell.ApplyFormula(this.builder, context);
						if (cell.IsArray())
						{
							if (context.Output.UseValueError)
							{
								text.Append(StringTable.GetString(-301450158));
							}
							else
							{
								text.Append(StringTable.GetString(-301449856));
							}
							context.AppendText(text.ToString());
						}
						else
						{
							cell.WriteResult(context, valueType, value, text);
						}
					}
					// Clearing text marks success; if an exception skips this line, finally still
					// appends the closing text.
					text = null;
				}
				else
				{
					cell.ApplyFormula(this.builder, context);
				}
			}
			finally
			{
				if (text != null)
				{
					context.AppendText(text.Append(StringTable.GetString(-301449774)).ToString());
				}
				this.Reset();
			}
			this.cellCount--;
		}
	}

	/// <summary>
	/// Handler with no overrides, used to run the base token pass over the builder before
	/// relocation.
	/// </summary>
	private sealed class Sentinel : AbstractTokenHandler
	{
	}
}
