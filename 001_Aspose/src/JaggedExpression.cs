/*
 * Holds an array constant as rows of element tokens, built from one parsed element or from a chain
 * of BinaryExpression nodes. Resolve is a sizing pass: it advances the FrameBuffer's PayloadSize
 * and PreviousSize by the byte counts that ReduceWith later writes, in either a legacy or a newer
 * layout. Both passes swap unresolved elements for their resolved tokens in place, and they return
 * null after recording an error for an element kind they cannot encode. ReduceTo builds an
 * evaluated array value, and both AppendTo overloads print the text form, for example {1,2;3,4}.
 */
using System.Collections;
using System.Text;

internal sealed class JaggedExpression : VisitableNode2
{
	/// <summary>
	/// Option bits merged by FromIndex, cleared by Reset and exposed through Index; when non-zero
	/// they are applied before Resolve, ReduceWith and AppendTo emit anything.
	/// </summary>
	private int _options;

	/// <summary>
	/// The outer array holds the rows. ReduceWith and ReduceTo take the column count from row 0
	/// alone.
	/// </summary>
	private Token2[][] _ptgArrays;

	public JaggedExpression()
	{
	}

	public JaggedExpression(Token2[][] ptgArrays)
	{
		_ptgArrays = ptgArrays;
	}

	public Token2[][] GetRows()
	{
		return _ptgArrays;
	}

	public override byte PeekByte
	{
		get
		{
			return 32;
		}
	}

	public override bool CanContinue
	{
		get
		{
			// Stays false until a constructor or ReportError has assigned the rows.
			return _ptgArrays != null;
		}
	}

	public override ValueKind6 Peek
	{
		get
		{
			return ValueKind6.Array;
		}
	}

	/// <summary>
	/// Stores the parsed content rather than only reporting. A null token sets an error and returns
	/// false. A kind-16 BinaryExpression chain becomes one row of its flattened operands, and any
	/// other token becomes a 1x1 array.
	/// </summary>
	public override bool ReportError(Token2 c, FormulaParser3 e)
	{
		if (c == null)
		{
			e.SetError(StringTable.GetString(-301433376));
			return false;
		}
		if (c.PeekByte == 16)
		{
			_ptgArrays = new Token2[][] { FlattenChain((BinaryExpression)c) };
		}
		else
		{
			Token2[] row = new Token2[] { c };
			_ptgArrays = new Token2[][] { row };
		}
		return true;
	}

	/// <summary>
	/// Walks down the right operands. For a chain (a,(b,c)) it adds a, then b, then stops at c,
	/// because c is not kind 16, and returns [a,b,c].
	/// </summary>
	internal static Token2[] FlattenChain(BinaryExpression ptgStk)
	{
		ArrayList arrayList = new ArrayList();
		Token2 ptgsStk;
		while (true)
		{
			arrayList.Add(ptgStk.GetLeft());
			ptgsStk = ptgStk.GetRight();
			// Left operands are taken as they are, so only a chain that nests to the right is
			// flattened.
			if (ptgsStk.PeekByte != 16)
			{
				arrayList.Add(ptgsStk);
				break;
			}
			ptgStk = (BinaryExpression)ptgsStk;
		}
		Token2[] array = new Token2[arrayList.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (Token2)arrayList[i];
		}
		return array;
	}

	/// <summary>
	/// The filter is applied to this node only at depth 0; at any other depth the node returns
	/// itself unchanged.
	/// </summary>
	public override Token2 Accept(PassThroughFilter c)
	{
		if (c.Depth == 0)
		{
			return c.Apply(this);
		}
		return this;
	}

	/// <summary>
	/// Writes each element's Accept result back into its slot, so a filter can replace elements.
	/// </summary>
	public override void VisitChildren(PassThroughFilter c)
	{
		foreach (Token2[] array in _ptgArrays)
		{
			for (int j = 0; j < array.Length; j++)
			{
				array[j] = array[j].Accept(c);
			}
		}
	}

	/// <summary>
	/// The counts added here must equal what ReduceWith writes, since the space is reserved from
	/// these sizes.
	/// </summary>
	public override Token2 Resolve(char[] f, FormulaParser3 e, FrameBuffer g)
	{
		if (_options != 0)
		{
			BitOps.ApplyOptions(_options, g);
		}
		// Legacy layout: 8 bytes in the main stream and a 3-byte dimension header. Each element
		// that is not a string counts 9 bytes, so a 2x2 numeric array adds 3 + 4*9 = 39.
		if (e.IsLegacyFormat)
		{
			g.PayloadSize += 8;
			g.PreviousSize += 3;
			Token2[][] ptgArrays = _ptgArrays;
			foreach (Token2[] array in ptgArrays)
			{
				for (int j = 0; j < array.Length; j++)
				{
					if (array[j].PeekByte == 23)
					{
						// A string element sizes itself by advancing PayloadSize. That growth,
						// plus 1 tag byte, is moved into PreviousSize, and PayloadSize is
						// restored.
						int payloadSize = g.PayloadSize;
						array[j] = array[j].Resolve(f, e, g);
						g.PreviousSize += 1 + g.PayloadSize - payloadSize;
						g.PayloadSize = payloadSize;
					}
					else
					{
						g.PreviousSize += 9;
					}
				}
			}
			return this;
		}
		// Newer layout: 15 bytes in the main stream and an 8-byte header. Numbers take 9 bytes,
		// errors 5 and booleans 2, so one row {1,TRUE} adds 8 + 9 + 2 = 19.
		g.PayloadSize += 15;
		g.PreviousSize += 8;
		Token2[][] ptgArrays2 = _ptgArrays;
		foreach (Token2[] array2 in ptgArrays2)
		{
			for (int k = 0; k < array2.Length; k++)
			{
				switch (array2[k].PeekByte)
				{
				case 30:
				case 31:
					g.PreviousSize += 9;
					break;
				case 28:
					g.PreviousSize += 5;
					break;
				case 29:
					g.PreviousSize += 2;
					break;
				case 23:
				{
					int payloadSize2 = g.PayloadSize;
					array2[k] = array2[k].Resolve(f, e, g);
					g.PreviousSize += g.PayloadSize - payloadSize2;
					g.PayloadSize = payloadSize2;
					break;
				}
				// A kind-255 element is resolved through ResolveSelf. Only a boolean or error
				// result is accepted; anything else records an error built from the element's
				// text.
				case byte.MaxValue:
				{
					Token2 ptg = array2[k].ResolveSelf(f, e);
					if (ptg == null)
					{
						return null;
					}
					array2[k] = ptg;
					if (ptg.PeekByte == 29)
					{
						g.PreviousSize += 2;
					}
					else if (ptg.PeekByte == 28)
					{
						g.PreviousSize += 5;
					}
					else
					{
						StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-301433396));
						array2[k].AppendTo(f, e, stringBuilder);
						e.AddError(stringBuilder);
						return null;
					}
					break;
				}
				default:
				{
					StringBuilder stringBuilder2 = new StringBuilder(StringTable.GetString(-301433396));
					array2[k].AppendTo(f, e, stringBuilder2);
					e.AddError(stringBuilder2);
					return null;
				}
				}
			}
		}
		return this;
	}

	public override Token2 ReduceWith(char[] f, FormulaParser3 e, FrameBuffer g)
	{
		if (_options != 0)
		{
			BitOps.ApplyOptions(_options, g, 0);
		}
		// The first byte of the fixed token comes from maxOperandCount masked with 0x60 when that
		// is set, from 64 in a value context that is not a reference context, and from 96
		// otherwise.
		if (e.maxOperandCount != byte.MaxValue)
		{
			g.Buffer[g.PayloadSize] = (byte)(e.maxOperandCount & 0x60);
		}
		else if (!e.IsReferenceContext && e.parseFlags == ValueKind6.Value)
		{
			g.Buffer[g.PayloadSize] = 64;
		}
		else
		{
			g.Buffer[g.PayloadSize] = 96;
		}
		if (e.IsLegacyFormat)
		{
			g.PayloadSize += 8;
			// Legacy header: one byte for columns minus 1, then an Int16 for rows minus 1, which
			// gives the 3 bytes Resolve counted.
			g.Buffer[g.PreviousSize++] = (byte)(_ptgArrays[0].Length - 1);
			g.PreviousSize += ValueConverter.WriteInt16(g.Buffer, g.PreviousSize, (short)(_ptgArrays.Length - 1));
			Token2[][] ptgArrays = _ptgArrays;
			foreach (Token2[] array in ptgArrays)
			{
				for (int j = 0; j < array.Length; j++)
				{
					switch (array[j].PeekByte)
					{
					// Each entry has a tag byte and is padded to 9 bytes: a tag and a double, or a
					// tag, a code byte and 7 padding bytes.
					case 30:
					case 31:
						g.Buffer[g.PreviousSize++] = 1;
						g.PreviousSize += ValueConverter.WriteDouble(g.Buffer, g.PreviousSize, ((NumericExpression)array[j]).ToDouble());
						break;
					case 28:
						g.Buffer[g.PreviousSize++] = 16;
						g.Buffer[g.PreviousSize++] = ((ErrorValue)array[j]).GetCode();
						g.PreviousSize += 7;
						break;
					case 29:
						g.Buffer[g.PreviousSize++] = 4;
						g.Buffer[g.PreviousSize++] = (byte)(array[j] == BoolValue.TrueInstance ? 1 : 0);
						g.PreviousSize += 7;
						break;
					case 23:
					{
						// After tag 2, PayloadSize is pointed at the trailing area so the string
						// writes there. The string's length then overwrites the first two bytes of
						// that span, and both cursors are restored.
						g.Buffer[g.PreviousSize++] = 2;
						int payloadSize = g.PayloadSize;
						g.PayloadSize = g.PreviousSize;
						array[j] = array[j].ReduceWith(f, e, g);
						ValueConverter.WriteInt16(g.Buffer, g.PreviousSize, (short)((PackedString)array[j]).GetLength());
						g.PreviousSize = g.PayloadSize;
						g.PayloadSize = payloadSize;
						break;
					}
					case byte.MaxValue:
					{
						Token2 ptg = array[j].ResolveSelf(f, e);
						if (ptg == null)
						{
							return null;
						}
						array[j] = ptg;
						if (ptg.PeekByte == 29)
						{
							g.Buffer[g.PreviousSize++] = 4;
							g.Buffer[g.PreviousSize++] = (byte)(ptg == BoolValue.TrueInstance ? 1 : 0);
							g.PreviousSize += 7;
						}
						else if (ptg.PeekByte == 28)
						{
							g.Buffer[g.PreviousSize++] = 16;
							g.Buffer[g.PreviousSize++] = ((ErrorValue)ptg).GetCode();
							g.PreviousSize += 7;
						}
						else
						{
							StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-301433396));
							array[j].AppendTo(f, e, stringBuilder);
							e.AddError(stringBuilder);
							return null;
						}
						break;
					}
					default:
					{
						StringBuilder stringBuilder2 = new StringBuilder(StringTable.GetString(-301433396));
						array[j].AppendTo(f, e, stringBuilder2);
						e.AddError(stringBuilder2);
						return null;
					}
					}
				}
			}
		}
		else
		{
			g.PayloadSize += 15;
			// Newer header: Int32 row count, then an Int32 column count taken from row 0, or 0
			// when there are no rows.
			g.PreviousSize += ValueConverter.WriteInt32(g.Buffer, g.PreviousSize, _ptgArrays.Length);
			g.PreviousSize += ValueConverter.WriteInt32(g.Buffer, g.PreviousSize, (_ptgArrays.Length != 0) ? _ptgArrays[0].Length : 0);
			Token2[][] ptgArrays2 = _ptgArrays;
			foreach (Token2[] array2 in ptgArrays2)
			{
				for (int k = 0; k < array2.Length; k++)
				{
					switch (array2[k].PeekByte)
					{
					case 30:
					case 31:
						g.Buffer[g.PreviousSize++] = 0;
						g.PreviousSize += ValueConverter.WriteDouble(g.Buffer, g.PreviousSize, ((NumericExpression)array2[k]).ToDouble());
						break;
					case 28:
						g.Buffer[g.PreviousSize++] = 4;
						g.Buffer[g.PreviousSize++] = ((ErrorValue)array2[k]).GetCode();
						g.PreviousSize += 3;
						break;
					case 29:
						g.Buffer[g.PreviousSize++] = 2;
						g.Buffer[g.PreviousSize++] = (byte)(array2[k] == BoolValue.TrueInstance ? 1 : 0);
						break;
					case 23:
					{
						int payloadSize2 = g.PayloadSize;
						// The string is written into the trailing area. Tag 1 is then stamped on
						// the first byte of its span, and PreviousSize moves to the string's end.
						g.PayloadSize = g.PreviousSize;
						array2[k] = array2[k].ReduceWith(f, e, g);
						g.Buffer[g.PreviousSize] = 1;
						g.PreviousSize = g.PayloadSize;
						g.PayloadSize = payloadSize2;
						break;
					}
					case byte.MaxValue:
					{
						Token2 ptg2 = array2[k].ResolveSelf(f, e);
						if (ptg2 == null)
						{
							return null;
						}
						array2[k] = ptg2;
						if (ptg2.PeekByte == 29)
						{
							g.Buffer[g.PreviousSize++] = 2;
							g.Buffer[g.PreviousSize++] = (byte)(ptg2 == BoolValue.TrueInstance ? 1 : 0);
						}
						else if (ptg2.PeekByte == 28)
						{
							g.Buffer[g.PreviousSize++] = 4;
							g.Buffer[g.PreviousSize++] = ((ErrorValue)ptg2).GetCode();
							g.PreviousSize += 3;
						}
						else
						{
							StringBuilder stringBuilder3 = new StringBuilder(StringTable.GetString(-301433396));
							array2[k].AppendTo(f, e, stringBuilder3);
							e.AddError(stringBuilder3);
							return null;
						}
						break;
					}
					default:
					{
						StringBuilder stringBuilder4 = new StringBuilder(StringTable.GetString(-301433396));
						array2[k].AppendTo(f, e, stringBuilder4);
						e.AddError(stringBuilder4);
						return null;
					}
					}
				}
			}
		}
		return this;
	}

	public override int Index
	{
		get
		{
			return _options;
		}
	}

	public override Token2 FromIndex(int c)
	{
		if (c != 0)
		{
			_options = BitOps.MergeOptions(_options, c);
		}
		return this;
	}

	public override Token2 Reset()
	{
		_options = 0;
		return this;
	}

	/// <summary>
	/// Evaluates each element. A single row, including a 1x1 array, becomes an ArrayRangeView with
	/// the flag false.
	/// </summary>
	public override FormulaValue2 ReduceTo(char[] f, FormulaParser3 e)
	{
		if (_ptgArrays.Length == 1)
		{
			Token2[] array = _ptgArrays[0];
			FormulaValue2[] array2 = new FormulaValue2[array.Length];
			for (int i = 0; i < array2.Length; i++)
			{
				array2[i] = array[i].ReduceTo(f, e);
			}
			return new ArrayRangeView(ValueConverter2.BuildArrayFromRange(array2, 0, array2.Length, NullTypeMarker.NullRef), false, 0, array2.Length, 0, 1, NullTypeMarker.NullRef, ValueKind6.Array, ValueKind4.Array, true);
		}
		// A single column, as in {1;2;3}, is built the same way with the flag true.
		if (_ptgArrays[0].Length == 1)
		{
			FormulaValue2[] array3 = new FormulaValue2[_ptgArrays.Length];
			for (int j = 0; j < array3.Length; j++)
			{
				array3[j] = _ptgArrays[j][0].ReduceTo(f, e);
			}
			return new ArrayRangeView(ValueConverter2.BuildArrayFromRange(array3, 0, array3.Length, NullTypeMarker.NullRef), true, 0, array3.Length, 0, 1, NullTypeMarker.NullRef, ValueKind6.Array, ValueKind4.Array, true);
		}
		// Any other shape becomes a SubMatrixView over one built buffer per row.
		IGridBuffer[] array4 = new IGridBuffer[_ptgArrays.Length];
		for (int k = 0; k < array4.Length; k++)
		{
			Token2[] array5 = _ptgArrays[k];
			FormulaValue2[] array6 = new FormulaValue2[array5.Length];
			for (int l = 0; l < array5.Length; l++)
			{
				array6[l] = array5[l].ReduceTo(f, e);
			}
			array4[k] = ValueConverter2.BuildArrayFromRange(array6, 0, array6.Length, NullTypeMarker.NullRef);
		}
		return new SubMatrixView(new ArrayGroup(array4), ValueKind6.Array, ValueKind4.Array, true);
	}

	/// <summary>
	/// Each element is followed by a comma. The last comma of a row becomes ';' and the final ';'
	/// becomes '}', so rows [1,2],[3] print as {1,2;3}.
	/// </summary>
	public override void AppendTo(char[] f, FormulaParser3 e, StringBuilder g)
	{
		if (_options != 0)
		{
			BitOps.ApplyOptions(_options, g);
		}
		if (_ptgArrays == null || _ptgArrays.Length < 1)
		{
			// Null or empty rows print a fixed table string instead of braces.
			g.Append(StringTable.GetString(-301464405));
			return;
		}
		g.Append('{');
		Token2[][] ptgArrays = _ptgArrays;
		foreach (Token2[] array in ptgArrays)
		{
			foreach (Token2 ptg in array)
			{
				ptg.AppendTo(f, e, g);
				g.Append(',');
			}
			g[g.Length - 1] = ';';
		}
		g[g.Length - 1] = '}';
	}

	public override void AppendTo(StringBuilder g)
	{
		if (_options != 0)
		{
			BitOps.ApplyOptions(_options, g);
		}
		if (_ptgArrays == null || _ptgArrays.Length < 1)
		{
			g.Append(StringTable.GetString(-301464405));
			return;
		}
		g.Append('{');
		Token2[][] ptgArrays = _ptgArrays;
		foreach (Token2[] array in ptgArrays)
		{
			foreach (Token2 ptg in array)
			{
				// Append(object) uses each token's ToString, so this overload needs no parser or
				// source text.
				g.Append(ptg);
				g.Append(',');
			}
			g[g.Length - 1] = ';';
		}
		g[g.Length - 1] = '}';
	}
}
