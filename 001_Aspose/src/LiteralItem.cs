/*
 * Writes its raw bytes through the writer unchanged; asking for its length throws a DataType
 * CellsException.
 */
using Aspose.Cells;



internal sealed class LiteralItem : ChildNode
{
	internal byte[] data;

	internal LiteralItem()
	{
		this.data = null;
	}

	internal override int ByteLength()
	{
		throw new CellsException(ExceptionType.DataType, StringTable.xjd(-301320116));
	}

	internal override void WriteBody(NumberCodec writer)
	{
		writer.bgtt(ByteSequence2.Wrap(this.data));
	}
}
