/*
 * Parses bytes by matching one opcode and seven start sequences and handing recognition to three
 * child matchers: numbers, ASCII text and a cipher stream transform. As each child finishes,
 * Accept folds its result into shared state. Numbers are pushed on a stack of doubles, and the
 * first one also becomes the tracker's offset. Text or transformed bytes become the tracker's
 * buffer. The stack, tracker and operand buffer are null until ResetState or the setters create
 * them, so ResetState has to run before matching starts.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ContentParser : ParentBase, IStackHolder
{
	private BufferState3 stateTracker;
	private List<byte> operandBuffer;
	private Stack<double> stack;
	public ContentParser(BufferState p, ParentBase parent) : base(p, parent)
	{
		opcodes = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580571933)) };
		startSequences = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471115)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471106)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471125)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471151)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471137)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471162)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580572005)) };
		ByteMatcher[] nec = new ByteMatcher[] { new NumericTokenReader(this, p.GetBytes()), new AsciiTextCollector(this, p.GetBytes()), new CipherStreamTransform(p, this) };
		SetChildren(nec);
	}
	public Stack<double> GetStack()
	{
		return stack;
	}
	public void SetStack(Stack<double> value)
	{
		stack = value;
	}
	public BufferState3 GetStateTracker()
	{
		return stateTracker;
	}
	public void SetStateTracker(BufferState3 value)
	{
		stateTracker = value;
	}
	public override void ResetState()
	{
		stack = new Stack<double>();
		stateTracker = new BufferState3();
		operandBuffer = new List<byte>();
		base.ResetState();
	}
	protected override byte[] TryMatchStart(int pos, out int offset)
	{
		byte[] result = base.TryMatchStart(pos, out offset);
		if (result != null)
		{
			// If the matched start contains any of the first four start sequences, the tracker is
			// marked Extended. Any other match, including the last three start sequences, marks it
			// Standard.
			if (BinaryHelpers.ContainsPattern(result, Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471115))) || BinaryHelpers.ContainsPattern(result, Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471106))) || BinaryHelpers.ContainsPattern(result, Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471125))) || BinaryHelpers.ContainsPattern(result, Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471151))))
			{
				stateTracker.SetOwner(FilterKind2.Extended);
			}
			else
			{
				stateTracker.SetOwner(FilterKind2.Standard);
			}
		}
		return result;
	}
	protected override void AdvanceIndex(int c)
	{
		// Every consumed byte is copied into the operand buffer before the base class moves the
		// index.
		operandBuffer.Add(input[c]);
		base.AdvanceIndex(c);
	}
	public override void Accept(object node)
	{
		NumericTokenReader number = node as NumericTokenReader;
		if (number != null)
		{
			// The offset is set only while it still equals int.MinValue, so the first number seen
			// after the tracker is created fixes it and later numbers only go on the stack. The
			// int cast truncates, so 12.7 becomes 12.
			if (stateTracker.GetOffset() == int.MinValue)
			{
				stateTracker.SetOffset((int)number.GetParsedValue());
			}
			GetStack().Push(number.GetParsedValue());
		}
		else
		{
			CipherStreamTransform cipher = node as CipherStreamTransform;
			if (cipher != null)
			{
				stateTracker.SetBuffer(cipher.GetResult());
			}
			else
			{
				AsciiTextCollector text = node as AsciiTextCollector;
				if (text != null)
				{
					stateTracker.SetBuffer(Encoding.ASCII.GetBytes(text.GetText()));
				}
			}
		}
		// The base class sees the node only after the stack and tracker have been updated.
		base.Accept(node);
	}
}
