/*
 * Extends a source range into a destination range in one direction, either by copying cells or by
 * stepping values as a series. FillRange splits multi-row or multi-column sources into single
 * lines and runs one filler per line. Fill turns each source cell into a NumericStepValue item,
 * picks a strategy from the item count and kinds, and writes destination cells one at a time.
 * NextCell and PreviousCell share the position cursor, so each filler fills only once.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class RangeAutoFiller
{
	/// <summary>
	/// isVertical holds when both ranges share first column and column count, so the fill runs
	/// along rows. A source lying after the destination makes the fill reverse and sets position to
	/// the destination length. Example: source A5:A6 into A1:A4 is vertical and reverse, with
	/// position 4.
	/// </summary>
	internal RangeAutoFiller(Range sourceRange, Range destRange, AutoFillType asType, bool wrap)
	{
		this.isWrapped = wrap;
		this.sourceRange = sourceRange;
		this.destRange = destRange;
		this.fillType = asType;
		this.isVertical = (sourceRange.ColumnCount == destRange.ColumnCount && sourceRange.FirstColumn == destRange.FirstColumn);
		this.position = -1;
		if (this.isVertical)
		{
			this.isReverse = (sourceRange.FirstRow > destRange.FirstRow);
			if (this.isReverse)
			{
				this.position = destRange.RowCount;
			}
		}
		else
		{
			this.isReverse = (sourceRange.FirstColumn > destRange.FirstColumn);
			if (this.isReverse)
			{
				this.position = destRange.ColumnCount;
			}
		}
		this.isWrapped = wrap;
	}

	/// <summary>
	/// A shared first row means a sideways fill, done row by row; otherwise the fill is done column
	/// by column. Example: A1:B3 into A4:B10 runs A1:A3 into A4:A10, then B1:B3 into B4:B10.
	/// Per-line fillers get wrap true, so a line holding one numeric item repeats it under Series.
	/// </summary>
	internal static void FillRange(Range source, Range dest, AutoFillType fillType)
	{
		if (source.FirstRow == dest.FirstRow)
		{
			int rowCount = source.RowCount;
			if (source.RowCount > 1)
			{
				for (int i = 0; i < rowCount; i++)
				{
					Range sourceRange = source.chaa.CreateRange(source.FirstRow + i, source.FirstColumn, 1, source.ColumnCount);
					Range destRange = dest.chaa.CreateRange(dest.FirstRow + i, dest.FirstColumn, 1, dest.ColumnCount);
					RangeAutoFiller self = new RangeAutoFiller(sourceRange, destRange, fillType, true);
					self.Fill();
				}
				return;
			}
			RangeAutoFiller filler = new RangeAutoFiller(source, dest, fillType, false);
			filler.Fill();
			return;
		}
		else
		{
			int columnCount = source.ColumnCount;
			if (columnCount > 1)
			{
				for (int j = 0; j < columnCount; j++)
				{
					Range sourceRange2 = source.chaa.CreateRange(source.FirstRow, source.FirstColumn + j, source.RowCount, 1);
					Range destRange2 = dest.chaa.CreateRange(dest.FirstRow, dest.FirstColumn + j, dest.RowCount, 1);
					RangeAutoFiller filler2 = new RangeAutoFiller(sourceRange2, destRange2, fillType, true);
					filler2.Fill();
				}
				return;
			}
			RangeAutoFiller filler3 = new RangeAutoFiller(source, dest, fillType, false);
			filler3.Fill();
			return;
		}
	}

	/// <summary>
	/// Gathers the source cells along the fill direction, leaving empty positions null. It then
	/// copies gathered cells whole into destination cells in that direction, so values repeat
	/// rather than step; a null entry leaves the destination cell untouched.
	/// </summary>
	private void CopyCyclic()
	{
		Cell[] array = new Cell[this.sourceRange.RowCount * this.sourceRange.ColumnCount];
		int num = this.isVertical ? this.sourceRange.RowCount : this.sourceRange.ColumnCount;
		for (int i = 0; i < num; i++)
		{
			array[i] = (this.isVertical ? this.sourceRange.GetCellOrNull(i, 0) : this.sourceRange.GetCellOrNull(0, i));
		}
		int num2 = this.isVertical ? this.destRange.RowCount : this.destRange.ColumnCount;
		int num3 = 0;
		for (int j = 0; j < num2; j++)
		{
			Cell cell = array[num3 % num];
			if (cell != null)
			{
				((this.isVertical ? this.destRange[j, 0] : this.destRange[0, j]) as Cell).Copy(cell);
			}
		}
	}

	/// <summary>
	/// Does nothing unless cbmq.cjbi() is true on the source's chaa; otherwise the destination's
	/// cizf copies from the source's cizf across both ranges' cgzz areas, with cdaa set.
	/// </summary>
	private void CopyAttachedSettings()
	{
		if (!this.sourceRange.chaa.cbmq.cjbi())
		{
			return;
		}
		CopyOptions options = new CopyOptions();
		options.cdaa = true;
		this.destRange.chaa.cbmq.cizf.ccxa(this.sourceRange.chaa.cbmq.cizf, this.sourceRange.cgzz, this.destRange.cgzz, options, false);
	}

	private void Fill()
	{
		if (this.fillType == AutoFillType.Copy)
		{
			this.destRange.Copy(this.sourceRange);
			return;
		}
		if (this.fillType == AutoFillType.Formats)
		{
			PasteOptions pasteOptions = new PasteOptions();
			pasteOptions.PasteType = PasteType.Formats;
			this.destRange.Copy(this.sourceRange, pasteOptions);
			return;
		}
		List<NumericStepValue> list = this.CreateItems();
		if (list.Count == 0)
		{
			this.destRange.Copy(this.sourceRange);
			return;
		}
		// One item: text and dates always step. Other kinds repeat under Default, or under Series
		// on a wrapped line, and step under Series or Values otherwise.
		if (list.Count == 1)
		{
			NumericStepValue item = list[0];
			if (item.bfer == FillItemKind.Text || item.bfer == FillItemKind.Date)
			{
				item.ComputeStep();
				this.FillSeries(item);
			}
			else if (this.fillType == AutoFillType.Default || (this.fillType == AutoFillType.Series && this.isWrapped))
			{
				this.CopyCyclic();
			}
			else if (this.fillType == AutoFillType.Series || this.fillType == AutoFillType.Values)
			{
				item.ComputeStep();
				this.FillSeries(item);
			}
		}
		else if (list.Count == 2)
		{
			NumericStepValue first = list[0];
			NumericStepValue second = list[1];
			// Two Number or Date items step by their difference, e.g. 1 and 3 give 2; a forward
			// fill continues from the second item, a reverse fill from the first.
			if (first.bfer == second.bfer)
			{
				if (first.bfer == FillItemKind.Date || first.bfer == FillItemKind.Number)
				{
					if (!this.isReverse)
					{
						second.bfet = second.Value - first.Value;
						this.FillSeries(second);
					}
					else
					{
						first.bfet = second.Value - first.Value;
						this.FillSeries(first);
					}
				}
				else if (first.bfer == FillItemKind.Text)
				{
					// Two texts step like numbers only when their Prefix strings are equal;
					// otherwise each steps alone and the two alternate.
					if (string.Equals(first.Prefix, second.Prefix))
					{
						if (!this.isReverse)
						{
							second.bfet = second.Value - first.Value;
							this.FillSeries(second);
						}
						else
						{
							first.bfet = second.Value - first.Value;
							this.FillSeries(first);
						}
					}
					else
					{
						first.ComputeStep();
						second.ComputeStep();
						this.FillCyclic(list);
					}
				}
				else
				{
					// Two items both of kind Other are copied as a range and return early,
					// skipping CopyAttachedSettings.
					this.destRange.Copy(this.sourceRange);
					return;
				}
			}
			else
			{
				first.ComputeStep();
				second.ComputeStep();
				this.FillCyclic(list);
			}
		}
		else
		{
			this.ComputeSeriesSteps(list);
			this.FillCyclic(list);
		}
		this.CopyAttachedSettings();
	}

	/// <summary>
	/// Gives each ungrouped, non-Other item and its later matches of the same kind (and, for text,
	/// the same Prefix) one shared Accumulator, so the group continues one series. Members already
	/// holding bfes are skipped.
	/// </summary>
	private void ComputeSeriesSteps(List<NumericStepValue> destList)
	{
		for (int i = 0; i < destList.Count; i++)
		{
			NumericStepValue item = destList[i];
			if (item.bfes == null && item.bfer != FillItemKind.Other)
			{
				List<NumericStepValue> list = new List<NumericStepValue>();
				int num = 0;
				int j = i + 1;
				while (j < destList.Count)
				{
					NumericStepValue next = destList[j];
					if (next.bfes == null && item.bfer == next.bfer)
					{
						bool flag = true;
						if (next.bfer == FillItemKind.Text)
						{
							flag = string.Equals(item.Prefix, next.Prefix);
						}
						if (!flag)
						{
							break;
						}
						// num becomes 1 at the first mismatch and 2 at a match after it, so num >
						// 1 means the group is interleaved with other items; a text with a
						// different Prefix ends the scan.
						if (num == 1)
						{
							num++;
						}
						list.Add(next);
					}
					else if (num == 0)
					{
						num++;
					}
					j++;
				}
				if (list.Count == 0)
				{
					item.ComputeStep();
					// An item with no later match steps on its own; grouping goes on with the
					// items after it.
					continue;
				}
				// A text pair with a gap is demoted to Other and copied verbatim; otherwise
				// Increment = second - first, e.g. 2 and 5 give 3, starting from 5.
				if (list.Count == 1)
				{
					NumericStepValue single = list[0];
					if (item.bfer == FillItemKind.Text && num > 1)
					{
						single.bfer = FillItemKind.Other;
						item.bfer = FillItemKind.Other;
					}
					else
					{
						Accumulator accumulator = new Accumulator();
						accumulator.CurrentValue = single.Value;
						accumulator.Increment = single.Value - item.Value;
						item.bfes = accumulator;
						single.bfes = accumulator;
					}
				}
				else if (item.bfer == FillItemKind.Text)
				{
					// Longer text groups share a series only with no gap and a constant
					// difference, e.g. 1, 3, 5 gives Increment 2 from 5; otherwise all become
					// Other.
					double num2 = 0.0;
					NumericStepValue previous = list[0];
					bool flag2 = true;
					if (num > 1)
					{
						flag2 = false;
					}
					else
					{
						num2 = previous.Value - item.Value;
						for (int k = 1; k < list.Count; k++)
						{
							NumericStepValue current = list[k];
							if (current.Value - previous.Value != num2)
							{
								flag2 = false;
							}
							previous = current;
						}
					}
					if (flag2)
					{
						Accumulator accumulator2 = new Accumulator();
						accumulator2.CurrentValue = previous.Value;
						accumulator2.Increment = num2;
						item.bfes = accumulator2;
						for (int l = 0; l < list.Count; l++)
						{
							list[l].bfes = accumulator2;
						}
					}
					else
					{
						item.bfer = FillItemKind.Other;
						for (int m = 0; m < list.Count; m++)
						{
							list[m].bfer = FillItemKind.Other;
						}
					}
				}
				else
				{
					// Numbers and dates ignore gaps: Increment is first-to-last spread divided by
					// the number of later matches, and the start comes from the mean of all
					// members.
					double num3 = item.Value;
					for (int n = 0; n < list.Count; n++)
					{
						NumericStepValue value = list[n];
						num3 += value.Value;
					}
					double num4 = num3 / (double)(list.Count + 1);
					NumericStepValue last = list[list.Count - 1];
					Accumulator accumulator3 = new Accumulator();
					accumulator3.Increment = (last.Value - item.Value) / (double)list.Count;
					// Evenly spaced input starts at its last value: 1, 2, 3 gives 3 + 2 - 1 - 1 =
					// 3; 1 to 4 gives 4 + 2/2 - 1 = 4; 1 to 5 gives 1 * 4 / 2 + 3 = 5.
					if (list.Count == 2)
					{
						accumulator3.CurrentValue = last.Value + num4 - item.Value - accumulator3.Increment;
					}
					else if (list.Count == 3)
					{
						double num5 = list[1].Value - item.Value;
						accumulator3.CurrentValue = last.Value + num5 / 2.0 - accumulator3.Increment;
					}
					else
					{
						accumulator3.CurrentValue = accumulator3.Increment * (double)list.Count / 2.0 + num4;
					}
					item.bfes = accumulator3;
					for (int num6 = 0; num6 < list.Count; num6++)
					{
						list[num6].bfes = accumulator3;
					}
				}
			}
		}
		// Pulls back only the last item's accumulator by (Count - 1) steps, e.g. 3 items with
		// Increment 1 and start 3 go to 1.
		if (this.isReverse)
		{
			Accumulator accumulator4 = destList[destList.Count - 1].bfes;
			if (accumulator4 != null)
			{
				accumulator4.CurrentValue -= (double)(destList.Count - 1) * accumulator4.Increment;
			}
		}
	}

	/// <summary>
	/// Walks destination cells in the fill direction until they run out, writing step.NextValue()
	/// into each; fill types other than Values also apply cbkp from the item's source cell.
	/// </summary>
	private void FillSeries(NumericStepValue step)
	{
		Cell cell;
		while (true)
		{
			cell = (this.isReverse ? this.PreviousCell() : this.NextCell());
			if (cell == null)
			{
				break;
			}
			if (this.fillType != AutoFillType.Values)
			{
				cell.cbjx(step.Cell.cbkp());
			}
			cell.Value = step.NextValue();
		}
	}

	/// <summary>
	/// A forward fill repeats the items until the destination is full; a reverse fill repeats the
	/// items backwards until the destination is full.
	/// </summary>
	private void FillCyclic(List<NumericStepValue> src)
	{
		if (!this.isReverse)
		{
			// E.g. with 3 items and 7 destination cells, a forward fill uses items 0, 1, 2, 0, 1,
			// 2, 0; a reverse fill starts at the last cell with items 2, 1, 0, 2, 1, 0, 2.
			int num = 0;
			while (true)
			{
				num %= src.Count;
				NumericStepValue item = src[num];
				Cell cell = this.NextCell();
				if (cell == null)
				{
					break;
				}
				RangeAutoFiller.ApplyItem(item, cell);
				num++;
			}
			return;
		}
		for (int i = src.Count - 1; ; i--)
		{
			if (i < 0)
			{
				i = src.Count - 1;
			}
			NumericStepValue item2 = src[i];
			Cell cell2 = this.PreviousCell();
			if (cell2 == null)
			{
				break;
			}
			RangeAutoFiller.ApplyItem(item2, cell2);
		}
	}

	/// <summary>
	/// Other items are copied whole; the rest get cbkp from their source cell and the item's next
	/// value. When bfex.cblp() is false a same-sized merge starts at the destination, e.g. rows 2
	/// to 3 and columns 1 to 4 merge 2 by 4.
	/// </summary>
	private static void ApplyItem(NumericStepValue item, Cell dest)
	{
		if (item.bfer == FillItemKind.Other)
		{
			dest.Copy(item.Cell);
		}
		else
		{
			dest.cbjx(item.Cell.cbkp());
			dest.Value = item.NextValue();
		}
		if (!item.bfex.cblp())
		{
			dest.cbjv.Merge(dest.Row, dest.Column, item.bfex.EndRow - item.bfex.StartRow + 1, item.bfex.EndColumn - item.bfex.StartColumn + 1);
		}
	}

	/// <summary>
	/// One item per enumerated source cell, in order, each told whether the fill is reversed.
	/// Formulas become Other whatever their result; dates and numbers take DoubleValue; strings go
	/// to ParseInto; any other type becomes Other. Only a merge's top-left cell records its area.
	/// </summary>
	private List<NumericStepValue> CreateItems()
	{
		List<NumericStepValue> list = new List<NumericStepValue>();
		foreach (object obj in this.sourceRange)
		{
			Cell cell = (Cell)obj;
			NumericStepValue item = new NumericStepValue(this.isReverse);
			list.Add(item);
			item.Cell = cell;
			Range mergedRange = cell.GetMergedRange();
			if (mergedRange != null && cell.Row == mergedRange.FirstRow && cell.Column == mergedRange.FirstColumn)
			{
				item.bfex = mergedRange.cgzz;
			}
			if (cell.IsFormula)
			{
				item.bfer = FillItemKind.Other;
			}
			else
			{
				CellValueType type = cell.Type;
				if (type != CellValueType.IsDateTime)
				{
					if (type != CellValueType.IsNumeric)
					{
						if (type != CellValueType.IsString)
						{
							item.bfer = FillItemKind.Other;
						}
						else
						{
							NumericStepValue.ParseInto(item, cell.StringValue);
						}
					}
					else
					{
						item.Value = cell.DoubleValue;
						item.bfer = FillItemKind.Number;
					}
				}
				else
				{
					item.Value = cell.DoubleValue;
					item.bfer = FillItemKind.Date;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// position starts at -1, so the first forward call returns index 0; past the end both cursor
	/// methods return null.
	/// </summary>
	private Cell NextCell()
	{
		this.position++;
		if (this.isVertical)
		{
			if (this.position >= this.destRange.RowCount)
			{
				return null;
			}
			return this.destRange[this.position, 0] as Cell;
		}
		else
		{
			if (this.position >= this.destRange.ColumnCount)
			{
				return null;
			}
			return this.destRange[0, this.position] as Cell;
		}
	}

	private Cell PreviousCell()
	{
		this.position--;
		if (this.isVertical)
		{
			if (this.position < 0)
			{
				return null;
			}
			return this.destRange[this.position, 0] as Cell;
		}
		else
		{
			if (this.position < 0)
			{
				return null;
			}
			return this.destRange[0, this.position] as Cell;
		}
	}

	private Range sourceRange;

	private Range destRange;

	private AutoFillType fillType;

	private bool isVertical;

	private int position;

	private bool isReverse;

	private bool isWrapped;
}
