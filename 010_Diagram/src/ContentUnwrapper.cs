/*
 * Returns null unless the reader holds exactly one MetafileData record; otherwise drops that
 * record's first 22 bytes and returns what ImageFormatDetector.ReadWmfWithHeader makes of the
 * rest.
 */
using System;

internal sealed class ContentUnwrapper
{
	private ContentUnwrapper()
	{
	}

	public static byte[] ExtractContent(VsdReader reader)
	{
		if (reader.GetRecordCount() != 1)
		{
			return null;
		}
		MetafileRecord record = reader.GetRecord(0);
		if (record.GetRecordType() != RecordType.MetafileData)
		{
			return null;
		}
		byte[] content = new byte[record.GetData().Length - 22];
		Array.Copy(record.GetData(), 22, content, 0, content.Length);
		return ImageFormatDetector.ReadWmfWithHeader(content);
	}
}
