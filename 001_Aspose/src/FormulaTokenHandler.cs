/// <summary>
/// A formula-token parser with three modes. With both flags false, every handler defers to the base
/// parser. EnableTracking switches to skipping: tokens are walked without being built until one is
/// met that needs rebuilding (a reference, area, array, string, table or certain function indices).
/// StartCollecting then restores the range and switches to collecting, so the handlers push
/// operands themselves. While collecting, references are rewritten between the legacy grid (rows to
/// 65535, columns to 255) and the wider grid (rows to 1048575, columns to 16383), and out-of-range
/// bounds become #REF. If nothing triggers collecting, CanFinish splices the raw buffer into Result
/// instead.
/// </summary>
internal class FormulaTokenHandler : StackFormulaParser
{

	/// <summary>
	/// Skipping and collecting are never both true. Both are false before EnableTracking, both
	/// handlers delegate to the base parser, and IsTracking mirrors CollectingTokens.
	/// </summary>
	protected bool CollectingTokens = false;

	protected bool SkippingTokens = false;

	internal FormulaTokenHandler(FormulaTokenReader reader, FormulaParser3 parser) : base(reader, parser)
	{
	}

	internal override string DescribeParser()
	{
		return StringTable.Get(-301440001);
	}

	/// <summary>
	/// This always accepts the range and enters skipping mode. The offset and length arguments are
	/// not used here.
	/// </summary>
	protected override bool EnableTracking(int offset, int length)
	{
		SkippingTokens = true;
		CollectingTokens = false;
		IsTracking = false;
		return true;
	}

	/// <summary>
	/// While collecting, this returns true. Otherwise it builds Result only when length is -1 and
	/// always returns false. The bytes between GetTokenEnd() and EndOffset are dropped, and the
	/// tail from EndOffset on is kept.
	/// </summary>
	protected override bool CanFinish(int offset, int length)
	{
		if (IsTracking)
		{
			return true;
		}
		if (length != -1)
		{
			return false;
		}
		FormulaTokenReader reader = Reader;
		byte[] buffer = reader.GetBuffer();
		// Legacy form drops bytes 2–3. For example, with a buffer of 20, tokenEnd 10 and EndOffset
		// 14, the result length is 10-2+20-14=14: bytes 4–9 go to 2–7 and bytes 14–19 go to 8–13.
		if (Context.IsLegacyFormat)
		{
			byte[] converted = new byte[reader.GetTokenEnd() - 2 + buffer.Length - EndOffset];
			converted[0] = buffer[0];
			converted[1] = buffer[1];
			global::System.Buffer.BlockCopy(buffer, 4, converted, 2, reader.GetTokenEnd() - 4);
			if (EndOffset < buffer.Length)
			{
				global::System.Buffer.BlockCopy(buffer, EndOffset, converted, reader.GetTokenEnd() - 2, buffer.Length - EndOffset);
			}
			Result = converted;
		}
		else
		{
			// Non-legacy form inserts two zero bytes at 2–3 and four zero bytes after the tokens.
			// With the same numbers, the length is 10+6+6=22: bytes 2–9 go to 4–11, 12–15 stay
			// zero, and the tail lands at 16–21.
			byte[] converted = new byte[reader.GetTokenEnd() + 6 + buffer.Length - EndOffset];
			converted[0] = buffer[0];
			converted[1] = buffer[1];
			global::System.Buffer.BlockCopy(buffer, 2, converted, 4, reader.GetTokenEnd() - 2);
			if (EndOffset < buffer.Length)
			{
				global::System.Buffer.BlockCopy(buffer, EndOffset, converted, reader.GetTokenEnd() + 6, buffer.Length - EndOffset);
			}
			Result = converted;
		}
		return false;
	}

	/// <summary>
	/// RestoreRange must run after the flags flip, so that re-reading the range happens with the
	/// collecting handlers in effect. The triggering handler then returns false without consuming
	/// its token.
	/// </summary>
	private void StartCollecting()
	{
		SkippingTokens = false;
		CollectingTokens = true;
		IsTracking = true;
		RestoreRange();
	}

	/// <summary>
	/// Every handler follows the same order: a skipping token triggers collecting, while not
	/// collecting the base parser handles it, and only while collecting does this class build the
	/// operand.
	/// </summary>
	public override bool OnExp()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnExp();
		}
		return PushTableToken();
	}

	public override bool OnTbl()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnTbl();
		}
		return PushTableToken();
	}

	/// <summary>
	/// This rebuilds the token with widths that match the target form. Legacy is 5 bytes: token,
	/// 16-bit count at 1, one flag byte at 3, and byte 4 left zero. The wider form is 7 bytes:
	/// token, 32-bit count at 1, 16-bit flags at 5.
	/// </summary>
	private bool PushTableToken()
	{
		byte token = Reader.PeekToken();
		Reader.AdvanceTokenBy(1);
		byte[] bytes;
		if (Context.IsLegacyFormat)
		{
			bytes = new byte[5];
			ValueConverter.WriteInt16(bytes, 1, (short)Reader.ReadCount());
			bytes[3] = (byte)Reader.ReadFlags();
		}
		else
		{
			bytes = new byte[7];
			ValueConverter.WriteInt32(bytes, 1, Reader.ReadCount());
			ValueConverter.WriteInt16(bytes, 5, (short)Reader.ReadFlags());
		}
		bytes[0] = token;
		Operands.Push(TokenFactory.Create(bytes, 0, bytes.Length));
		return false;
	}

	public override bool OnStr()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnStr();
		}
		// Only the token byte is consumed here. FormatBool(false) supplies the string text that is
		// pushed.
		Reader.AdvanceTokenBy(1);
		PushValue((Token2)PackedString.Create(Reader.FormatBool(false)));
		return false;
	}

	public override bool OnExtended()
	{
		if (SkippingTokens)
		{
			// While skipping, only an extended token whose next byte is 25 triggers collecting.
			// Any other is passed over by skipping six bytes.
			if (Reader.GetBuffer()[Reader.GetTokenPos() + 1] == 25)
			{
				StartCollecting();
			}
			else
			{
				Reader.SkipSixBytes();
			}
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnExtended();
		}
		int position = Reader.GetTokenPos();
		// For subtype 25, the attribute is evaluated against Context. A reference result becomes a
		// cell reference, and anything else becomes #REF. Other subtypes skip six bytes and push a
		// range from the token position.
		if (Reader.GetBuffer()[position + 1] == 25)
		{
			BitFieldHelper helper = new BitFieldHelper(Reader.GetBuffer(), position, Reader.GetDataPos());
			Reader.SkipExtendedAttr();
			FormulaValue2 value = helper.Evaluate(Context);
			if (value.IsReference())
			{
				PushValue(CellRefFactory.CreateFromReference((CellRange)value.GetValue()));
			}
			else
			{
				PushValue(ErrorValue.RefError);
			}
		}
		else
		{
			Reader.SkipSixBytes();
			PushRange(position);
		}
		return false;
	}

	public override bool OnArray()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnArray();
		}
		byte token = Reader.PeekToken();
		// The reader is rewound to read a 64-bit size: the high 32 bits give the row count and the
		// low 32 bits give the column count. For example, 0x0000000200000003 gives 2 rows and 3
		// columns.
		Reader.Rewind();
		long size = Reader.ReadInt64();
		int rowCount = (int)(size >> 32 & 0xFFFFFFFFu);
		int columnCount = (int)(size & 0xFFFFFFFFu);
		long remaining = Reader.GetBuffer().Length - (long)Reader.GetDataPos();
		// A cast half above int range shows as negative, and the product is taken in long so it
		// cannot overflow. Any array needing more elements than there are remaining bytes becomes
		// #VALUE. For example, 2×3 needs at least 6 bytes left.
		if (rowCount < 0 || columnCount < 0 || (long)rowCount * columnCount > remaining)
		{
			PushValue(ErrorValue.ValueError);
			return false;
		}
		Token2[][] rows = new Token2[rowCount][];
		for (int i = 0; i < rowCount; i++)
		{
			Token2[] row = new Token2[columnCount];
			rows[i] = row;
			for (int j = 0; j < columnCount; j++)
			{
				FormulaValue2 value = Reader.ReadValue();
				switch (value.GetValueKind())
				{
				case ValueKind4.Double:
					row[j] = NumericExpression.CreateDouble(((NumberValue)value).GetValue());
					break;
				case ValueKind4.Error:
					row[j] = (ErrorValue)value;
					break;
				case ValueKind4.Boolean:
					row[j] = ((BoolValue)value).IsTrue() ? BoolValue.TrueInstance : BoolValue.FalseInstance;
					break;
				case ValueKind4.String:
					row[j] = PackedString.Create(((StringValue2)value).GetText());
					break;
				case ValueKind4.Null:
					row[j] = EmptyVariant.Instance;
					break;
				// An unhandled value kind is reported as a warning with the kind appended. The
				// method then returns at once, and the partly filled rows are never pushed.
				default:
				{
					global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder(StringTable.Get(-301438351));
					stringBuilder.Append(value.GetValueKind());
					stringBuilder.Append(']');
					Context.ReportWarning(stringBuilder);
					row[j] = ErrorValue.ValueError;
					return false;
				}
				}
			}
		}
		PushWrapped(token, new JaggedExpression(rows));
		return false;
	}

	public override bool OnFuncVar()
	{
		if (SkippingTokens)
		{
			// Only legacy input with a next byte above 30 triggers collecting. Every other
			// variable-argument function token is consumed by the reader's own OnFuncVar.
			if (Context.IsLegacyFormat && Reader.GetBuffer()[Reader.GetTokenPos() + 1] > 30)
			{
				StartCollecting();
				return false;
			}
			Reader.OnFuncVar();
			return false;
		}
		return base.OnFuncVar();
	}

	/// <summary>
	/// The finished node is built from the buffer at position with width 4 and has pending flags
	/// applied. The result is the arguments in source order, preceded by the name token in the
	/// wider form.
	/// </summary>
	protected override void PushExternalFunction(int argCount, int position)
	{
		Token2[] arguments;
		if (Context.IsLegacyFormat)
		{
			// Popping fills the array from the end backward, so arguments keep their original
			// order.
			arguments = new Token2[argCount];
			argCount--;
			for (; argCount > -1; argCount--)
			{
				arguments[argCount] = (Token2)Operands.Pop();
			}
		}
		else
		{
			// In the wider form, argCount includes the function-name token, which sits below the
			// arguments on the stack, so argCount must be at least 1. For example, argCount 3 pops
			// two arguments into [1] and [0], then the name.
			arguments = new Token2[argCount - 1];
			if (argCount > 1)
			{
				argCount -= 2;
				for (; argCount > -1; argCount--)
				{
					arguments[argCount] = (Token2)Operands.Pop();
				}
			}
			Token2 token = (Token2)Operands.Pop();
			switch (token.PeekByte())
			{
			case 35:
			case 57:
			case 67:
			case 89:
			case 99:
			case 121:
			case 248:
			{
				RefFactory sheetRef = CellRefFactory.GetSheetRefOf(token);
				AddInKind kind = ((sheetRef != null) ? sheetRef.GetAddInKind(Context) : AddInKind.Internal);
				// A name token from an internal or add-in sheet is rendered to text and looked up.
				// A known function is pushed as a wide function result instead of an external
				// node.
				if (kind == AddInKind.Internal || kind == AddInKind.AddIn)
				{
					global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
					token.AppendTo(null, Context, stringBuilder);
					FormulaValue function = FormulaValue.Lookup(stringBuilder.ToString());
					if (function != null)
					{
						base.PushFunctionResultWide(function, arguments);
						return;
					}
				}
				break;
			}
			}
			// Unresolved names are put in front of the arguments, giving [name, a0, a1, …].
			if (arguments.Length != 0)
			{
				Token2[] withName = new Token2[arguments.Length + 1];
				global::System.Array.Copy(arguments, 0, withName, 1, arguments.Length);
				withName[0] = token;
				arguments = withName;
			}
			else
			{
				arguments = new Token2[1] { token };
			}
		}
		Operands.Push(ApplyPendingFlags(FormulaNode.CreateArray(Reader.GetBuffer(), position, 4, arguments)));
	}

	protected override void PopFunctionArguments(FormulaValue function, int argCount)
	{
		if (Context.IsLegacyFormat)
		{
			// In legacy form, the argument limit is the function's maximum, capped at 30. Excess
			// arguments are popped from the top of the stack, so the last ones are discarded: 32
			// arguments against a limit of 30 drops two. A message is logged when logging is
			// enabled.
			int maxArgs = global::System.Math.Min(30, function.GetInfo().GetMaxArgs());
			if (argCount > maxArgs)
			{
				if (ExceptionFormatter.ShouldLog())
				{
					global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
					stringBuilder.Append('[');
					stringBuilder.Append(DescribeParser());
					stringBuilder.Append(StringTable.Get(-301440458));
					stringBuilder.Append(function.GetName());
					stringBuilder.Append(StringTable.Get(-301440508));
					stringBuilder.Append(NumberFormatter.Format(maxArgs));
					stringBuilder.Append(StringTable.Get(-301437954));
					stringBuilder.Append(NumberFormatter.Format(argCount));
					stringBuilder.Append(StringTable.Get(-301440406));
					Context.AppendLocation(stringBuilder);
					ExceptionFormatter.LogMessage(stringBuilder.ToString());
				}
				while (argCount > maxArgs)
				{
					Operands.Pop();
					argCount--;
				}
			}
		}
		base.PopFunctionArguments(function, argCount);
	}

	public override bool OnFunc()
	{
		// This reads the 16-bit function index after the token. In legacy form, an index of 384 or
		// above triggers collecting. In every other case, including skipping mode, the base parser
		// handles the token.
		if (SkippingTokens && Context.IsLegacyFormat && global::System.BitConverter.ToUInt16(Reader.GetBuffer(), Reader.GetTokenPos() + 1) >= 384)
		{
			StartCollecting();
			return false;
		}
		return base.OnFunc();
	}

	public override bool OnName()
	{
		// While skipping, a name token is passed over. In the wider form, the defined name's text
		// is looked up, and a function index in the checked range starts collecting.
		if (SkippingTokens)
		{
			if (Context.IsFunctionCall)
			{
				Reader.SkipExpRef();
			}
			else if (Context.IsLegacyFormat)
			{
				Reader.AdvanceTokenBy(5);
			}
			else
			{
				Reader.AdvanceToken();
				CheckFunctionName(Context.Worksheets.Names[Reader.ReadIndex()].Text);
			}
			return false;
		}
		if (!CollectingTokens || Context.IsFunctionCall)
		{
			return base.OnName();
		}
		// Collecting builds a reference to the name by its index rather than resolving it.
		// Function-call contexts go to the base parser instead.
		byte token = Reader.PeekToken();
		Reader.AdvanceToken();
		PushWrapped(token, CellRefFactory.CreateIndexLiteralRef(Reader.ReadIndex()));
		return false;
	}

	public override bool OnNameX()
	{
		if (SkippingTokens)
		{
			if (Context.IsFunctionCall)
			{
				Reader.SkipTableRef();
			}
			else if (Context.IsLegacyFormat)
			{
				Reader.AdvanceTokenBy(7);
			}
			else
			{
				CheckFunctionName(Reader.ReadCellRefTarget(Context.Workbook).FunctionName);
			}
			return false;
		}
		if (!CollectingTokens || Context.IsFunctionCall)
		{
			return base.OnNameX();
		}
		byte token = Reader.PeekToken();
		Reader.AdvanceToken();
		// An external name is read as a 16-bit sheet index followed by the name index, and the
		// pair becomes an external index reference.
		int sheetIndex = Reader.ReadUInt16();
		int nameIndex = Reader.ReadIndex();
		PushWrapped(token, CellRefFactory.CreateExternalIndexLiteralRef(RefFactory.Create((short)sheetIndex), nameIndex));
		return false;
	}

	/// <summary>
	/// Only indices strictly between 384 and 485 trigger collecting. Names that are not found leave
	/// the mode unchanged.
	/// </summary>
	private void CheckFunctionName(string name)
	{
		FormulaValue function = FormulaValue.Lookup(name);
		if (function != null)
		{
			int index = (int)function.GetIndex();
			if (index > 384 && index < 485)
			{
				StartCollecting();
			}
		}
	}

	public override bool OnRef()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnRef();
		}
		byte token = Reader.PeekToken();
		CellRange range = Reader.ReadReference();
		// Legacy output cannot hold a row above 65535 or a column above 255, so such references
		// become #REF.
		if (Context.IsLegacyFormat && (range.GetFirstRow() > 65535 || range.GetFirstColumn() > 255))
		{
			PushValue(ErrorValue.RefError);
		}
		else
		{
			PushWrapped(token, CellRefFactory.CreateFromReference(range));
		}
		return false;
	}

	public override bool OnArea()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnArea();
		}
		byte token = Reader.PeekToken();
		CellRange range = Reader.ReadArea3D();
		// Legacy: a whole-column span 0–1048575 is narrowed to 0–65535, and a whole-row span
		// 0–16383 is narrowed to 0–255. Any other bound beyond the legacy grid yields #REF.
		if (Context.IsLegacyFormat)
		{
			if (range.GetFirstRow() > 65535 || range.GetFirstColumn() > 255)
			{
				PushValue(ErrorValue.RefError);
				return false;
			}
			if (range.GetLastRow() > 65535)
			{
				if (range.GetFirstRow() == 0 && range.GetLastRow() == 1048575)
				{
					range = range.With(0, range.GetFirstColumn(), 65535, range.GetLastColumn());
				}
				else
				{
					PushValue(ErrorValue.RefError);
					return false;
				}
			}
			if (range.GetLastColumn() > 255)
			{
				if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 16383)
				{
					range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 255);
				}
				else
				{
					PushValue(ErrorValue.RefError);
					return false;
				}
			}
		}
		else
		{
			// The wider form widens legacy whole-column and whole-row spans to the full larger
			// grid, so they stay whole.
			if (range.GetFirstRow() == 0 && range.GetLastRow() == 65535)
			{
				range = range.With(0, range.GetFirstColumn(), 1048575, range.GetLastColumn());
			}
			if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 255)
			{
				range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 16383);
			}
		}
		PushWrapped(token, CellRefFactory.CreateFromReference(range));
		return false;
	}

	public override bool OnRefN()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnRefN();
		}
		byte token = Reader.PeekToken();
		// The relative reference is resolved against Context.BaseRow and BaseColumn.
		CellRange range = Reader.CreateRange(Context.BaseRow, (int)Context.BaseColumn);
		if (Context.IsLegacyFormat)
		{
			if (range.GetFirstRow() > 65535 || range.GetFirstColumn() > 255)
			{
				PushValue(ErrorValue.RefError);
				return false;
			}
		}
		else if (Context.Mode == ActionKind.SharedFormula)
		{
			// In shared formulas, a relative row more than 32767 past the base keeps its distance
			// from the grid end. Row 65535-k becomes 1048575-k, so with base 0, row 65534 becomes
			// 1048574.
			if (!range.IsFirstRowAbsolute() && range.GetFirstRow() - Context.BaseRow > 32767)
			{
				range = range.With(1048575 - (65535 - range.GetFirstRow()), range.GetFirstColumn());
			}
			// Columns follow the same rule with 127 and 255→16383: with base 0, column 250 becomes
			// 16378.
			if (!range.IsFirstColumnAbsolute() && range.GetFirstColumn() - Context.BaseColumn > 127)
			{
				range = range.With(range.GetFirstRow(), 16383 - (255 - range.GetFirstColumn()));
			}
		}
		PushWrapped(token, CellRefFactory.CreateFromReference(range));
		return false;
	}

	public override bool OnAreaN()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnAreaN();
		}
		byte token = Reader.PeekToken();
		CellRange range = Reader.SetRange(Context.BaseRow, (int)Context.BaseColumn);
		// The whole-span clamps run before the range check. Otherwise full columns or rows would
		// be rejected as #REF.
		if (Context.IsLegacyFormat)
		{
			if (range.GetFirstRow() == 0 && range.GetLastRow() == 1048575)
			{
				range = range.With(0, range.GetFirstColumn(), 65535, range.GetLastColumn());
			}
			if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 16383)
			{
				range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 255);
			}
			if (range.GetFirstRow() > 65535 || range.GetLastRow() > 65535 || range.GetFirstColumn() > 255 || range.GetLastColumn() > 255)
			{
				PushValue(ErrorValue.RefError);
				return false;
			}
		}
		else
		{
			if (range.GetFirstRow() == 0 && range.GetLastRow() == 65535)
			{
				range = range.With(0, range.GetFirstColumn(), 1048575, range.GetLastColumn());
			}
			if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 255)
			{
				range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 16383);
			}
			// Each relative bound is remapped separately, so a range can have one end remapped and
			// the other left as is.
			if (Context.Mode == ActionKind.SharedFormula)
			{
				if (!range.IsFirstRowAbsolute() && range.GetFirstRow() - Context.BaseRow > 32767)
				{
					range = range.With(1048575 - (65535 - range.GetFirstRow()), range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn());
				}
				if (!range.IsLastRowAbsolute() && range.GetLastRow() - Context.BaseRow > 32767)
				{
					range = range.With(range.GetFirstRow(), range.GetFirstColumn(), 1048575 - (65535 - range.GetLastRow()), range.GetLastColumn());
				}
				if (!range.IsFirstColumnAbsolute() && range.GetFirstColumn() - Context.BaseColumn > 127)
				{
					range = range.With(range.GetFirstRow(), 16383 - (255 - range.GetFirstColumn()), range.GetLastRow(), range.GetLastColumn());
				}
				if (!range.IsLastColumnAbsolute() && range.GetLastColumn() - Context.BaseColumn > 127)
				{
					range = range.With(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), 16383 - (255 - range.GetLastColumn()));
				}
			}
		}
		PushWrapped(token, CellRefFactory.CreateFromReference(range));
		return false;
	}

	public override bool On3dRef()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.On3dRef();
		}
		byte token = Reader.PeekToken();
		CellRange range = Reader.CreateRangeFrom(Context);
		if (Context.IsLegacyFormat)
		{
			// A legacy row beyond 65535 becomes an error reference when it is absolute or wrapping
			// is not allowed. The error reference is external for function calls, otherwise it is
			// built for the sheet index.
			if (range.GetFirstRow() > 65535)
			{
				if (range.IsFirstRowAbsolute() || !Context.AllowWrap)
				{
					if (Context.IsFunctionCall)
					{
						PushValue(CreateExternalErrorRef());
					}
					else
					{
						PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
					}
					return false;
				}
				// Near the base, the row is reduced modulo 65535: with base 70000, row 70005
				// becomes 4470. Far from the base, distance from the end is kept: row 1048570
				// becomes 65535-5=65530.
				range = ((range.GetFirstRow() - Context.BaseRow <= 32767) ? range.With(range.GetFirstRow() % 65535, range.GetFirstColumn()) : range.With(65535 - (1048575 - range.GetFirstRow()) % 65535, range.GetFirstColumn()));
			}
			if (range.GetFirstColumn() > 255)
			{
				if (range.IsFirstColumnAbsolute() || !Context.AllowWrap)
				{
					if (Context.IsFunctionCall)
					{
						PushValue(CreateExternalErrorRef());
					}
					else
					{
						PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
					}
					return false;
				}
				range = ((range.GetFirstColumn() - Context.BaseColumn <= 127) ? range.With(range.GetFirstRow(), range.GetFirstColumn() % 255) : range.With(range.GetFirstRow(), 255 - (16383 - range.GetFirstColumn()) % 255));
			}
		}
		else if (Context.Mode == ActionKind.SharedFormula)
		{
			if (!range.IsFirstRowAbsolute() && range.GetFirstRow() - Context.BaseRow > 32767)
			{
				range = range.With(1048575 - (65535 - range.GetFirstRow()), range.GetFirstColumn());
			}
			if (!range.IsFirstColumnAbsolute() && range.GetFirstColumn() - Context.BaseColumn > 127)
			{
				range = range.With(range.GetFirstRow(), 16383 - (255 - range.GetFirstColumn()));
			}
		}
		// Function-call contexts wrap the range with the external reference bytes the reader
		// skips, instead of the plain token.
		if (Context.IsFunctionCall)
		{
			PushValue(CreateExternalRef(range));
		}
		else
		{
			PushWrapped(token, CellRefFactory.CreateFromReference(range));
		}
		return false;
	}

	public override bool OnArea3d()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnArea3d();
		}
		byte token = Reader.PeekToken();
		CellRange range = Reader.SetRangeFrom(Context);
		if (Context.IsLegacyFormat)
		{
			if (range.GetFirstRow() > 65535)
			{
				if (range.IsFirstRowAbsolute() || !Context.AllowWrap)
				{
					if (Context.IsFunctionCall)
					{
						PushValue(CreateExternalErrorRef());
					}
					else
					{
						PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
					}
					return false;
				}
				range = ((range.GetFirstRow() - Context.BaseRow <= 32767) ? range.With(range.GetFirstRow() % 65535, range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn()) : range.With(65535 - (1048575 - range.GetFirstRow()) % 65535, range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn()));
			}
			// The last row first tries the whole-column clamp. Only if that fails does it fall
			// back to the same error-or-wrap rule as the first row. Columns repeat this pattern
			// with 255 and 16383.
			if (range.GetLastRow() > 65535)
			{
				if (range.GetFirstRow() == 0 && range.GetLastRow() == 1048575)
				{
					range = range.With(0, range.GetFirstColumn(), 65535, range.GetLastColumn());
				}
				else
				{
					if (range.IsLastRowAbsolute() || !Context.AllowWrap)
					{
						if (Context.IsFunctionCall)
						{
							PushValue(CreateExternalErrorRef());
						}
						else
						{
							PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
						}
						return false;
					}
					range = ((range.GetLastRow() - Context.BaseRow <= 32767) ? range.With(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow() % 65535, range.GetLastColumn()) : range.With(range.GetFirstRow(), range.GetFirstColumn(), 65535 - (1048575 - range.GetLastRow()) % 65535, range.GetLastColumn()));
				}
			}
			if (range.GetFirstColumn() > 255)
			{
				if (range.IsFirstColumnAbsolute() || !Context.AllowWrap)
				{
					if (Context.IsFunctionCall)
					{
						PushValue(CreateExternalErrorRef());
					}
					else
					{
						PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
					}
					return false;
				}
				range = ((range.GetFirstColumn() - Context.BaseColumn <= 127) ? range.With(range.GetFirstRow(), range.GetFirstColumn() % 255, range.GetLastRow(), range.GetLastColumn()) : range.With(range.GetFirstRow(), 255 - (16383 - range.GetFirstColumn()) % 255, range.GetLastRow(), range.GetLastColumn()));
			}
			if (range.GetLastColumn() > 255)
			{
				if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 16383)
				{
					range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 255);
				}
				else
				{
					if (range.IsLastColumnAbsolute() || !Context.AllowWrap)
					{
						if (Context.IsFunctionCall)
						{
							PushValue(CreateExternalErrorRef());
						}
						else
						{
							PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)range.GetSheetIndex())));
						}
						return false;
					}
					range = ((range.GetLastColumn() - Context.BaseColumn <= 127) ? range.With(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn() % 255) : range.With(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), 255 - (16383 - range.GetLastColumn()) % 255));
				}
			}
		}
		else
		{
			// Non-legacy output applies the same widening and shared-formula remapping as OnAreaN.
			if (range.GetFirstRow() == 0 && range.GetLastRow() == 65535)
			{
				range = range.With(0, range.GetFirstColumn(), 1048575, range.GetLastColumn());
			}
			if (range.GetFirstColumn() == 0 && range.GetLastColumn() == 255)
			{
				range = range.With(range.GetFirstRow(), 0, range.GetLastRow(), 16383);
			}
			if (Context.Mode == ActionKind.SharedFormula)
			{
				if (!range.IsFirstRowAbsolute() && range.GetFirstRow() - Context.BaseRow > 32767)
				{
					range = range.With(1048575 - (65535 - range.GetFirstRow()), range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn());
				}
				if (!range.IsLastRowAbsolute() && range.GetLastRow() - Context.BaseRow > 32767)
				{
					range = range.With(range.GetFirstRow(), range.GetFirstColumn(), 1048575 - (65535 - range.GetLastRow()), range.GetLastColumn());
				}
				if (!range.IsFirstColumnAbsolute() && range.GetFirstColumn() - Context.BaseColumn > 127)
				{
					range = range.With(range.GetFirstRow(), 16383 - (255 - range.GetFirstColumn()), range.GetLastRow(), range.GetLastColumn());
				}
				if (!range.IsLastColumnAbsolute() && range.GetLastColumn() - Context.BaseColumn > 127)
				{
					range = range.With(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), 16383 - (255 - range.GetLastColumn()));
				}
			}
		}
		if (Context.IsFunctionCall)
		{
			PushValue(CreateExternalRef(range));
		}
		else
		{
			PushWrapped(token, CellRefFactory.CreateFromReference(range));
		}
		return false;
	}

	public override bool OnRefErr()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnRefErr();
		}
		// #REF is pushed first, and then the reader consumes the error token's bytes.
		PushValue(ErrorValue.RefError);
		Reader.OnRefErr();
		return false;
	}

	public override bool OnAreaErr()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnAreaErr();
		}
		PushValue(ErrorValue.RefError);
		Reader.OnAreaErr();
		return false;
	}

	public override bool OnRefErr3d()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnRefErr3d();
		}
		// The bytes skipped depend on ReadColumnIndex(). The function-call branch adds 3 up front,
		// while the other branch reads the 16-bit sheet index first.
		if (Context.IsFunctionCall)
		{
			PushValue(CreateExternalErrorRef());
			Reader.AdvanceTokenBy(3 + Reader.ReadColumnIndex() + 2);
		}
		else
		{
			FormulaTokenReader reader = Reader;
			reader.AdvanceToken();
			PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)reader.ReadUInt16())));
			reader.AdvanceTokenBy(reader.ReadColumnIndex() + 2);
		}
		return false;
	}

	public override bool OnAreaErr3d()
	{
		if (SkippingTokens)
		{
			StartCollecting();
			return false;
		}
		if (!CollectingTokens)
		{
			return base.OnAreaErr3d();
		}
		if (Context.IsFunctionCall)
		{
			PushValue(CreateExternalErrorRef());
			// Shift binds after addition, so this skips 3 + (ReadColumnIndex()+2)×2 bytes: twice
			// the per-bound size used by the single-reference error.
			Reader.AdvanceTokenBy(3 + (Reader.ReadColumnIndex() + 2 << 1));
		}
		else
		{
			FormulaTokenReader reader = Reader;
			reader.AdvanceToken();
			PushValue(CellRefFactory.CreateErrorRef(RefFactory.Create((short)reader.ReadUInt16())));
			reader.AdvanceTokenBy(reader.ReadColumnIndex() + 2 << 1);
		}
		return false;
	}

	/// <summary>
	/// The bytes the reader skips form the external sheet reference carried by the error. This
	/// consumes them, so it must run with the reader at that data position.
	/// </summary>
	private Token2 CreateExternalErrorRef()
	{
		int start = Reader.GetDataPos();
		Reader.SkipArea3dRef();
		return CellRefFactory.CreateErrorRef(RefFactory.Create(Reader.GetBuffer(), start, Reader.GetDataPos() - start));
	}

	/// <summary>
	/// This consumes the external reference bytes the same way and pairs them with the already
	/// adjusted range.
	/// </summary>
	private Token2 CreateExternalRef(CellRange range)
	{
		int start = Reader.GetDataPos();
		Reader.SkipArea3dRef();
		return CellRefFactory.CreateExternalFromReference(RefFactory.Create(Reader.GetBuffer(), start, Reader.GetDataPos() - start), range);
	}
}
