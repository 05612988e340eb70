/// <summary>
/// Consumes every remaining byte of the reader and returns a new ValueLoader holding none of them.
/// </summary>
internal sealed class ValueLoader : NameBase3
{
	public static ValueLoader Load(BinaryDataReader2 reader)
	{
		ValueLoader loader = new ValueLoader();
		while (!reader.IsAtEnd())
		{
			BinaryDataReader2.ReadByte(reader.GetBuffer());
		}
		return loader;
	}
}
