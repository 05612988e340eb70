/// <summary>
/// Returns a new writer for a tag matching one of four StringTable names, checked in order, or null
/// when none matches.
/// </summary>
internal static class HandlerFactory
{
	public static RecordWriterBase Create(string tag)
	{
		if (tag == StringTable.GetTagName(-510295266))
		{
			return new OpenTypeHeader();
		}
		if (tag == StringTable.GetTagName(-510273892))
		{
			return new ItemTableRecord();
		}
		if (tag == StringTable.GetTagName(-510295317))
		{
			return new Os2Table();
		}
		if (tag == StringTable.GetTagName(-510295312))
		{
			return new DigitalSignatureTable();
		}
		return null;
	}
}
