using System.Text;

/// <summary>
/// Pattern node for a parenthesised expression, which writes itself as the single byte 21 that
/// PeekByte also reports. flagBits packs open flags into its low 16 bits and close flags into its
/// high 16 bits. Resolve counts the output size and ReduceWith writes the bytes, so both must
/// process the flags in the same order: inner node first, then open flags, then close flags.
/// </summary>
internal sealed class ParenthesizedToken : PatternNodeBase
{
	public ParenthesizedToken()
	{
	}

	public override byte PeekByte()
	{
		return 21;
	}

	public override ValueKind6 Peek()
	{
		return innerNode.Peek();
	}

	protected override ForwardingExpression CreateMatch()
	{
		return ForwardingExpression.CreateConstant();
	}

	internal void SetOpenFlags(int flags)
	{
		// Overwrites the whole field, so it must run before SetCloseFlags, which only ORs bits in.
		flagBits = flags;
	}

	internal void SetCloseFlags(int flags)
	{
		flagBits |= flags << 16;
	}

	private int GetOpenFlags()
	{
		return flagBits & 0xFFFF;
	}

	private int GetCloseFlags()
	{
		if (flagBits < 0)
		{
			// Bit 15 of the close flags lands in the sign bit. The mask drops it and the OR puts
			// it back. Example: close flags 0x8001 make flagBits negative, which yields 1 | 32768
			// = 0x8001.
			return 32768 | ((flagBits & 0x7FFF0000) >> 16);
		}
		return (flagBits & 0x7FFF0000) >> 16;
	}

	public override string GetText()
	{
		return StringTable.xjd(-301452728);
	}

	public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
	{
		// A null inner result is passed straight up, and no flags or size are recorded.
		innerNode = innerNode.Resolve(chars, parser, buffer);
		if (innerNode == null)
		{
			return null;
		}
		int flags = GetOpenFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, buffer);
		}
		flags = GetCloseFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, buffer);
		}
		// Reserves the one byte that ReduceWith later fills with 21.
		buffer.PayloadSize++;
		return this;
	}

	public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
	{
		innerNode = innerNode.ReduceWith(chars, parser, buffer);
		if (innerNode == null)
		{
			return null;
		}
		int flags = GetOpenFlags();
		if (flags != 0)
		{
			// The extra arguments 2 and 4 separate open flags from close flags in the written
			// form.
			BitOps.awxg(flags, buffer, 2);
		}
		flags = GetCloseFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, buffer, 4);
		}
		buffer.Buffer[buffer.PayloadSize++] = 21;
		return this;
	}

	public override void AppendTo(char[] chars, FormulaParser3 parser, StringBuilder builder)
	{
		int flags = GetOpenFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, builder);
		}
		// Open flags go before '(' and close flags before ')'. A null inner node produces empty
		// parentheses.
		builder.Append('(');
		if (innerNode != null)
		{
			innerNode.AppendTo(chars, parser, builder);
		}
		flags = GetCloseFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, builder);
		}
		builder.Append(')');
	}

	public override void AppendTo(StringBuilder builder)
	{
		int flags = GetOpenFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, builder);
		}
		builder.Append('(');
		if (innerNode != null)
		{
			innerNode.AppendTo(builder);
		}
		flags = GetCloseFlags();
		if (flags != 0)
		{
			BitOps.awxg(flags, builder);
		}
		builder.Append(')');
	}
}
