/*
 * Scans date format tokens one character at a time in either direction. The j/y and t/d letter
 * groups go to uqf or uqh, and any other run of characters is skipped as a whole.
 */
namespace Aspose.Cells;

internal sealed class DateTokenParser : BaseFormatter
{
	public DateTokenParser()
	{
	}

	public override int ParseForward(char[] chars, int index, int end, int state, System.Text.StringBuilder builder)
	{
		char c = chars[index];
		switch (c)
		{
		case 'J':
		case 'j':
			// FormatOutcome.ardj combines uqf's result with a code that differs between the j and
			// t groups.
			return FormatOutcome.ardj(uqf(chars, index, end, 'j', 'y'), 285212672);
		case 'T':
		case 't':
			return FormatOutcome.ardj(uqf(chars, index, end, 't', 'd'), 318767104);
		case 'D':
		case 'Y':
		case 'd':
		case 'y':
			return uqh(chars, index, end, state, builder);
		default:
			return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
		}
	}

	/// <summary>
	/// Mirrors ParseForward with the roles swapped: y and d go to uqf with J and T as partners,
	/// while J and T go to uqh.
	/// </summary>
	public override int ParseBackward(char[] chars, int index, int end, int state, System.Text.StringBuilder builder)
	{
		char c = chars[index];
		switch (c)
		{
		case 'Y':
		case 'y':
			return FormatOutcome.ardj(uqf(chars, index, end, 'y', 'J'), 285212672);
		case 'D':
		case 'd':
			return FormatOutcome.ardj(uqf(chars, index, end, 'd', 'T'), 318767104);
		case 'J':
		case 'T':
		case 'j':
		case 't':
			return uqh(chars, index, end, state, builder);
		default:
			return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
		}
	}
}
