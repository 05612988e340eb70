/*
 * Writes and reads a PercentSerializer value. WriteValue writes '%', the value's string conversion
 * and a suffix from the resource table, and returns the writer position from before the write, or
 * 0 when anyTypesAllowed is false. ParseValue stores as Text the string that ReadUntil returns for
 * the "%" terminator and the line-break set. In both methods a wrong object type becomes a
 * ParseException.
 */
using System;

internal sealed partial class PercentSerializer : DocumentBase, IDocument, IPercentValue, IValueObject
{
	private sealed class PercentFormatter : ContentSerializerBase
	{
		public long WriteValue(OutputWriter cb, IValueObject obj, bool anyTypesAllowed)
		{
			PercentSerializer percent = null;
			long num = 0L;
			try
			{
				percent = (PercentSerializer)obj;
				if (anyTypesAllowed)
				{
					num = cb.GetPosition();
				}
				cb.Write('%' + (string)percent + ResourceLookup.GetString(488306901));
			}
			catch (InvalidCastException ex)
			{
				throw new ParseException(ex.Message);
			}
			return num;
		}

		public void ParseValue(InputReader pr, ref IValueObject obj)
		{
			try
			{
				PercentSerializer percent = (PercentSerializer)obj;
				string text = pr.ReadUntil(new string[1] { "%" }, new string[2] { "\n", "\r" }, false);
				percent.Text = text;
			}
			catch (InvalidCastException ex)
			{
				throw new ParseException(ex.Message);
			}
		}
	}
}
