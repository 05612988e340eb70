/// <summary>
/// Calls ReadByte on the reader's buffer until IsAtEnd is true, ignoring each result, then returns
/// a new ContentReader.
/// </summary>
internal sealed class ContentReader : NameBase3
{
	public static ContentReader Read(BinaryDataReader2 reader)
	{
		ContentReader result = new ContentReader();
		while (!reader.IsAtEnd())
		{
			BinaryDataReader2.ReadByte(reader.GetBuffer());
		}
		return result;
	}
}
