/*
 * Parses an expression string into a ConstantBase result through a ParserState cursor.
 */
using System;

internal sealed partial class ExpressionParser
{
	private sealed partial class ParserState
	{
		private readonly string text;

		private int position;

		public ParserState(string e)
		{
			text = e;
		}
	}

	public ExpressionParser()
	{
	}

	[ConditionalWrite(true)]
	public static ConstantBase ParseExpression(string e)
	{
		ParserState state = new ParserState(e);
		ConstantBase result = state.Parse();
		state.SkipWhitespace();
		// Anything other than trailing whitespace left after the parse is an error that reports
		// the position, the current character and the whole input.
		if (!state.IsAtEnd())
		{
			throw new FormatException(string.Concat(StringTable.GetString2(-231364308), state.GetPosition(), StringTable.GetString2(-231363907), state.GetCurrentChar(), StringTable.GetString2(-231363958), e, StringTable.GetString2(-231363547)));
		}
		return result;
	}
}
