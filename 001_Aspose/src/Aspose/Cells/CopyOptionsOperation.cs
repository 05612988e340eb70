/*
 * Rewrites a formula's token bytes while cells are copied under CopyOptions. CopyBytesWithOptions
 * works on a fresh copy of the bytes or on a pre-pass result, and unless cdai() holds it then runs
 * this handler over them. The handler first pre-scans the tokens with SkippingTokens set; many
 * handlers set IsTracking, and when the scan ends with it set, the main pass pushes operands for a
 * rebuilt formula, otherwise RestoreRange is called and in-place edits to the buffer stand.
 * Reference handlers also narrow or widen coordinates between the 65535/255 and 1048575/16383
 * limits.
 */
using System;
using System.Text;


namespace Aspose.Cells
{
	internal sealed class CopyOptionsOperation : FormulaTokenHandler
	{
		private readonly Aspose.Cells.CopyOptions options;

		internal CopyOptionsOperation(FormulaTokenReader reader, FormulaParser3 parser, Aspose.Cells.CopyOptions options) : base(reader, parser)
		{
			this.options = options;
		}

		/// <summary>
		/// Returns null only when the pre-pass parses and yields a null result. Paths that do not
		/// use a pre-pass result copy the whole array, ignoring offset and length.
		/// </summary>
		internal static byte[] CopyBytesWithOptions(FormulaTokenReader reader, FormulaParser3 parser, Aspose.Cells.CopyOptions options, byte[] data, int offset, int length)
		{
			byte[] result = data;
			// && binds tighter than ||, so this is options null, or cdai() with no cczl; either
			// way the result is a full copy with no parsing.
			if (options == null || options.cdai() && options.cczl == null)
			{
				byte[] copy = new byte[result.Length];
				System.Buffer.BlockCopy(result, 0, copy, 0, result.Length);
				return copy;
			}
			// cdae() may supply a parser run before this one; if it is null, or its Parse reports
			// false, work continues on a plain copy.
			StackFormulaParser preParser = options.cdae();
			if (preParser == null)
			{
				byte[] copy = new byte[result.Length];
				System.Buffer.BlockCopy(result, 0, copy, 0, result.Length);
				result = copy;
			}
			else if (preParser.Parse(result, offset, length))
			{
				result = preParser.GetResult();
				if (result == null)
				{
					return null;
				}
			}
			else
			{
				byte[] copy = new byte[result.Length];
				System.Buffer.BlockCopy(result, 0, copy, 0, result.Length);
				result = copy;
			}
			// With cdai() set, the pre-pass result is final and this handler does not run.
			if (options.cdai())
			{
				return result;
			}
			// The flag is set on the caller's options object, so it stays set after this call
			// returns.
			options.ccyq = true;
			Aspose.Cells.CopyOptionsOperation operation = new Aspose.Cells.CopyOptionsOperation(reader, parser, options);
			// If Parse reports false, the bytes from the earlier steps are returned as they are.
			if (operation.Parse(result, offset, length))
			{
				result = operation.GetResult();
			}
			return result;
		}

		/// <summary>
		/// This label is written in brackets at the start of the argument-count log message in
		/// PopFunctionArguments.
		/// </summary>
		internal override string DescribeParser()
		{
			return "Formulas";
		}

		/// <summary>
		/// With cdah() or cdai() no pre-scan runs and both flags stay false. Otherwise the tokens
		/// are visited with SkippingTokens set; if VisitTokens reports false and no handler set
		/// IsTracking, an error result is built and false returned. If IsTracking was set, tracking
		/// stays on for the main pass; if not, RestoreRange is called.
		/// </summary>
		protected override bool EnableTracking(int offset, int length)
		{
			FormulaTokenReader reader = this.Reader;
			if (this.options.cdah() || this.options.cdai())
			{
				this.SkippingTokens = false;
				this.IsTracking = false;
				return true;
			}
			this.SkippingTokens = true;
			this.IsTracking = false;
			if (!reader.VisitTokens(this) && !this.IsTracking)
			{
				this.BuildErrorResult();
				return false;
			}
			this.SkippingTokens = false;
			if (this.IsTracking)
			{
				return true;
			}
			this.RestoreRange();
			return true;
		}

		/// <summary>
		/// When the byte after the token code is 25, a sheet index and a table index are read from
		/// the token and remapped for the target workbook; any other extended token is skipped as
		/// six bytes and, in tracking mode, pushed back as raw bytes. Returns true only in the
		/// pre-scan, when a table reference must be rebuilt as a structured reference.
		/// </summary>
		public override bool OnExtended()
		{
			int tokenPos;
			byte[] buffer;
			Aspose.Cells.CopyOptions copyOptions;
			int targetSheetIndex;
			WorksheetCollection sourceSheets;
			int sheetIndex;
			FormulaTokenReader reader = this.Reader;
			tokenPos = reader.GetTokenPos();
			if (reader.GetBuffer()[tokenPos + 1] == 25)
			{
				this.Reader.SkipExtendedAttr();
				buffer = reader.GetBuffer();
				copyOptions = this.options;
				sourceSheets = copyOptions.cczl.Worksheets;
				int tableIndex;
				Aspose.Cells.ArrayCellInfo sourceInfo;
				Aspose.Cells.Worksheet sheet;
				Aspose.Cells.WorksheetCollection targetSheets = copyOptions.cczm.Worksheets;
				sheetIndex = BitFieldHelper.bejy(buffer, tokenPos);
				tableIndex = BitFieldHelper.bejz(buffer, tokenPos);
				targetSheetIndex = -1;
				Aspose.Cells.Tables.ListObject table;
				Aspose.Cells.ArrayCellInfo targetInfo;
				Aspose.Cells.Tables.ListObject sourceTable;
				int mappedTableIndex;
				Aspose.Cells.StructuredReference2 structuredRef;
				int columnIndex;
				Aspose.Cells.Worksheet sourceSheet;
				int columnCount;
				Aspose.Cells.Tables.ListObject matchedTable, targetTable;
				// In TableArea mode, for a sheet index that cdam accepts and that is not 65535,
				// cdac chooses the target sheet from the source table's bounds; otherwise cdaq
				// maps the index directly.
				if (copyOptions.ccyy == Aspose.Cells.CopyMode.TableArea && copyOptions.cdam(sheetIndex) && sheetIndex != 65535)
				{
					ArrayCellInfo info = sourceSheets.cjev()[sheetIndex];
					table = sourceSheets[info.bfti].ciya.ciga(tableIndex);
					targetSheetIndex = copyOptions.cdac(sheetIndex, table.StartRow, table.StartColumn, table.EndRow, table.EndColumn);
				}
				else
				{
					targetSheetIndex = copyOptions.cdaq(sheetIndex);
				}
				// A negative mapping falls back to cdak().
				if (targetSheetIndex < 0)
				{
					targetSheetIndex = copyOptions.cdak();
				}
				// The new sheet index is written into the buffer only in the main pass without
				// tracking; in the pre-scan or in tracking mode the buffer keeps the old index.
				if (targetSheetIndex != sheetIndex && !this.SkippingTokens && !this.IsTracking)
				{
					BitFieldHelper.bejy(buffer, tokenPos, targetSheetIndex);
				}
				// A table index that cdaj maps (any result but -1) is settled here: ignored in the
				// pre-scan, written into the buffer if it changed, and in tracking mode the whole
				// token, from tokenPos to the reader's new position, is pushed as raw bytes.
				mappedTableIndex = copyOptions.cdaj(tableIndex);
				if (mappedTableIndex != -1)
				{
					if (this.SkippingTokens)
					{
						return false;
					}
					if (mappedTableIndex != tableIndex)
					{
						BitFieldHelper.bejz(buffer, tokenPos, mappedTableIndex);
					}
					if (this.IsTracking)
					{
						this.Operands.Push(TokenFactory.bykv(buffer, tokenPos, reader.GetTokenPos() - tokenPos));
					}
					return false;
				}
				sourceInfo = sourceSheets.cjev()[sheetIndex];
				targetInfo = targetSheets.cjev()[targetSheetIndex];
				// If the source entry's bfth differs from the source sheets' cjey(), or its bfti
				// is outside the source worksheets, the token is left as it is.
				if (sourceInfo.bfth != sourceSheets.cjey() || sourceInfo.bfti < 0 || sourceInfo.bfti >= sourceSheets.Count)
				{
					return false;
				}
				// When the target entry's bfth differs from the target sheets' cjey(), the token
				// is replaced by a structured reference built from the source table's DisplayName
				// and column names.
				if (targetInfo.bfth != targetSheets.cjey())
				{
					sourceSheet = sourceSheets[sourceInfo.bfti];
					// If cjaa() fails on the source sheet or tableIndex finds no table, bekb is
					// applied to the token bytes, except in the pre-scan, and no operand is
					// pushed.
					if (!sourceSheet.cjaa())
					{
						if (!this.SkippingTokens)
						{
							BitFieldHelper.bekb(buffer, tokenPos);
						}
						return false;
					}
					sourceTable = sourceSheet.ciya.ciga(tableIndex);
					if (sourceTable == null)
					{
						if (!this.SkippingTokens)
						{
							BitFieldHelper.bekb(buffer, tokenPos);
						}
						return false;
					}
					// In the pre-scan this case only flags that the formula must be rebuilt.
					if (this.SkippingTokens)
					{
						this.IsTracking = true;
						return true;
					}
					structuredRef = Aspose.Cells.StructuredReference2.ForColumn(RefFactory.bqfq((short)targetSheetIndex), CellRefToken.bukm(0, sourceTable.DisplayName));
					// The low two bits of the byte at tokenPos + 4 give the column count; the
					// first column index is a UInt16 at tokenPos + 10, the second at tokenPos +
					// 12. A count of 1 reads only the first; 2 or more read both.
					columnCount = buffer[tokenPos + 4] & 3;
					if (columnCount > 0)
					{
						columnIndex = System.BitConverter.ToUInt16(buffer, tokenPos + 10);
						structuredRef.Parse(null, CellRefToken.bukm(0, sourceTable.ListColumns[columnIndex].Name));
						if (columnCount > 1)
						{
							columnIndex = System.BitConverter.ToUInt16(buffer, tokenPos + 12);
							structuredRef.Parse(null, CellRefToken.bukm(0, sourceTable.ListColumns[columnIndex].Name));
						}
					}
					this.Operands.Push(structuredRef);
					return false;
				}
				// Remaining case: the table index is remapped in place, so the pre-scan has
				// nothing to do.
				if (this.SkippingTokens)
				{
					return false;
				}
				// If targetInfo.bfti is outside the target worksheets, the token is left
				// unchanged.
				if (targetInfo.bfti >= 0 && targetInfo.bfti < targetSheets.Count)
				{
					sheet = sourceSheets[sourceInfo.bfti];
					if (!sheet.cjaa())
					{
						BitFieldHelper.bekb(buffer, tokenPos);
						return false;
					}
					matchedTable = sheet.ciya.ciga(tableIndex);
					if (matchedTable == null)
					{
						BitFieldHelper.bekb(buffer, tokenPos);
						return false;
					}
					sheet = targetSheets[targetInfo.bfti];
					if (!sheet.cjaa())
					{
						BitFieldHelper.bekb(buffer, tokenPos);
						return false;
					}
					// The target table is looked up on the target sheet by the source table's
					// cidy(), and its cidk() replaces the table index in the buffer; each failed
					// lookup before this applies bekb instead.
					targetTable = sheet.ciya[matchedTable.cidy()];
					if (targetTable == null)
					{
						BitFieldHelper.bekb(buffer, tokenPos);
						return false;
					}
					BitFieldHelper.bejz(buffer, tokenPos, targetTable.cidk());
				}
			}
			else
			{
				this.Reader.SkipSixBytes();
				if (this.IsTracking)
				{
					this.Operands.Push(TokenFactory.bykv(this.Reader.GetBuffer(), tokenPos, reader.GetTokenPos() - tokenPos));
				}
			}
			return false;
		}

		/// <summary>
		/// Converts an inline array token into a jagged array of value tokens. In the pre-scan it
		/// only flags that the formula must be rebuilt.
		/// </summary>
		public override bool OnArray()
		{
			if (this.SkippingTokens)
			{
				this.IsTracking = true;
				return true;
			}
			int column;
			Token2[] rowValues;
			FormulaValue2 value;
			int row;
			System.Text.StringBuilder message;
			int rowCount, columnCount;
			Token2[][] rows;
			byte token = this.Reader.PeekToken();
			// After Rewind a 64-bit size is read: the high 32 bits give the row count and the low
			// 32 bits the column count, so 0x0000000200000003 gives 2 rows of 3 values.
			this.Reader.Rewind();
			long size = this.Reader.ReadInt64();
			rowCount = (int)(size >> 32 & 0xFFFFFFFF);
			columnCount = (int)(size & 0xFFFFFFFF);
			rows = new Token2[rowCount][];
			// The JaggedExpression is pushed before its rows are filled; rows are stored into that
			// same array afterward, so the pushed operand sees them.
			this.PushWrapped(token, new JaggedExpression(rows));
			for (row = 0; row < rowCount; row++)
			{
				rowValues = new Token2[columnCount];
				rows[row] = rowValues;
				for (column = 0; column < columnCount; column++)
				{
					value = this.Reader.ReadValue();
					// Booleans reuse the shared TrueInstance or FalseInstance, and nulls the
					// shared EmptyVariant.ngn.
					switch (value.GetValueKind())
					{
					case Aspose.Cells.ValueKind4.Double:
						rowValues[column] = NumericExpression.CreateDouble(((NumberValue) value).aiuj());
						break;
					case Aspose.Cells.ValueKind4.Error:
						rowValues[column] = (ErrorValue)value;
						break;
					case Aspose.Cells.ValueKind4.Boolean:
						rowValues[column] = ((BoolValue) value).IsTrue() ? BoolValue.TrueInstance : BoolValue.FalseInstance;
						break;
					case Aspose.Cells.ValueKind4.String:
						rowValues[column] = PackedString.Create(((StringValue2) value).bzic());
						break;
					case Aspose.Cells.ValueKind4.Null:
						rowValues[column] = EmptyVariant.ngn;
						break;
					// Any other kind writes a message through avts.adsp, sets IsTracking and
					// returns true, leaving the already pushed array partly filled.
					default:
						message = new System.Text.StringBuilder("Unexpected array element type[");
						message.Append(value.GetValueKind());
						message.Append(']');
						this.avts.adsp(message);
						this.IsTracking = true;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// In legacy format all argCount operands are popped as arguments. Otherwise argCount also
		/// counts a name token pushed before the arguments: argCount - 1 arguments are popped, then
		/// the name. Filling from the last index down keeps push order; for argCount 3, two
		/// arguments go to args[1] then args[0].
		/// </summary>
		protected override void PushExternalFunction(int argCount, int offset)
		{
			Token2[] args;
			if (this.avts.IsLegacyFormat)
			{
				args = new Token2[argCount];
				argCount--;
				for (; argCount > -1; argCount--)
				{
					args[argCount] = (Token2)Operands.Pop();
				}
			}
			else
			{
				args = new Token2[argCount - 1];
				if (argCount > 1)
				{
					argCount -= 2;
					for (; argCount > -1; argCount--)
					{
						args[argCount] = (Token2)this.Operands.Pop();
					}
				}
				byte tokenCode;
				Token2 nameToken = (Token2)this.Operands.Pop();
				tokenCode = nameToken.PeekByte();
				// For a name token whose first byte is one of these codes, the kind is Internal
				// when it has no sheet reference, otherwise whatever bqfs returns.
				switch (tokenCode)
				{
				case 35:
				case 57:
				case 67:
				case 89:
				case 99:
				case 121:
				case 248:
					AddInKind kind;
					RefFactory sheetRef = CellRefFactory.GetSheetRefOf(nameToken);
					if (sheetRef == null)
					{
						kind = Aspose.Cells.AddInKind.Internal;
					}
					else
					{
						kind = sheetRef.bqfs(this.avts);
					}
					// For Internal or AddIn names whose text FormulaValue.uvs resolves to a
					// non-null function, tracking turns on and the call is pushed as a regular
					// function result instead of the array node below.
					if (kind == Aspose.Cells.AddInKind.Internal || kind == Aspose.Cells.AddInKind.AddIn)
					{
						System.Text.StringBuilder text = new System.Text.StringBuilder();
						nameToken.AppendTo(null, this.avts, text);
						FormulaValue function = FormulaValue.uvs(text.ToString());
						if (function != null)
						{
							this.IsTracking = true;
							base.PushFunctionResultWide(function, args);
							return;
						}
					}
					break;
				}
				// Otherwise the name token is put back in front of the arguments, so it becomes
				// the node's first child.
				if (args.Length != 0)
				{
					Token2[] allArgs = new Token2[args.Length + 1];
					System.Array.Copy(args, 0, allArgs, 1, args.Length);
					allArgs[0] = nameToken;
					args = allArgs;
				}
				else
				{
					args = new Token2[]{nameToken};
				}
			}
			// The node takes 4 bytes at offset from the reader's buffer, and ApplyPendingFlags is
			// applied before pushing.
			this.Operands.Push(this.ApplyPendingFlags(FormulaNode.CreateArray(this.Reader.GetBuffer(), offset, 4, args)));
		}

		/// <summary>
		/// Acts only for legacy format when cdat() is XLSX. The limit is the smaller of 30 and the
		/// function's qqi(); extra operands are popped, which drops the last arguments pushed, so
		/// 35 arguments against a limit of 30 lose the final 5, set IsTracking and, when logging is
		/// on, log both counts.
		/// </summary>
		protected override void PopFunctionArguments(FormulaValue function, int argCount)
		{
			if (this.avts.IsLegacyFormat && this.options.cdat() == Aspose.Cells.ByteOrderMode.XLSX)
			{
				int maxArgs = System.Math.Min(30, function.uvs().qqi());
				if (argCount > maxArgs)
				{
					this.IsTracking = true;
					if (ExceptionFormatter.ShouldLog())
					{
						System.Text.StringBuilder message = new System.Text.StringBuilder();
						message.Append('[');
						message.Append(this.DescribeParser());
						message.Append("][");
						message.Append(function.uvq());
						message.Append("] expected upto ");
						message.Append(NumberFormatter.aped(maxArgs));
						message.Append(" args, but found ");
						message.Append(NumberFormatter.aped(argCount));
						message.Append(']');
						this.avts.adsn(message);
						ExceptionFormatter.LogMessage(message.ToString());
					}
					while (argCount > maxArgs)
					{
						this.Operands.Pop();
						argCount--;
					}
				}
				// A function whose uvr() is 384 or more also turns on tracking, like the UInt16
				// check in OnFunc.
				if (!this.IsTracking && (int)function.uvr() >= 384)
				{
					this.IsTracking = true;
				}
			}
			base.PopFunctionArguments(function, argCount);
		}

		public override bool OnFunc()
		{
			// Reads the UInt16 just after the token code; 384 or more turns on tracking before the
			// base handler runs.
			if (!this.IsTracking && System.BitConverter.ToUInt16(this.Reader.GetBuffer(), this.Reader.GetTokenPos() + 1) >= 384)
			{
				this.IsTracking = true;
			}
			return base.OnFunc();
		}

		/// <summary>
		/// For function calls the token is skipped and pushed back as a raw slice from the saved
		/// token and data positions; otherwise its index is read and wrapped as an index literal
		/// reference.
		/// </summary>
		public override bool OnName()
		{
			if (this.avts.IsFunctionCall)
			{
				int tokenPos = this.Reader.GetTokenPos();
				int dataPos = this.Reader.GetDataPos();
				this.Reader.SkipExpRef();
				this.PushSlice(tokenPos, dataPos);
			}
			else
			{
				byte token = this.Reader.PeekToken();
				this.Reader.AdvanceToken();
				this.PushWrapped(token, CellRefFactory.CreateIndexLiteralRef(this.Reader.ReadIndex()));
			}
			return false;
		}

		/// <summary>
		/// Like OnName, but the non-call form reads a UInt16 sheet reference index before the name
		/// index and builds an external index literal reference.
		/// </summary>
		public override bool OnNameX()
		{
			if (this.avts.IsFunctionCall)
			{
				int tokenPos = this.Reader.GetTokenPos();
				int dataPos = this.Reader.GetDataPos();
				this.Reader.SkipTableRef();
				this.PushSlice(tokenPos, dataPos);
			}
			else
			{
				byte token = this.Reader.PeekToken();
				this.Reader.AdvanceToken();
				int sheetRefIndex = this.Reader.ReadUInt16();
				int nameIndex = this.Reader.ReadIndex();
				this.PushWrapped(token, CellRefFactory.CreateExternalIndexLiteralRef(RefFactory.bqfq((short)sheetRefIndex), nameIndex));
			}
			return false;
		}

		/// <summary>
		/// Sets IsTracking on entry, as the other reference handlers here do. In legacy format a
		/// reference with wtb above 65535 or wtc above 255 becomes the error value agsb.
		/// </summary>
		public override bool OnRef()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.ReadReference();
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() > 65535 || range.wtc() > 255)
				{
					this.PushValue(ErrorValue.agsb);
					return false;
				}
			}
			this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			return false;
		}

		/// <summary>
		/// In legacy format wtg and wth may exceed 65535 and 255 only for the full spans 0 to
		/// 1048575 and 0 to 16383, which narrow to 65535 and 255; anything else becomes agsb. Other
		/// formats do the reverse: 0 to 65535 widens to 1048575 and 0 to 255 to 16383.
		/// </summary>
		public override bool OnArea()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.ReadArea3D();
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() > 65535 || range.wtc() > 255)
				{
					this.PushValue(ErrorValue.agsb);
					return false;
				}
				if (range.wtg() > 65535)
				{
					if (range.wtb() == 0 && range.wtg() == 1048575)
					{
						range = range.wsw(0, range.wtc(), 65535, range.wth());
					}
					else
					{
						this.PushValue(ErrorValue.agsb);
						return false;
					}
				}
				if (range.wth() > 255)
				{
					if (range.wtc() == 0 && range.wth() == 16383)
					{
						range = range.wsw(range.wtb(), 0, range.wtg(), 255);
					}
					else
					{
						this.PushValue(ErrorValue.agsb);
						return false;
					}
				}
			}
			else
			{
				if (range.wtb() == 0 && range.wtg() == 65535)
				{
					range = range.wsw(0, range.wtc(), 1048575, range.wth());
				}
				if (range.wtc() == 0 && range.wth() == 255)
				{
					range = range.wsw(range.wtb(), 0, range.wtg(), 16383);
				}
			}
			this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			return false;
		}

		/// <summary>
		/// The range is built relative to adrq and adrr. In non-legacy REL_ROW_COL mode, when wte()
		/// is false and wtb is more than 32767 past adrq, it moves to the same distance below
		/// 1048575: adrq 0 and wtb 65534 give 1048574. Columns use 127, 255 and 16383 under wtf(),
		/// so 250 becomes 16378.
		/// </summary>
		public override bool OnRefN()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.CreateRange(this.avts.adrq, (int)this.avts.adrr);
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() > 65535 || range.wtc() > 255)
				{
					this.PushValue(ErrorValue.agsb);
					return false;
				}
			}
			else if (this.avts.adrn == Aspose.Cells.ActionKind.REL_ROW_COL)
			{
				if (!range.wte() && range.wtb() - this.avts.adrq > 32767)
				{
					range = range.wsw(1048575 - (65535 - range.wtb()), range.wtc());
				}
				if (!range.wtf() && range.wtc() - this.avts.adrr > 127)
				{
					range = range.wsw(range.wtb(), 16383 - (255 - range.wtc()));
				}
			}
			this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			return false;
		}

		/// <summary>
		/// Unlike OnArea, legacy format narrows the full spans first and only then rejects any
		/// coordinate above 65535 or 255. Non-legacy format widens the short full spans, then in
		/// REL_ROW_COL mode applies the OnRefN shift to all four coordinates, guarded by wte, wtj,
		/// wtf and wtk.
		/// </summary>
		public override bool OnAreaN()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.SetRange(this.avts.adrq, (int)this.avts.adrr);
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() == 0 && range.wtg() == 1048575)
				{
					range = range.wsw(0, range.wtc(), 65535, range.wth());
				}
				if (range.wtc() == 0 && range.wth() == 16383)
				{
					range = range.wsw(range.wtb(), 0, range.wtg(), 255);
				}
				if (range.wtb() > 65535 || range.wtg() > 65535 || range.wtc() > 255 || range.wth() > 255)
				{
					this.PushValue(ErrorValue.agsb);
					return false;
				}
			}
			else
			{
				if (range.wtb() == 0 && range.wtg() == 65535)
				{
					range = range.wsw(0, range.wtc(), 1048575, range.wth());
				}
				if (range.wtc() == 0 && range.wth() == 255)
				{
					range = range.wsw(range.wtb(), 0, range.wtg(), 16383);
				}
				if (this.avts.adrn == Aspose.Cells.ActionKind.REL_ROW_COL)
				{
					if (!range.wte() && range.wtb() - this.avts.adrq > 32767)
					{
						range = range.wsw(1048575 - (65535 - range.wtb()), range.wtc(), range.wtg(), range.wth());
					}
					if (!range.wtj() && range.wtg() - this.avts.adrq > 32767)
					{
						range = range.wsw(range.wtb(), range.wtc(), 1048575 - (65535 - range.wtg()), range.wth());
					}
					if (!range.wtf() && range.wtc() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), 16383 - (255 - range.wtc()), range.wtg(), range.wth());
					}
					if (!range.wtk() && range.wth() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), range.wtc(), range.wtg(), 16383 - (255 - range.wth()));
					}
				}
			}
			this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			return false;
		}

		/// <summary>
		/// In legacy format a wtb above 65535 becomes an error reference when wte() holds or adrs
		/// is false; otherwise it folds modulo 65535. More than 32767 past adrq gives 65535 -
		/// (1048575 - wtb) % 65535, so 1048570 with adrq 0 gives 65530; otherwise wtb % 65535, so
		/// 70000 with adrq 40000 gives 4465. Columns fold alike with 255, 16383 and 127, guarded by
		/// wtf().
		/// </summary>
		public override bool On3dRef()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.CreateRangeFrom(this.avts);
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() > 65535)
				{
					if (range.wte() || !this.avts.adrs)
					{
						// For function calls ReadExternalErrorRef consumes the external reference
						// bytes; otherwise the error reference uses a sheet reference built from
						// wta().
						if (this.avts.IsFunctionCall)
						{
							this.PushValue(this.ReadExternalErrorRef());
						}
						else
						{
							this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
						}
						return false;
					}
					if (range.wtb() - this.avts.adrq > 32767)
					{
						range = range.wsw(65535 - (1048575 - range.wtb()) % 65535, range.wtc());
					}
					else
					{
						range = range.wsw(range.wtb() % 65535, range.wtc());
					}
				}
				if (range.wtc() > 255)
				{
					if (range.wtf() || !this.avts.adrs)
					{
						if (this.avts.IsFunctionCall)
						{
							this.PushValue(this.ReadExternalErrorRef());
						}
						else
						{
							this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
						}
						return false;
					}
					if (range.wtc() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), 255 - ( 16383 - range.wtc()) % 255);
					}
					else
					{
						range = range.wsw(range.wtb(), range.wtc() % 255);
					}
				}
			}
			else if (this.avts.adrn == Aspose.Cells.ActionKind.REL_ROW_COL)
			{
				if (!range.wte() && range.wtb() - this.avts.adrq > 32767)
				{
					range = range.wsw(1048575 - (65535 - range.wtb()), range.wtc());
				}
				if (!range.wtf() && range.wtc() - this.avts.adrr > 127)
				{
					range = range.wsw(range.wtb(), 16383 - (255 - range.wtc()));
				}
			}
			// Function calls read the trailing external reference bytes and attach them to the
			// range; otherwise the range is wrapped under the original token code.
			if (this.avts.IsFunctionCall)
			{
				this.PushValue(this.ReadExternalRef(range));
			}
			else
			{
				this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			}
			return false;
		}

		/// <summary>
		/// Coordinates are handled in the order wtb, wtg, wtc, wth, each on the range as already
		/// changed. wtb and wtc fold as in On3dRef; wtg and wth first test the full spans 0 to
		/// 1048575 and 0 to 16383, which narrow to 65535 and 255, and only other oversize values
		/// fold or become error references, guarded by wtj() and wtk().
		/// </summary>
		public override bool OnArea3d()
		{
			this.IsTracking = true;
			byte token = this.Reader.PeekToken();
			CellRange range = this.Reader.SetRangeFrom(this.avts);
			if (this.avts.IsLegacyFormat)
			{
				if (range.wtb() > 65535)
				{
					if (range.wte() || !this.avts.adrs)
					{
						if (this.avts.IsFunctionCall)
						{
							this.PushValue(this.ReadExternalErrorRef());
						}
						else
						{
							this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
						}
						return false;
					}
					if (range.wtb() - this.avts.adrq > 32767)
					{
						range = range.wsw(65535 - (1048575 - range.wtb()) % 65535, range.wtc(), range.wtg(), range.wth());
					}
					else
					{
						range = range.wsw(range.wtb() % 65535, range.wtc(), range.wtg(), range.wth());
					}
				}
				if (range.wtg() > 65535)
				{
					if (range.wtb() == 0 && range.wtg() == 1048575)
					{
						range = range.wsw(0, range.wtc(), 65535, range.wth());
					}
					else
					{
						if (range.wtj() || !this.avts.adrs)
						{
							if (this.avts.IsFunctionCall)
							{
								this.PushValue(this.ReadExternalErrorRef());
							}
							else
							{
								this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
							}
							return false;
						}
						if (range.wtg() - this.avts.adrq > 32767)
						{
							range = range.wsw(range.wtb(), range.wtc(), 65535 - (1048575 - range.wtg()) % 65535, range.wth());
						}
						else
						{
							range = range.wsw(range.wtb(), range.wtc(), range.wtg() % 65535, range.wth());
						}
					}
				}
				if (range.wtc() > 255)
				{
					if (range.wtf() || !this.avts.adrs)
					{
						if (this.avts.IsFunctionCall)
						{
							this.PushValue(this.ReadExternalErrorRef());
						}
						else
						{
							this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
						}
						return false;
					}
					if (range.wtc() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), 255 - (16383 - range.wtc()) % 255, range.wtg(), range.wth());
					}
					else
					{
						range = range.wsw(range.wtb(), range.wtc() % 255, range.wtg(), range.wth());
					}
				}
				if (range.wth() > 255)
				{
					if (range.wtc() == 0 && range.wth() == 16383)
					{
						range = range.wsw(range.wtb(), 0, range.wtg(), 255);
					}
					else
					{
						if (range.wtk() || !this.avts.adrs)
						{
							if (this.avts.IsFunctionCall)
							{
								this.PushValue(this.ReadExternalErrorRef());
							}
							else
							{
								this.PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq((short)range.wta())));
							}
							return false;
						}
						if (range.wth() - this.avts.adrr > 127)
						{
							range = range.wsw(range.wtb(), range.wtc(), range.wtg(), 255 - (16383 - range.wth()) % 255);
						}
						else
						{
							range = range.wsw(range.wtb(), range.wtc(), range.wtg(), range.wth() % 255);
						}
					}
				}
			}
			else
			{
				if (range.wtb() == 0 && range.wtg() == 65535)
				{
					range = range.wsw(0, range.wtc(), 1048575, range.wth());
				}
				if (range.wtc() == 0 && range.wth() == 255)
				{
					range = range.wsw(range.wtb(), 0, range.wtg(), 16383);
				}
				if (this.avts.adrn == Aspose.Cells.ActionKind.REL_ROW_COL)
				{
					if (!range.wte() && range.wtb() - this.avts.adrq > 32767)
					{
						range = range.wsw(1048575 - (65535 - range.wtb()), range.wtc(), range.wtg(), range.wth());
					}
					if (!range.wtj() && range.wtg() - this.avts.adrq > 32767)
					{
						range = range.wsw(range.wtb(), range.wtc(), 1048575 - (65535 - range.wtg()), range.wth());
					}
					if (!range.wtf() && range.wtc() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), 16383 - (255 - range.wtc()), range.wtg(), range.wth());
					}
					if (!range.wtk() && range.wth() - this.avts.adrr > 127)
					{
						range = range.wsw(range.wtb(), range.wtc(), range.wtg(), 16383 - (255 - range.wth()));
					}
				}
			}
			if (this.avts.IsFunctionCall)
			{
				this.PushValue(this.ReadExternalRef(range));
			}
			else
			{
				this.PushWrapped(token, CellRefFactory.CreateFromReference(range));
			}
			return false;
		}

		/// <summary>
		/// Pushes agsb, then lets the reader step over the token's data.
		/// </summary>
		public override bool OnRefErr()
		{
			this.IsTracking = true;
			this.PushValue(ErrorValue.agsb);
			this.Reader.OnRefErr();
			return false;
		}

		public override bool OnAreaErr()
		{
			this.IsTracking = true;
			this.PushValue(ErrorValue.agsb);
			this.Reader.OnAreaErr();
			return false;
		}

		/// <summary>
		/// Outside function calls the sheet reference comes from the Int16 right after the token
		/// code, read before Reader.OnRefErr3d is called.
		/// </summary>
		public override bool OnRefErr3d()
		{
			this.IsTracking = true;
			if (this.avts.IsFunctionCall)
			{
				PushValue(this.ReadExternalErrorRef());
			}
			else
			{
				PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq(System.BitConverter.ToInt16(this.Reader.GetBuffer(), this.Reader.GetTokenPos() + 1))));
			}
			this.Reader.OnRefErr3d();
			return false;
		}

		public override bool OnAreaErr3d()
		{
			this.IsTracking = true;
			if (this.avts.IsFunctionCall)
			{
				PushValue(this.ReadExternalErrorRef());
			}
			else
			{
				PushValue(CellRefFactory.CreateErrorRef(RefFactory.bqfq(System.BitConverter.ToInt16(this.Reader.GetBuffer(), this.Reader.GetTokenPos() + 1))));
			}
			this.Reader.OnAreaErr3d();
			return false;
		}

		/// <summary>
		/// Sets IsTracking, logs the token code through avts.adsn and ExceptionFormatter when
		/// logging is on, and returns true.
		/// </summary>
		public override bool ReportUnsupported()
		{
			this.IsTracking = true;
			if (ExceptionFormatter.ShouldLog())
			{
				System.Text.StringBuilder message = new System.Text.StringBuilder("Non-ptg token. PtgCode[");
				message.Append(this.Reader.PeekToken());
				message.Append(']');
				this.avts.adsn(message);
				ExceptionFormatter.LogMessage(message.ToString());
			}
			return true;
		}

		/// <summary>
		/// The bytes SkipArea3dRef consumes, from the saved data position to the new one, become
		/// the sheet reference of an error reference.
		/// </summary>
		private Token2 ReadExternalErrorRef()
		{
			int dataPos = this.Reader.GetDataPos();
			this.Reader.SkipArea3dRef();
			return CellRefFactory.CreateErrorRef(Aspose.Cells.RefFactory.bqfq(this.Reader.GetBuffer(), dataPos, this.Reader.GetDataPos() - dataPos));
		}

		/// <summary>
		/// Uses the same byte window as ReadExternalErrorRef, attached to the given range.
		/// </summary>
		private Token2 ReadExternalRef(CellRange range)
		{
			int dataPos = this.Reader.GetDataPos();
			this.Reader.SkipArea3dRef();
			return CellRefFactory.CreateExternalFromReference(Aspose.Cells.RefFactory.bqfq(this.Reader.GetBuffer(), dataPos, this.Reader.GetDataPos() - dataPos), range);
		}
	}
}
