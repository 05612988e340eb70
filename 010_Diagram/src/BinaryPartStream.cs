/*
 * Both constructors hand the base one fixed name and record code; only the first also passes bytes
 * and an offset.
 */
using Aspose.Diagram;

internal sealed class BinaryPartStream : NamedStringRecord
{
	public BinaryPartStream(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448532), 1073742041)
	{
	}

	public BinaryPartStream() : base(StringTable.GetString2(-231448532), 1073742041)
	{
	}
}
