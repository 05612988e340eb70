/*
 * Converts between ExplicitDestinationType values and strings fetched from StringTable, using the
 * same table key for each value in both directions. ToName throws on a value it does not know,
 * while FromName never throws and maps anything it does not recognise to Fit.
 */
using System;
using DraneZo.Annotations;

internal sealed class DestinationNames
{
	public static string ToName(ExplicitDestinationType destinationType)
	{
		switch (destinationType)
		{
		case ExplicitDestinationType.XYZ:
			return StringTable.bcuv(516502837);
		case ExplicitDestinationType.Fit:
			return StringTable.bcuv(516297959);
		case ExplicitDestinationType.FitH:
			return StringTable.bcuv(516502843);
		case ExplicitDestinationType.FitV:
			return StringTable.bcuv(516502784);
		case ExplicitDestinationType.FitR:
			return StringTable.bcuv(516502805);
		case ExplicitDestinationType.FitB:
			return StringTable.bcuv(516502810);
		case ExplicitDestinationType.FitBH:
			return StringTable.bcuv(516502895);
		case ExplicitDestinationType.FitBV:
			return StringTable.bcuv(516502899);
		default:
			// Any value outside the eight cases, such as an arbitrary integer cast to the enum,
			// throws here instead of returning a name.
			throw new NotSupportedException(StringTable.bcuv(516503245));
		}
	}

	public static ExplicitDestinationType FromName(string destinationType)
	{
		if (destinationType != null)
		{
			int length = destinationType.Length;
			// The length and one character narrow the candidates so that at most one full
			// comparison runs. Length 3 is split on the first character, length 4 on the last and
			// length 5 on the fifth. For example, a four-character input ending in 'R' is compared
			// only with the FitR entry.
			switch (length)
			{
			case 3:
				switch (destinationType[0])
				{
				case 'F':
					// String == compares ordinally and is case-sensitive, so a name that differs
					// only in letter case does not match.
					if (destinationType == StringTable.bcuv(516297959))
					{
						return ExplicitDestinationType.Fit;
					}
					break;
				case 'X':
					if (destinationType == StringTable.bcuv(516502837))
					{
						return ExplicitDestinationType.XYZ;
					}
					break;
				}
				break;
			case 4:
				switch (destinationType[3])
				{
				case 'B':
					if (destinationType == StringTable.bcuv(516502810))
					{
						return ExplicitDestinationType.FitB;
					}
					break;
				case 'H':
					if (destinationType == StringTable.bcuv(516502843))
					{
						return ExplicitDestinationType.FitH;
					}
					break;
				case 'R':
					if (destinationType == StringTable.bcuv(516502805))
					{
						return ExplicitDestinationType.FitR;
					}
					break;
				case 'V':
					if (destinationType == StringTable.bcuv(516502784))
					{
						return ExplicitDestinationType.FitV;
					}
					break;
				}
				break;
			case 5:
				switch (destinationType[4])
				{
				case 'H':
					if (destinationType == StringTable.bcuv(516502895))
					{
						return ExplicitDestinationType.FitBH;
					}
					break;
				case 'V':
					if (destinationType == StringTable.bcuv(516502899))
					{
						return ExplicitDestinationType.FitBV;
					}
					break;
				}
				break;
			}
		}
		// This is reached for null, for a length other than 3 to 5, or when the character test or
		// the full comparison fails, so an unrecognised name silently becomes Fit.
		return ExplicitDestinationType.Fit;
	}
}
