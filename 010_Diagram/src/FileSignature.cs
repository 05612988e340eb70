/*
 * Named string record built either from bytes and a map size or empty, with a fixed name, a fixed
 * code and record type 123.
 */
using Aspose.Diagram;

internal sealed class FileSignature : NamedStringRecord
{
	// Constructors
	public FileSignature(byte[] data, int mapSize)
		: base(data, mapSize, StringTable.GetString2(-231465001), 1073741963)
	{
	}

	public FileSignature()
		: base(StringTable.GetString2(-231465001), 1073741963)
	{
	}

	// Functions
	protected override byte GetRecordType()
	{
		return 123;
	}
}
