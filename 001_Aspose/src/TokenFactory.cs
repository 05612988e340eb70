/// <summary>
/// Wraps a slice of a caller's byte array, given by offset and length, as a formula token, together
/// with a packed flag word. Resolve only adds the slice length to the buffer's PayloadSize, while
/// ReduceWith copies the bytes at that position and advances PayloadSize by the same amount.
/// ReduceTo evaluates the slice in parse-only mode and AppendTo renders it as formula text; both
/// hand their reader to the Configure hook first.
/// </summary>
internal class TokenFactory : VisitableNode2
{
	/// <summary>
	/// Bit 16 is the mark bit used by IsMarked and SetMarked. The first constructor puts the prefix
	/// in the top byte. A value of zero means Resolve, ReduceWith and AppendTo emit no flags.
	/// </summary>
	protected int PackedFlags;

	/// <summary>
	/// The constructors keep the caller's array reference rather than a copy, so later changes to
	/// that array show through.
	/// </summary>
	protected readonly byte[] Bytes;

	protected readonly int Offset;

	protected readonly int Length;

	internal TokenFactory(byte[] data, int offset, int length, int prefix, int first, int second)
	{
		// When both first and second are zero, the word stays 0 and the prefix is dropped; for
		// example, prefix 3 with first = second = 0 gives 0.
		if (second != 0 || first != 0)
		{
			PackedFlags = prefix << 24 | BitOps.Encode(first, second);
		}
		else
		{
			PackedFlags = 0;
		}
		Bytes = data;
		Offset = offset;
		Length = length;
	}

	internal TokenFactory(byte[] data, int offset, int length, int flags)
	{
		Bytes = data;
		Offset = offset;
		Length = length;
		PackedFlags = flags;
	}

	public static TokenFactory Create(byte[] data, int offset, int length)
	{
		return new TokenFactory(data, offset, length, 0, 0, 0);
	}

	public static TokenFactory Create(byte[] data, int offset, int length, int prefix, int first, int second)
	{
		return new TokenFactory(data, offset, length, prefix, first, second);
	}

	public static TokenFactory CreateExtended(byte[] data, int offset, int length, int firstValue, int secondValue)
	{
		return new TokenFactory.ExtendedByteSegment(data, offset, length, firstValue, secondValue, 0, 0, 0);
	}

	public static TokenFactory CreateExtended(byte[] data, int offset, int length, int firstValue, int secondValue, int prefix, int first, int second)
	{
		return new TokenFactory.ExtendedByteSegment(data, offset, length, firstValue, secondValue, prefix, first, second);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override byte PeekByte()
	{
		return Bytes[Offset];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEmpty()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind6 Peek()
	{
		// Classifies the token by its first byte only. The listed codes give Array or Reference,
		// and every other byte gives Value; for example, a first byte of 40 gives Reference.
		switch (Bytes[Offset])
		{
		default:
			return ValueKind6.Value;
		case 1:
		case 2:
		case 96:
		case 97:
		case 98:
		case 99:
		case 100:
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
		case 106:
		case 107:
		case 108:
		case 109:
		case 110:
		case 111:
		case 121:
		case 122:
		case 123:
		case 124:
		case 125:
			return ValueKind6.Array;
		case 15:
		case 17:
		case 24:
		case 25:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 37:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
		case 46:
		case 47:
		case 57:
		case 58:
		case 59:
		case 60:
		case 61:
			return ValueKind6.Reference;
		}
	}

	public override Token2 Accept(PassThroughFilter filter)
	{
		// Only a filter at level 0 acts on this token; at any other level the token passes through
		// unchanged.
		if (filter.Level == 0)
		{
			return filter.Apply(this);
		}
		return this;
	}

	public override Token2 Resolve(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		if (PackedFlags != 0)
		{
			BitOps.Encode(PackedFlags, buffer);
		}
		// Counts the bytes without copying them, matching the amount ReduceWith later adds.
		buffer.PayloadSize += Length;
		return this;
	}

	public override Token2 ReduceWith(char[] formula, FormulaParser3 parser, FrameBuffer buffer)
	{
		if (PackedFlags != 0)
		{
			// Unlike Resolve, this passes the prefix from the top byte to the encoder.
			BitOps.Encode(PackedFlags, buffer, PackedFlags >> 24);
		}
		// Copies to the current PayloadSize, so buffer.Buffer needs room for Length bytes there;
		// otherwise Array.Copy throws.
		System.Array.Copy(Bytes, Offset, buffer.Buffer, buffer.PayloadSize, Length);
		buffer.PayloadSize += Length;
		return this;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Index()
	{
		return PackedFlags;
	}

	public override Token2 FromIndex(int value)
	{
		if (value != 0)
		{
			// A value of zero leaves the flags as they are.
			PackedFlags = BitOps.Merge(PackedFlags, value);
		}
		return this;
	}

	public override Token2 Reset()
	{
		PackedFlags = 0;
		return this;
	}

	protected virtual void Configure(FormulaTokenReader reader)
	{
	}

	public override FormulaValue2 ReduceTo(char[] formula, FormulaParser3 parser)
	{
		// Parse-only options, with a context built from the worksheet when one is present and from
		// the workbook otherwise.
		Aspose.Cells.CalculationOptions options = new Aspose.Cells.CalculationOptions();
		options.ParseOnly = true;
		EvalContext3 context;
		if (parser.Worksheet != null)
		{
			context = new EvalContext3(parser.Worksheet, CalcTarget.Formula, options);
		}
		else
		{
			context = new EvalContext3(parser.Workbook, CalcTarget.Formula, options);
		}
		try
		{
			FormulaTokenReader reader = context.GetReader();
			// The third argument is the end index (Offset + Length), not a count.
			reader.WriteBytes(Bytes, Offset, Offset + Length);
			Configure(reader);
			FormulaValue2 result = FormulaParser.Evaluate(context, reader, false);
			return result;
		}
		finally
		{
			// Runs even when evaluation throws, so the context is always disposed.
			context.Dispose();
		}
	}

	public override void AppendTo(char[] formula, FormulaParser3 parser, System.Text.StringBuilder builder)
	{
		if (PackedFlags != 0)
		{
			BitOps.Encode(PackedFlags, builder);
		}
		FormatOptions options;
		if (parser.Worksheet != null)
		{
			options = new FormatOptions(parser.Worksheet, CellFlags2.None);
		}
		else
		{
			options = new FormatOptions(parser.Workbook, CellFlags2.None);
		}
		Configure(options.Load(Bytes, Offset, Offset + Length));
		int length = builder.Length;
		options.WriteTo(builder);
		// Removes only a leading '=' from the newly appended text, leaving earlier builder content
		// untouched.
		if (builder[length] == '=')
		{
			builder.Remove(length, 1);
		}
	}

	public override void AppendTo(System.Text.StringBuilder builder)
	{
		if (PackedFlags != 0)
		{
			BitOps.Encode(PackedFlags, builder);
		}
		// Writes the slice as a start-end range followed by '|'; for example, offset 4 with length
		// 6 gives 4-10|.
		builder.Append(StringTable.Get(-301433568));
		builder.Append(NumberFormatter.FormatInt(Offset));
		builder.Append('-');
		builder.Append(NumberFormatter.FormatInt(Offset + Length));
		builder.Append('|');
	}

	internal bool IsMarked()
	{
		return (PackedFlags & 0x10000) != 0;
	}

	internal void SetMarked(bool marked)
	{
		if (marked)
		{
			// 65536 is the bit IsMarked tests, and -65537 clears only that bit.
			PackedFlags |= 65536;
		}
		else
		{
			PackedFlags &= -65537;
		}
	}

	/// <summary>
	/// Adds two integers, fixed at construction, on top of the base slice and flags. Both
	/// CreateExtended overloads build this type.
	/// </summary>
	private sealed class ExtendedByteSegment : TokenFactory
	{
		private readonly int firstValue;

		private readonly int secondValue;

		internal ExtendedByteSegment(byte[] data, int offset, int length, int firstValue, int secondValue, int prefix, int first, int second)
			: base(data, offset, length, prefix, first, second)
		{
			this.firstValue = firstValue;
			this.secondValue = secondValue;
		}

		internal ExtendedByteSegment(byte[] data, int offset, int length, int firstValue, int secondValue, int flags)
			: base(data, offset, length, flags)
		{
			this.firstValue = firstValue;
			this.secondValue = secondValue;
		}
	}
}
