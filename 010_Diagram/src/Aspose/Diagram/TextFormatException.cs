/*
 * A NamedStringRecord with a fixed string-table name and a constant code. It is built either from
 * a buffer at an offset or with no data.
 */
namespace Aspose.Diagram
{
	internal sealed class TextFormatException : NamedStringRecord
	{
		public TextFormatException(byte[] data, int offset)
			: base(data, offset, StringTable.GetString2(-231434150), 1073741964)
		{
		}

		public TextFormatException()
			: base(StringTable.GetString2(-231434150), 1073741964)
		{
		}
	}
}
