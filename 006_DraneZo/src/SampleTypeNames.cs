using System;

// <summary>
// A support/helpers class that provides methods for working with string representation.
// </summary>
internal sealed class SampleTypeNames
{
	/// <summary>
	/// Only these four types have names. Any other value throws NotSupportedException with the
	/// value appended to the message.
	/// </summary>
	public static string ToName(ScalarType type)
	{
		switch (type)
		{
			case ScalarType.UBYTE:
				return StringTable5.Lookup(-844197381);
			case ScalarType.SBYTE:
				return StringTable5.Lookup(-844197527);
			case ScalarType.UINT16:
				return StringTable5.Lookup(-844197442);
			case ScalarType.SINT16:
				return StringTable5.Lookup(-844197507);
		}
		throw new NotSupportedException(StringTable5.Lookup(-844197145) + type);
	}
}
