/*
 * Builds a formula token tree from a record reader and then uses the root node's arguments in
 * three ways: ResolveRanges turns each resolvable reference into a Range, ApplyRangeShift passes
 * each reference's cell area to the worksheet's cells, and ResolveFormula rewrites area offsets
 * from matching serial records before encoding the tree to bytes. ParseSource has to run first,
 * because every other method returns early or null when Source is unset or is not a FormulaNode
 * with arguments. ResolveRanges stores the parser in FormulaContext, and ApplyRangeShift then
 * reuses it. When ReadOptions.aisf and PreserveTableName are both set, a one-row offset applies:
 * ApplyRangeShift moves areas down a row, and ResolveFormula compares against the parser row minus
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed  class FormulaRangeResolver
{
	internal Token2 Source;
	internal ParseContext ImportContext;
	internal FormulaParser3 FormulaContext;
	internal SheetTableBuilder ReadOptions;
	internal Cell AnchorCell;
	internal int ItemIndex;
	internal  FormulaRangeResolver(SheetTableBuilder c, ParseContext e)
	{
		this.ReadOptions = c;
		this.ImportContext = e;
	}
	/// <summary>
	/// Arguments whose reference cannot be resolved are skipped. A reference with no sheet ref is
	/// converted with wsw directly, while one with a sheet ref is first shifted by the cell info
	/// that the sheet ref yields, and is dropped if that chain returns null. Results are appended
	/// to e in argument order.
	/// </summary>
	internal  void ResolveRanges(FormulaParser3 c, ArrayList e)
	{
		FormulaNode node = this.Source as FormulaNode;
		if (node == null || node.Arguments == null || node.Arguments.Length == 0)
		{
			return;
		}
		this.FormulaContext = c;
		foreach (Token2 argument in node.Arguments)
		{
			Token2 objectFormulaInfo = argument.ResolveSelf(null, this.FormulaContext);
			RefFactory sheetRef = CellRefFactory.GetSheetRefOf(objectFormulaInfo);
			this.FormulaContext.GetCurrentCellValue();
			CellRange reference = CellRefFactory.GetReferenceOf(objectFormulaInfo, this.FormulaContext);
			if (reference == null)
			{
				continue;
			}
			if (sheetRef == null)
			{
				Range range = reference.wsw(c);
				e.Add(range);
			}
			else
			{
				sheetRef = CellRefFactory.GetSheetRefOf(objectFormulaInfo);
				ArrayCellInfo cellInfo = null;
				CellRange shifted = null;
				if (sheetRef != null)
				{
					sheetRef = sheetRef.bqft(c);
					cellInfo = sheetRef.bqfs(c);
				}
				if (cellInfo != null)
				{
					shifted = reference.wsv(cellInfo);
				}
				if (shifted != null)
				{
					Range range2 = shifted.wsw(c);
					e.Add(range2);
				}
			}
		}
	}
	internal  void ApplyRangeShift(Worksheet c)
	{
		FormulaNode node = this.Source as FormulaNode;
		if (node == null || node.Arguments == null || node.Arguments.Length == 0)
		{
			return;
		}
		foreach (Token2 argument in node.Arguments)
		{
			Token2 objectFormulaInfo = argument.ResolveSelf(null, this.FormulaContext);
			CellRange reference = CellRefFactory.GetReferenceOf(objectFormulaInfo, this.FormulaContext);
			if (reference != null)
			{
				CellArea cellArea = reference.wtu();
				// With both flags set, an area spanning rows 4 to 6 is passed on as rows 5 to 7.
				if (this.ReadOptions.aisf && this.ImportContext.asof.PreserveTableName)
				{
					cellArea.StartRow++;
					cellArea.EndRow++;
				}
				c.Cells.cbmu.auec(cellArea);
			}
		}
	}
	internal  byte[] ResolveFormula(FormulaParser3 c, string e)
	{
		if (this.Source == null)
		{
			return null;
		}
		foreach (SerialRecord current in this.ImportContext.asod.buld)
		{
			CellRef cellRef = new CellRef(current.Header.awwn, current.Header.awwo);
			if (e == CellRef.awwp(cellRef))
			{
				// num counts matched messages and picks which argument the next match updates: the
				// first match patches argument 0, the second argument 1, and so on.
				int num = 0;
				foreach (RecordMessage2 message in current.bzan.bvsg)
				{
					int num2 = c.adrq;
					if (this.ReadOptions.aisf && this.ImportContext.asof.PreserveTableName)
					{
						num2 = c.adrq - 1;
					}
					if ((long)num2 == message.ablk && (long)c.adrr == message.abll && this.Source is FormulaNode)
					{
						FormulaNode node = (FormulaNode)this.Source;
						if (node.Arguments != null && num < node.Arguments.Length)
						{
							AreaReference area = node.Arguments[num] as AreaReference;
							if (area != null && area.bmem != null)
							{
								if (area.bmej)
								{
									// Each flagged field becomes an offset from the current cell;
									// for example, a message row of 10 with num2 of 7 stores 3.
									area.bmei = (int)((long)message.ablm.beaw.bmrc - (long)num2);
								}
								if (area.bmek)
								{
									area.bmel = (int)((long)message.ablm.beaw.bmrb - (long)c.adrr);
								}
								if (area.bmem != null && area.bmem.bmej)
								{
									area.bmem.bmei = (int)((long)message.ablm.beaw.bmre - (long)num2);
								}
								if (area.bmem != null && area.bmem.bmek)
								{
									area.bmem.bmel = (int)((long)message.ablm.beaw.bmrd - (long)c.adrr);
								}
							}
							num++;
						}
					}
				}
			}
		}
		// Encoding happens whether or not any record matched e.
		return c.ParseTokensToBytes(this.Source, null, false);
	}
	internal  void ParseSource(RecordReader4 c, FormulaParser3 e)
	{
		Stack<Token2> stack = new Stack<Token2>();
		this.ReadRecords(c, stack, e);
		// An empty stack leaves Source unchanged.
		if (stack.Count > 0)
		{
			this.Source = stack.Pop();
		}
	}
	private  void ReadRecords(RecordReader4 c, Stack<Token2> e, FormulaParser3 g)
	{
		c.bqzm();
		while (true)
		{
			ParseToken token = c.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				this.ParseRecord(c, e, g);
				continue;
			}
			c.bqyq(token.Payload);
		}
	}
	internal  void ParseRecord(RecordReader4 c, Stack<Token2> e, FormulaParser3 g)
	{
		c.bqzm();
		while (true)
		{
			ParseToken token = c.bqyr();
			int num = token.Kind;
			if (num == 0)
			{
				return;
			}
			if (num != 1)
			{
				c.bqyq(token.Payload);
			}
			else
			{
				FormulaTokenReader2 reader = new FormulaTokenReader2(this);
				reader.Emit(c, e, g, this.ReadOptions);
			}
		}
	}
}
