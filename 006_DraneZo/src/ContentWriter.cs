/// <summary>
/// Wraps a byte array as a tagged table whose header records the tag and the array's length. The
/// protected Write overloads let subclasses patch values at absolute offsets through one
/// BufferWriter. Each call seeks before writing, so writes may come in any order.
/// </summary>
internal class ContentWriter
{
	public TableRecord5 Header;

	public byte[] Data;

	private BufferWriter writer;

	public ContentWriter(string tag, byte[] data)
	{
		Header = new TableRecord5();
		Header.Tag = tag;
		Header.Length = (uint)data.Length;
		Data = data;
		writer = new BufferWriter(data);
	}

	protected void Write(int offset, int value)
	{
		writer.SetPosition(offset);
		writer.WriteInt32(value);
	}

	protected void Write(int offset, uint value)
	{
		writer.SetPosition(offset);
		writer.WriteUInt32(value);
	}

	protected void Write(int offset, short value)
	{
		writer.SetPosition(offset);
		writer.WriteInt16(value);
	}

	protected void WriteUShort(int offset, ushort value)
	{
		writer.SetPosition(offset);
		writer.WriteUInt16(value);
	}

	protected void Write(int offset, byte value)
	{
		writer.SetPosition(offset);
		writer.WriteByte(value);
	}
}
