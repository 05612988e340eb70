/*
 * Handles the format token at chars[index], scanning forward or backward. The å/y pair is wrapped
 * with one constant and the t/h pair with another: going forward through uqe, going backward
 * through uqf. The remaining letters go to uqh or uqg. Any other character reports the span
 * CharSkipper.bbrx skips, measured from index.
 */
using System.Text;

internal sealed class DayFormatter : BaseFormatter {
	public override int ParseForward(char[] chars, int index, int end, int flags, StringBuilder builder)
	{
		switch (chars[index])
		{
		case 'å':
			return FormatOutcome.ardj(uqe(chars, index, end, 'å', 'y'), 285212672);
		case 't':
			return FormatOutcome.ardj(uqe(chars, index, end, 't', 'h'), 419430400);
		case 'H':
		case 'Y':
		case 'h':
		case 'y':
			return uqh(chars, index, end, flags, builder);
		default:
			return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
		}
	}

	public override int ParseBackward(char[] chars, int index, int end, int flags, StringBuilder builder)
	{
		switch (chars[index])
		{
		case 't':
		case 'å':
			return uqg(chars, index, end, flags, builder);
		case 'Y':
		case 'y':
			return FormatOutcome.ardj(uqf(chars, index, end, 'y', 'å'), 285212672);
		case 'H':
		case 'h':
			return FormatOutcome.ardj(uqf(chars, index, end, 'h', 't'), 419430400);
		default:
			return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
		}
	}
}
