/*
 * Writes and reads a BoolState as one of two keywords from the resource table. WriteValue picks
 * the keyword from the state's bool conversion and returns the writer position taken before
 * writing, or 0 when anyTypesAllowed is false. ParseValue skips whitespace, matches either
 * keyword, sets Value and consumes the keyword; any other text, or an object of the wrong type,
 * becomes a ParseException.
 */
using System;

internal sealed partial class BoolState : DocumentBase, IDocument, IBoolValue, IValueObject
{
	private sealed class BoolFormatter : ContentSerializerBase
	{
		public long WriteValue(OutputWriter cb, IValueObject obj, bool anyTypesAllowed)
		{
			long num = 0L;
			BoolState state = (BoolState)obj;
			if (anyTypesAllowed)
			{
				num = cb.GetPosition();
			}
			if ((bool)state)
			{
				cb.Write(ResourceLookup.GetString(488265037));
			}
			else
			{
				cb.Write(ResourceLookup.GetString(488282282));
			}
			return num;
		}

		public void ParseValue(InputReader pr, ref IValueObject obj)
		{
			BoolState state = null;
			pr.SkipWhitespace();
			try
			{
				state = (BoolState)obj;
				if (pr.StartsWith(ResourceLookup.GetString(488265037)))
				{
					state.Value = true;
					// Consumes the four characters of the matched keyword into a buffer that is
					// then discarded.
					pr.Read(new char[4], 0, 4);
				}
				else if (pr.StartsWith(ResourceLookup.GetString(488282282)))
				{
					state.Value = false;
					pr.Read(new char[5], 0, 5);
				}
				else
				{
					throw new ParseException();
				}
			}
			catch (InvalidCastException ex)
			{
				throw new ParseException(ex.Message);
			}
		}
	}
}
