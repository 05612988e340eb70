/*
 * Filter built from an expression string: the constructor tokenizes it once, and Execute parses
 * the stored tokens against the operand stack on each call.
 */
using System;

internal sealed class TransformFilter : ValidatedArgumentBase
{
	private readonly IEventSink5[] tokens;

	public TransformFilter(string expression)
	{
		// Both null and empty input throw ArgumentNullException.
		if (expression == null || expression == string.Empty)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581139970));
		}
		tokens = ExpressionParser2.Tokenize(expression);
	}

	public override void Execute(OperandStack stack)
	{
		StackValue[] values = ExpressionParser2.Parse(tokens, stack);
	}
}
