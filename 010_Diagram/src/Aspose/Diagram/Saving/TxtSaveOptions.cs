/*
 * Stores settings for saving as delimited text: the save format, a separator string, an encoding
 * and a flag. Both constructors set the separator from the string table. Readers can take the
 * separator whole or as one character. Setting an encoding also records that it was chosen
 * explicitly.
 */
using System.Diagnostics;
using System.Text;

namespace Aspose.Diagram.Saving
{
	public class TxtSaveOptions : SaveOptions
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string separator;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal bool boolSetting;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Encoding encoding = Encoding.Default;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal bool useDefaultEncoding = true;

		public TxtSaveOptions()
		{
			base.SaveFormat = SaveFileFormat.Csv;
			separator = StringTable.GetString2(-231421945);
		}

		public TxtSaveOptions(SaveFileFormat format)
		{
			SaveFileFormat saveFileFormat = format;
			// Whatever format is passed, SaveFormat ends as Csv, because one branch copies it and
			// the other forces it.
			if (saveFileFormat == SaveFileFormat.Csv)
			{
				base.SaveFormat = format;
				separator = StringTable.GetString2(-231421945);
			}
			else
			{
				base.SaveFormat = SaveFileFormat.Csv;
				separator = StringTable.GetString2(-231421945);
			}
		}

		internal char GetSeparatorChar()
		{
			// Null or empty gives ','. A longer separator gives only its first character, so "ab"
			// yields 'a'.
			if (separator != null && separator.Length >= 1)
			{
				return separator[0];
			}
			return ',';
		}

		internal void SetSeparatorChar(char value)
		{
			// Stores the char as a one-character string, so HasSingleCharSeparator then returns
			// true.
			separator = string.Concat(value);
		}

		internal string GetSeparator()
		{
			return separator;
		}

		internal void SetSeparator(string value)
		{
			separator = value;
		}

		internal bool HasSingleCharSeparator()
		{
			return separator != null && separator.Length == 1;
		}

		internal Encoding GetEncoding()
		{
			return encoding;
		}

		internal void SetEncoding(Encoding value)
		{
			encoding = value;
			// Marks the encoding as explicit even when value equals Encoding.Default.
			useDefaultEncoding = false;
		}

		internal bool GetBoolSetting()
		{
			return boolSetting;
		}

		internal void SetBoolSetting(bool value)
		{
			boolSetting = value;
		}
	}
}
