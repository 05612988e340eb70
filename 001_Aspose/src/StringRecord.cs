/*
 * Builds a record of type 2109 whose buffer is 9 bytes plus two per source-name character. The
 * source type byte sits at offset 4, and the name follows it.
 */
using Aspose.Cells;

internal sealed class StringRecord : RecordBase
{
	internal StringRecord(ConnectionDetails details)
	{
		recordType = 2109;
		int num = 9 + ((null != details.sourceName) ? (details.sourceName.Length * 2) : 0);
		data = new byte[num];
		int num2 = 4;
		data[num2] = details.sourceType;
		num2++;
		num2 = BinaryRecordCodec.WriteNullableString(data, num2, details.sourceName);
	}
}
