/*
 * Recognises a token that starts with 'B' or 'b', or with the character 'ด', and hands each case
 * to a helper with its own letter pair and code. For any other start, it reports a span whose
 * length comes from CharSkipper.
 */
using System.Text;

internal sealed class NumberTokenizer : BaseFormatter
{
	public NumberTokenizer()
	{
	}

	public override int ParseToken(char[] chars, int start, int end, int flags, StringBuilder builder)
	{
		char current = chars[start];
		if (current == 'B' || current == 'b')
		{
			return FormatOutcome.ardj(uqf(chars, start, end, 'b', 'y'), 285212672);
		}
		if (current == 'ด')
		{
			return FormatOutcome.ardj(uqe(chars, start, end, 'ด', 'M'), 301989888);
		}
		return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
	}

	public override int ParseRest(char[] chars, int start, int end, int flags, StringBuilder builder)
	{
		return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
	}
}
