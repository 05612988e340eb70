/*
 * Parses a byte buffer through a fixed list of child matchers and builds each match into a
 * NamedValue5 and a stack of numbers. Each child reports back through Accept, which copies the
 * child's text or value into current and tags it with a FormatFlags context. Numeric matches are
 * also pushed onto the stack. The constructor does not create current or the stack; ResetState or
 * the setters supply them before Accept can use them.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class CalcVisitor : ParentBase, IStackHolder
{
	/// <summary>
	/// The value being built. A name set by an operator match stays in place while later matches
	/// fill in the value and context.
	/// </summary>
	private NamedValue5 current;
	private Stack<double> stack;

	public CalcVisitor(BufferState buffer, ParentBase parent, bool allowMarkup, bool strictMarkup) : base(buffer, parent)
	{
		// One end sequence and nine start sequences, stored as the ASCII bytes of decoded strings.
		endSequences = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711127))
		};
		startSequences = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580668665)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471043)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471061)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471188)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471202)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470122)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470140)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470110)),
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470096))
		};
		// Order matters: ResetState casts the child at index 0 to OperatorToken, so it has to stay
		// first.
		var children = new List<ByteMatcher>();
		children.Add(new OperatorToken(this, buffer.GetBytes()));
		children.Add(new AsciiFilter(buffer, this));
		children.Add(new BlockScanner(this, buffer.GetBytes()));
		children.Add(new BracketScanner(this, buffer.GetBytes()));
		children.Add(new StringLiteralParser(this, buffer.GetBytes()));
		children.Add(new MetricsScanner(buffer, this));
		children.Add(new AsciiTextCollector(this, buffer.GetBytes()));
		children.Add(new NumericTokenReader(this, buffer.GetBytes()));
		// The markup handler is added only when allowMarkup is true, and strictMarkup is passed to
		// it unchanged.
		if (allowMarkup)
		{
			children.Add(new AsciiMarkupHandler(buffer, this, strictMarkup));
		}
		children.Add(new RegexTextCollector(this, buffer.GetBytes()));
		SetChildren(children.ToArray());
	}

	public NamedValue5 GetCurrent()
	{
		return current;
	}

	public void SetCurrent(NamedValue5 value)
	{
		current = value;
	}

	public Stack<double> GetStack()
	{
		return stack;
	}

	public void SetStack(Stack<double> value)
	{
		stack = value;
	}

	public override void ResetState()
	{
		// Fresh objects are created rather than cleared, so a NamedValue5 or stack handed out
		// earlier by the getters is left as it was.
		current = new NamedValue5();
		stack = new Stack<double>();
		((OperatorToken)GetChildren()[0]).SetEnabled(true);
		base.ResetState();
	}

	protected override void AdvanceIndex(int index)
	{
		base.AdvanceIndex(index);
	}

	public override void Accept(object item)
	{
		if (item is OperatorToken operatorToken)
		{
			current.SetName(operatorToken.GetCurrentText());
		}
		else if (item is AsciiTextCollector asciiText)
		{
			current.SetValue(asciiText.GetText());
			current.SetContext(FormatFlags.Text);
		}
		else if (item is StringLiteralParser literal)
		{
			current.SetValue(literal.GetText());
			current.SetContext(FormatFlags.Text);
		}
		else if (item is RegexTextCollector regexText)
		{
			current.SetValue(regexText.GetText());
			current.SetContext(FormatFlags.Text);
		}
		else if (item is BlockScanner block)
		{
			current.SetValue(block.GetText());
			current.SetContext(FormatFlags.Block);
		}
		else if (item is BracketScanner bracket)
		{
			current.SetValue(bracket.GetText());
			current.SetContext(FormatFlags.Block);
		}
		else if (item is NumericTokenReader number)
		{
			current.SetValue(number.GetParsedValue());
			current.SetContext(FormatFlags.Number);
			GetStack().Push(number.GetParsedValue());
			// current's name comes from the most recent OperatorToken match, so this checks
			// whether the number follows that one decoded operator.
			if (current.GetName() == StringDecoder2.GetString(1580470863))
			{
				// The double is truncated toward zero, so 12.7 sets a limit of 12.
				GetDescriptor().SetLimit((int)number.GetParsedValue());
			}
		}
		else if (item is MetricsScanner metrics)
		{
			current.SetValue(metrics.GetMetrics());
			current.SetContext(FormatFlags.Metrics);
		}
		else if (item is AsciiMarkupHandler markup)
		{
			current.SetValue(markup.GetHandler2());
			current.SetContext(FormatFlags.Handler);
		}
		else if (item is AsciiFilter filter)
		{
			current.SetValue(filter.GetOutput());
			current.SetContext(FormatFlags.Filter);
		}
		// Every item, recognised or not, is still passed to the base class after current is
		// updated.
		base.Accept(item);
	}
}
