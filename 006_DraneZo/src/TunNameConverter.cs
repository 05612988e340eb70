/*
 * Converts JoinStyle values to their text names and back. ToName maps each member to a decoded
 * string; nonNumeric gives null and any other value throws ArgumentException. The two parsers
 * first switch on the name's length and then compare it with the decoded name for that length.
 * Anything else, including null, returns false with the value set to left.
 */
using System;

internal static class TunNameConverter
{
    public static string ToName(LineStyle6.JoinStyle value)
    {
	switch (value)
	{
	case LineStyle6.JoinStyle.left:
		return StringDecoder2
			.GetString(
			1580699529);
	case LineStyle6.JoinStyle.bottom:
		return StringDecoder2
			.GetString(
			1580671637);
	case LineStyle6.JoinStyle.center:
		return StringDecoder2
			.GetString(	
			1580671622);
	case LineStyle6.JoinStyle.top:
		return StringDecoder2
			.GetString(
			1580671735);
	case LineStyle6.JoinStyle.right:
		return StringDecoder2
			.GetString(
			1580669341);
	case LineStyle6.JoinStyle.numeric:
		return StringDecoder2
			.GetString(
			1580301143);
	case LineStyle6.JoinStyle.nonNumeric:
		// nonNumeric gets no name here, although both parsers still recognise a decoded string for
		// it.
		return null;
	}
	
	throw new ArgumentException(StringDecoder2
		.GetString(
		1580446610));
    }
    
    public static bool TryParse(string name, out LineStyle6.JoinStyle value)
    {
		if (name != null)
		{
			// Switching on length first means at most two string comparisons run; length 10 is the
			// only one tested against two names.
			switch (name.Length)
			{
			case 4:
				if (name == StringDecoder2
					.GetString(
					1580699529))
				{
					value = LineStyle6.JoinStyle.left;
					return true;
				}
				
				// Every failure also sets the out value to left, so callers must check the bool
				// rather than the value.
				value = LineStyle6.JoinStyle.left;
				return false;
			case 3:
				if (name == StringDecoder2
					.GetString(
					1580671637))
				{
					value = LineStyle6.JoinStyle.bottom;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 6:
				if (name == StringDecoder2
					.GetString(
					1580671622))
				{
					value = LineStyle6.JoinStyle.center;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 5:
				if (name == StringDecoder2
					.GetString(
					1580669341))
				{
					value = LineStyle6.JoinStyle.right;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 9:
				if (name == StringDecoder2
					.GetString(
					1580301143))
				{
					value = LineStyle6.JoinStyle.numeric;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 10:
				if (name == StringDecoder2
					.GetString(
					1580666726))
				{
					value = LineStyle6.JoinStyle.nonNumeric;
					return true;
				}
				
				if (name == StringDecoder2
					.GetString(
					1580671735))
				{
					value = LineStyle6.JoinStyle.top;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			}
		}
		
		// Null input and any length not listed reach this fallback.
		value = LineStyle6.JoinStyle.left;
		return false;
    }
    
    public static bool TryParseIgnoreCase(string name, out LineStyle6.JoinStyle value)
    {
		// The name is lowercased with the invariant culture before the same length switch, so it
		// can match only decoded names that are themselves lowercase.
		string lowered = name?
			.ToLowerInvariant();
		
		if (lowered != null)
		{
			switch (lowered.Length)
			{
			case 4:
				if (lowered == StringDecoder2
					.GetString(
					1580699529))
				{
					value = LineStyle6.JoinStyle.left;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 3:
				if (lowered == StringDecoder2
					.GetString(
					1580671637))
				{
					value = LineStyle6.JoinStyle.bottom;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 6:
				if (lowered == StringDecoder2
					.GetString(
					1580671622))
				{
					value = LineStyle6.JoinStyle.center;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 5:
				if (lowered == StringDecoder2
					.GetString(
					1580669341))
				{
					value = LineStyle6.JoinStyle.right;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 9:
				if (lowered == StringDecoder2
					.GetString(
					1580301159))
				{
					value = LineStyle6.JoinStyle.numeric;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			case 10:
				if (lowered == StringDecoder2
					.GetString(
					1580666726))
				{
					value = LineStyle6.JoinStyle.nonNumeric;
					return true;
				}
				
				if (lowered == StringDecoder2
					.GetString(
					1580671735))
				{
					value = LineStyle6.JoinStyle.top;
					return true;
				}
				
				value = LineStyle6.JoinStyle.left;
				return false;
			}
		}
		
		value = LineStyle6.JoinStyle.left;
		return false;
    }
}
