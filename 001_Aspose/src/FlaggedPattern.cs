/*
 * Wraps an inner token together with a flag byte and passes most operations on to that token. Peek
 * maps bits 0x70 of the flag to a header/footer kind. Resolve, ResolveSelf and ReduceWith set the
 * parser's maxOperandCount to the flag byte during the inner call and set it back to 255
 * afterwards. When the inner call returns a non-null result, they replace Inner with it and return
 * this wrapper, so the wrapper stays in the tree while its inner token changes.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;

internal sealed class FlaggedPattern : VisitableNode2
{
	/// <summary>
	/// Handed to the parser as maxOperandCount while the inner token resolves, and read by Peek.
	/// </summary>
	private readonly byte flags;

	internal Token2 Inner;

	public FlaggedPattern(byte flags, Token2 inner)
	{
		this.flags = flags;
		Inner = inner;
	}

	[SpecialName]
	public override byte PeekByte()
	{
		return flags;
	}

	[SpecialName]
	public override ValueKind6 Peek()
	{
		// Only bits 0x70 count: 0x35 masks to 48 and gives HEADER_FOOTER_EVEN, 0x60 or 0x70 give
		// HEADER_FOOTER_FIRST, and anything else gives HEADER_FOOTER.
		return (flags & 0x70) switch
		{
			32 => ValueKind6.HEADER_FOOTER_EVEN, 
			48 => ValueKind6.HEADER_FOOTER_EVEN, 
			96 => ValueKind6.HEADER_FOOTER_FIRST, 
			112 => ValueKind6.HEADER_FOOTER_FIRST, 
			_ => ValueKind6.HEADER_FOOTER, 
		};
	}

	[SpecialName]
	public override bool IsTerminal()
	{
		return Inner.IsTerminal();
	}

	[SpecialName]
	public override bool CanContinue()
	{
		return Inner.CanContinue();
	}

	[SpecialName]
	public override bool IsEmpty()
	{
		// Returns true whatever Inner holds.
		return true;
	}

	public override bool ReportError(Token2 token, FormulaParser3 parser)
	{
		return Inner.ReportError(token, parser);
	}

	[SpecialName]
	public override int Index()
	{
		return Inner.Index();
	}

	/// <summary>
	/// FromIndex, Reset and Accept swap in the inner token's result and return the wrapper itself.
	/// </summary>
	public override Token2 FromIndex(int index)
	{
		Inner = Inner.FromIndex(index);
		return this;
	}

	public override Token2 Reset()
	{
		Inner = Inner.Reset();
		return this;
	}

	public override void AppendTo(StringBuilder builder)
	{
		Inner.AppendTo(builder);
	}

	public override void AppendTo(char[] chars, FormulaParser3 parser, StringBuilder builder)
	{
		Inner.AppendTo(chars, parser, builder);
	}

	public override Token2 Accept(PassThroughFilter filter)
	{
		Inner = Inner.Accept(filter);
		return this;
	}

	public override Token2 ResolveSelf(char[] chars, FormulaParser3 parser)
	{
		// There is no try/finally, so the reset to 255 runs only when the inner call returns.
		parser.maxOperandCount = flags;
		Token2 result = Inner.ResolveSelf(chars, parser);
		parser.maxOperandCount = byte.MaxValue;
		// A null result is passed up and leaves Inner unchanged.
		if (result == null)
		{
			return null;
		}
		Inner = result;
		return this;
	}

	public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
	{
		parser.maxOperandCount = flags;
		Token2 result = Inner.Resolve(chars, parser, buffer);
		parser.maxOperandCount = byte.MaxValue;
		if (result == null)
		{
			return null;
		}
		Inner = result;
		return this;
	}

	public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer buffer)
	{
		parser.maxOperandCount = flags;
		Token2 result = Inner.ReduceWith(chars, parser, buffer);
		parser.maxOperandCount = byte.MaxValue;
		if (result == null)
		{
			return null;
		}
		Inner = result;
		return this;
	}

	public override FormulaValue2 ReduceTo(char[] chars, FormulaParser3 parser)
	{
		// Unlike the three resolving methods, ReduceTo leaves maxOperandCount alone.
		return Inner.ReduceTo(chars, parser);
	}
}
