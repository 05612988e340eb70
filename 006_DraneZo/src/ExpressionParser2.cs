/*
 * Turns a text program into a list of stack operations and runs them against an operand stack.
 * Tokenize strips the outer braces and splits the text. It gathers each brace-delimited block into
 * one TransformFilter-backed reference, maps every other word to an operation class by exact name,
 * and otherwise falls back to a literal operand. The operation-array Parse then lets each
 * operation act, in order, on one shared OperandStack and returns what is left. The string
 * overloads just chain these two steps.
 */
using System.Collections.Generic;

internal sealed class ExpressionParser2
{
	/// <summary>
	/// These are the characters Tokenize splits on. Words inside a block are joined back together
	/// with a decoded string before the block is wrapped.
	/// </summary>
	private static readonly char[] separators;

	/// <summary>
	/// Starts from a new, empty OperandStack, so the result holds only what the program itself
	/// leaves.
	/// </summary>
	public static StackValue[] Parse(string text)
	{
		return Parse(Tokenize(text), new OperandStack());
	}

	/// <summary>
	/// Runs on a stack supplied by the caller, so values already on it are visible to the program
	/// and its final state stays in that same stack object.
	/// </summary>
	public static StackValue[] Parse(string text, OperandStack stack)
	{
		return Parse(Tokenize(text), stack);
	}

	public static IEventSink5[] Tokenize(string text)
	{
		List<IEventSink5> list = new List<IEventSink5>();
		int depth = 0;
		string block = string.Empty;
		// Two decoded substitutions are applied to the raw text before any trimming or splitting,
		// so they also change text inside blocks.
		text = text.Replace(StringDecoder2.GetString(1580711058), StringDecoder2.GetString(1581140387)).Replace(StringDecoder2.GetString(1580711842), StringDecoder2.GetString(1580383115));
		text = text.Trim();
		// Trimming braces from both ends keeps a program wrapped as a whole block from being
		// gathered as one nested block. Trim removes every brace at each end, not just one.
		string[] tokens = text.Trim(new char[2] { '{', '}' }).Split(separators);
		for (int i = 0; i < tokens.Length; i++)
		{
			string token = tokens[i];
			if (token == string.Empty)
			{
				continue;
			}
			// A word starting with a brace opens a block or nests one level deeper. depth counts
			// the blocks still open, and block collects their text.
			if (token[0] == '{')
			{
				depth++;
				// Only nested openings get a leading separator, so the outermost block text starts
				// directly with its brace.
				if (depth > 1)
				{
					block += StringDecoder2.GetString(1580706615);
				}
				block += token;
				// A word such as {x} opens and closes at once and leaves depth unchanged. At depth
				// 0 it is emitted straight away as a block of its own.
				if (token[token.Length - 1] == '}')
				{
					depth--;
					if (depth == 0)
					{
						list.Add(new TargetReference(new TransformFilter(block)));
						block = string.Empty;
					}
				}
				continue;
			}
			// Inside a block every word is appended instead of being interpreted. A closing brace
			// at the end of a word lowers depth, and the block is emitted only when depth returns
			// to zero. Example: the words {a, b and c} move depth to 1, 1 and 0 and yield one
			// block built from all three.
			if (depth != 0)
			{
				block = block + StringDecoder2.GetString(1580706615) + token;
				if (token[token.Length - 1] == '}')
				{
					depth--;
					if (depth == 0)
					{
						list.Add(new TargetReference(new TransformFilter(block)));
						// The buffer is cleared once the whole block has been emitted.
						block = string.Empty;
					}
				}
				continue;
			}
			// Recognition first branches on word length, then on one character whose position
			// depends on the length, and then compares exactly with a decoded name. A word that
			// matches no name leaves item null.
			IEventSink5 item = null;
			switch (token.Length)
			{
			case 0:
				continue;
			case 1:
				// A stray closing brace at depth 0 is dropped. A lone opening brace never gets
				// here because it is handled earlier as a block start.
				if (token[0] == '{' || token[0] == '}')
				{
					continue;
				}
				break;
			case 2:
				switch (token[0])
				{
				case 'e':
					if (token == StringDecoder2.GetString(1580571927))
					{
						item = new OperatorEvaluator();
					}
					break;
				case 'g':
					if (token == StringDecoder2.GetString(1580317667))
					{
						item = new GreaterOrEqualOperator();
					}
					else if (token == StringDecoder2.GetString(1580224108))
					{
						item = new GreaterOrEqualInstruction();
					}
					break;
				case 'i':
					if (token == StringDecoder2.GetString(1580222593))
					{
						item = new ConditionalInstruction();
					}
					break;
				case 'l':
					if (token == StringDecoder2.GetString(1580631209))
					{
						item = new NaturalLogOperation();
					}
					else if (token == StringDecoder2.GetString(1580631219))
					{
						item = new LessThanOperation();
					}
					else if (token == StringDecoder2.GetString(1580226004))
					{
						item = new LessOrEqualOperation();
					}
					break;
				case 'n':
					if (token == StringDecoder2.GetString(1580631999))
					{
						item = new NotEvaluator();
					}
					break;
				case 'o':
					if (token == StringDecoder2.GetString(1580631674))
					{
						item = new OrOperation();
					}
					break;
				}
				break;
			case 3:
				// Three-letter words are told apart by their last character.
				switch (token[2])
				{
				case 'b':
					if (token == StringDecoder2.GetString(1580666349))
					{
						item = new SubtractOperator();
					}
					break;
				case 'd':
					if (token == StringDecoder2.GetString(1580571993))
					{
						item = new AddOperator();
					}
					else if (token == StringDecoder2.GetString(1580385072))
					{
						item = new ModuloOperation();
					}
					else if (token == StringDecoder2.GetString(1580571975))
					{
						item = new AndOperation();
					}
					break;
				case 'g':
					if (token == StringDecoder2.GetString(1580571915))
					{
						item = new NegateOperator();
					}
					else if (token == StringDecoder2.GetString(1580435878))
					{
						item = new Log10Instruction();
					}
					break;
				case 'i':
					if (token == StringDecoder2.GetString(1580235534))
					{
						item = new PopToStack();
					}
					break;
				case 'l':
					if (token == StringDecoder2.GetString(1580662557))
					{
						item = new MultiplyOperator();
					}
					break;
				case 'n':
					if (token == StringDecoder2.GetString(1580652546))
					{
						item = new SinOperator();
					}
					break;
				case 'p':
					if (token == StringDecoder2.GetString(1580221367))
					{
						item = new ExponentOperator();
					}
					else if (token == StringDecoder2.GetString(1580473778))
					{
						item = new StackCleaner();
					}
					else if (token == StringDecoder2.GetString(1580571933))
					{
						item = new DuplicateTopOperator();
					}
					break;
				case 'r':
					if (token == StringDecoder2.GetString(1580235566))
					{
						item = new StackTransfer();
					}
					else if (token == StringDecoder2.GetString(1580454554))
					{
						item = new XorOperator();
					}
					break;
				case 's':
					if (token == StringDecoder2.GetString(1580572017))
					{
						item = new AbsoluteValueOperator();
					}
					else if (token == StringDecoder2.GetString(1580648217))
					{
						item = new CosOperation();
					}
					break;
				case 't':
					if (token == StringDecoder2.GetString(1580571987))
					{
						item = new NotOperator();
					}
					break;
				case 'v':
					if (token == StringDecoder2.GetString(1580719891))
					{
						item = new DivideOperation();
					}
					break;
				}
				break;
			case 4:
				switch (token[0])
				{
				case 'a':
					if (token == StringDecoder2.GetString(1580232775))
					{
						item = new Atan2Operation();
					}
					break;
				case 'c':
					if (token == StringDecoder2.GetString(1580454527))
					{
						item = new StackDuplicator();
					}
					break;
				case 'e':
					if (token == StringDecoder2.GetString(1580571956))
					{
						item = new StackSwapOperation();
					}
					break;
				case 'i':
					if (token == StringDecoder2.GetString(1580222685))
					{
						item = new DivideOperation3();
					}
					break;
				case 'r':
					if (token == StringDecoder2.GetString(1580572105))
					{
						item = new RotateOperation();
					}
					break;
				case 's':
					if (token == StringDecoder2.GetString(1580571939))
					{
						item = new SqrtOperator();
					}
					break;
				case 't':
					if (token == StringDecoder2.GetString(1580669102))
					{
						item = new TruePushOperator();
					}
					break;
				}
				break;
			case 5:
				// Five-letter words are told apart by their second character.
				switch (token[1])
				{
				case 'a':
					if (token == StringDecoder2.GetString(1580717535))
					{
						item = new FalsePushOperator();
					}
					break;
				case 'l':
					if (token == StringDecoder2.GetString(1580223626))
					{
						item = new FloorOperator2();
					}
					break;
				case 'n':
					if (token == StringDecoder2.GetString(1580710985))
					{
						item = new IndexOperator();
					}
					break;
				case 'o':
					if (token == StringDecoder2.GetString(1580454572))
					{
						item = new RoundOperation();
					}
					break;
				}
				break;
			case 6:
				if (token == StringDecoder2.GetString(1580569228))
				{
					item = new ConditionalJump();
				}
				break;
			case 7:
				if (token == StringDecoder2.GetString(1580233511))
				{
					item = new CeilingOperator();
				}
				break;
			case 8:
				switch (token[0])
				{
				case 'b':
					if (token == StringDecoder2.GetString(1580232918))
					{
						item = new ShiftInstruction();
					}
					break;
				case 't':
					if (token == StringDecoder2.GetString(1581233182))
					{
						item = new TruncateOperator();
					}
					break;
				}
				break;
			}
			// Any word with no matching operation becomes a LiteralOperand that holds the raw
			// word.
			if (item == null)
			{
				item = new LiteralOperand(token);
			}
			list.Add(item);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Runs the operations in array order against one stack, so each one sees the results of those
	/// before it. Null entries are skipped.
	/// </summary>
	public static StackValue[] Parse(IEventSink5[] operations, OperandStack stack)
	{
		for (int i = 0; i < operations.Length; i++)
		{
			IEventSink5 operation = operations[i];
			if (operation != null)
			{
				operation.__n89f8defa740ab4e6c546777a(stack);
			}
		}
		return stack.CopyToArray();
	}
}
