/*
 * Converts rgc.TextKind to and from text: False and True map to "false" and "true", and Off has no
 * text. Parsing accepts exactly "Off" in the case-sensitive method and any casing in the other; a
 * failed parse returns false with kind set to False.
 */
using System;

namespace DraneZo
{
	internal static class KindConverter3
	{
		public static string ToKindText(rgc.TextKind kind)
		{
			switch (kind)
			{
			case rgc.TextKind.False:
				return "false";
			case rgc.TextKind.True:
				return "true";
			case rgc.TextKind.Off:
				// Off yields null, and neither parser maps null back to Off.
				return null;
			default:
				throw new ArgumentException("Value doesn't represent any item of the ListSeparator enumeration.");
			}
		}

		public static bool TryParseKind(string text, out rgc.TextKind kind)
		{
			if (!(text == "false"))
			{
				if (!(text == "true"))
				{
					if (!(text == "Off"))
					{
						kind = rgc.TextKind.False;
						return false;
					}
					kind = rgc.TextKind.Off;
					return true;
				}
				else
				{
					kind = rgc.TextKind.True;
				}
			}
			else
			{
				kind = rgc.TextKind.False;
			}
			return true;
		}

		public static bool TryParseKindIgnoreCase(string text, out rgc.TextKind kind)
		{
			// Null text throws NullReferenceException here, whereas TryParseKind returns false.
			// ToLower uses the current culture.
			string lowered = text.ToLower();
			if (!(lowered == "false"))
			{
				if (!(lowered == "true"))
				{
					if (!(lowered == "off"))
					{
						kind = rgc.TextKind.False;
						return false;
					}
					kind = rgc.TextKind.Off;
					return true;
				}
				else
				{
					kind = rgc.TextKind.True;
				}
			}
			else
			{
				kind = rgc.TextKind.False;
			}
			return true;
		}
	}
}
