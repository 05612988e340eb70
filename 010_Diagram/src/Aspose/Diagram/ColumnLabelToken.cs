/*
 * Formats a cell reference from a row, read as a 16-bit value at offset + 1, and a column byte at
 * offset + 4. The column becomes letters, and the zero-based row is shown one-based through a
 * StringTable format string.
 */
namespace Aspose.Diagram
{
	internal sealed class ColumnLabelToken : RecordBase
	{
		private ShapeTextResolver resolver;
		private int columnIndex;
		private int rowIndex;

		public ColumnLabelToken(byte[] data, int offset, ShapeTextResolver resolver) : base(6)
		{
			this.resolver = resolver;
			this.rowIndex = BinaryConverter.ReadInt16(data, offset + 1);
			this.columnIndex = data[offset + 4];
		}

		public override string FormatText(params string[] args)
		{
			string letters = GetColumnLetters();
			int row = this.rowIndex + 1;
			return string.Format(StringTable.GetString2(-231281018), letters, row);
		}

		/// <summary>
		/// A column below the length N of XyFirstLetters maps to that single letter. Past N, one
		/// StandardLetters letter is repeated. Column N + 1 gives letterIndex 1 and repeat 2, so
		/// the letter at index 1 appears twice.
		/// </summary>
		private string GetColumnLetters()
		{
			string letters = string.Empty;
			if (this.columnIndex < NameTables.ColumnLetterSetB.XyFirstLetters.Length)
			{
				letters = NameTables.ColumnLetterSetB.XyFirstLetters[this.columnIndex].ToString();
			}
			else
			{
				int letterIndex = this.columnIndex % NameTables.ColumnLetterSetB.XyFirstLetters.Length;
				int repeat = this.columnIndex / NameTables.ColumnLetterSetB.XyFirstLetters.Length + 1;
				for (int i = 0; i < repeat; i += 1)
				{
					letters += NameTables.ColumnLetterSetB.StandardLetters[letterIndex].ToString();
				}
			}
			return letters;
		}
	}
}
