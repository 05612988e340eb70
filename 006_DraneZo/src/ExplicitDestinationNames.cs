/*
 * Converts between ExplicitDestinationType values and their names, which are fetched from the
 * string table. Parsing first narrows the candidates by name length and by one character at a
 * fixed position, then confirms the match with a full string comparison.
 */
using System;
using DraneZo.Annotations;

internal sealed class ExplicitDestinationNames
{
	public static string ToDestinationName(ExplicitDestinationType type)
	{
		switch (type)
		{
		// Any value outside the eight listed cases throws NotSupportedException.
		default:
			throw new NotSupportedException(StringTable5.Lookup(-844185876));
		case ExplicitDestinationType.XYZ:
			return StringTable5.Lookup(-844185964);
		case ExplicitDestinationType.Fit:
			return StringTable5.Lookup(-845047444);
		case ExplicitDestinationType.FitH:
			return StringTable5.Lookup(-844185958);
		case ExplicitDestinationType.FitV:
			return StringTable5.Lookup(-844185937);
		case ExplicitDestinationType.FitR:
			return StringTable5.Lookup(-844185932);
		case ExplicitDestinationType.FitB:
			return StringTable5.Lookup(-844185927);
		case ExplicitDestinationType.FitBH:
			return StringTable5.Lookup(-844185778);
		case ExplicitDestinationType.FitBV:
			return StringTable5.Lookup(-844185774);
		}
	}

	public static ExplicitDestinationType ParseDestinationType(string name)
	{
		if (name != null)
		{
			int length = name.Length;
			// The length and a single character only choose which name to compare against. The
			// full equality check still decides the match, so a name that passes the first test
			// but fails the comparison falls through.
			switch (length)
			{
			case 3:
				switch (name[0])
				{
				case 'F':
					if (!(name == StringTable5.Lookup(-845047444)))
					{
						break;
					}
					return ExplicitDestinationType.Fit;
				case 'X':
					if (!(name == StringTable5.Lookup(-844185964)))
					{
						break;
					}
					return ExplicitDestinationType.XYZ;
				}
				break;
			case 4:
				switch (name[3])
				{
				case 'H':
					if (!(name == StringTable5.Lookup(-844185958)))
					{
						break;
					}
					return ExplicitDestinationType.FitH;
				case 'V':
					if (!(name == StringTable5.Lookup(-844185937)))
					{
						break;
					}
					return ExplicitDestinationType.FitV;
				case 'R':
					if (!(name == StringTable5.Lookup(-844185932)))
					{
						break;
					}
					return ExplicitDestinationType.FitR;
				case 'B':
					if (!(name == StringTable5.Lookup(-844185927)))
					{
						break;
					}
					return ExplicitDestinationType.FitB;
				}
				break;
			case 5:
				switch (name[4])
				{
				case 'H':
					if (!(name == StringTable5.Lookup(-844185778)))
					{
						break;
					}
					return ExplicitDestinationType.FitBH;
				case 'V':
					if (!(name == StringTable5.Lookup(-844185774)))
					{
						break;
					}
					return ExplicitDestinationType.FitBV;
				}
				break;
			}
		}
		// A null name, an unknown length or a failed comparison all yield Fit instead of an
		// exception. This differs from ToDestinationName, which throws on an unknown value.
		return ExplicitDestinationType.Fit;
	}
}
