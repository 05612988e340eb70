/*
 * Walks a token stream from RecordReader4, reading a name and, inside nested range blocks, parsing
 * formula sources into three range lists. Unhandled tokens are skipped by passing their Payload to
 * bqyq, and a kind 0 token ends each loop.
 */
using System;
using System.Collections;
using Aspose.Cells.Pivot;

internal sealed class PivotRecordReader
{
	private SheetTableBuilder tableBuilder;

	internal ParseContext context;
	internal FormulaParser3 sourceRange;
	internal int rangeMode;

	internal ArrayList primaryRanges;
	internal ArrayList secondaryRanges;
	internal ArrayList tertiaryRanges;

	internal String name;
	internal int settingValue;


	internal PivotRecordReader(ParseContext CurRecord, SheetTableBuilder builder, Aspose.Cells.Worksheet sheet)
	{
		// rangeMode stays 2 unless a kind 5 token in a range block replaces it.
		this.rangeMode = 2;
		this.sourceRange = new FormulaParser3(sheet, (CellFlags2)1, true);
		this.context = CurRecord;
		this.primaryRanges = new ArrayList();
		this.secondaryRanges = new ArrayList();
		this.tertiaryRanges = new ArrayList();
		this.name = null;
		this.tableBuilder = builder;
	}

	internal void ParseRecords(RecordReader4 page)
	{
		while (true)
		{
			ParseToken rec = page.bqyr();
			switch (rec.Kind)
			{
				case 0:
					//End
					return;

				case 1:
					this.ParseLergeArea(page);
					continue;

				case 2:
					this.name = page.bqzb();
					continue;

				case 3:
					this.ParseRanges(page);
					continue;

				case 4:
					break;

				case 5:
					break;
			}
			// Kinds 4 and 5, and any unlisted kind, reach here and have their payload skipped;
			// handled kinds continue past it.
			page.bqyq(rec.Payload);
		}
	}

	void ParseLergeArea(RecordReader4 page)
	{
		page.bqzm();
		while (true)
		{
			ParseToken rec = page.bqyr();
			switch (rec.Kind)
			{
				case 0: // end
					return;
				default:
					page.bqyq(rec.Payload);
					break;
			}
		}
	}

	void ParseRanges(RecordReader4 page)
	{
		page.bqzm();
		while (true)
		{
			ParseToken rec = page.bqyr();
			switch (rec.Kind)
			{
				case 0:
					this.tableBuilder.aita = false;
					return;

				case 1:
					FormulaRangeResolver resolver = new FormulaRangeResolver(this.tableBuilder, this.context);
					// aita is set before each parse and cleared only when the kind 0 token closes
					// the range block.
					this.tableBuilder.aita = true;
					resolver.ParseSource(page, this.sourceRange);
					// Kinds 1, 3 and 4 reuse the same sourceRange and differ only in the list the
					// resolved ranges are added to.
					resolver.ResolveRanges(this.sourceRange, this.primaryRanges);
					continue;

				case 3:
					FormulaRangeResolver tempList = new FormulaRangeResolver(this.tableBuilder, this.context);
					this.tableBuilder.aita = true;
					tempList.ParseSource(page, this.sourceRange);
					tempList.ResolveRanges(this.sourceRange, this.secondaryRanges);
					continue;

				case 4:
					FormulaRangeResolver tempList1 = new FormulaRangeResolver(this.tableBuilder, this.context);
					this.tableBuilder.aita = true;
					tempList1.ParseSource(page, this.sourceRange);
					tempList1.ResolveRanges(this.sourceRange, this.tertiaryRanges);
					continue;

				case 5:
					this.rangeMode = page.bqyx();
					continue;

				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
					// Kinds 6 to 10 all write settingValue, so the last one read wins.
					this.settingValue = page.bqyx();
					continue;

				default:
					page.bqyq(rec.Payload);
					continue;
			}
		}
	}
}
