/*
 * Wraps a byte value tagged with BlockKey.UserId. The value is read from a BlockSource, encoded
 * from text through TextCodec2, or taken from an array through ArrayCopier.Copy. Equals and
 * GetHashCode compare the bytes' contents, and WriteContent emits the bytes under the type tag.
 */
using Aspose.Cells;

internal sealed class BinaryKey : BinaryWritable, UserAttribute
{
	public BinaryKey(BlockSource source) : this(source, false)
	{
	}

	public BinaryKey(BlockSource source, bool flag) : base(BlockKey.UserId, flag)
	{
		this.value = source.ReadBytes();
	}

	public BinaryKey(string text) : base(BlockKey.UserId)
	{
		this.value = TextCodec2.GetBytes(text);
	}

	public BinaryKey(byte[] bytes) : base(BlockKey.UserId)
	{
		this.value = ArrayCopier.Copy(bytes);
	}

	public string AsText()
	{
		return TextCodec2.GetString(this.value, 0, this.value.Length);
	}

	public byte[] GetBytes()
	{
		return ArrayCopier.Copy(this.value);
	}

	public override bool Equals(object obj)
	{
		BinaryKey other = obj as BinaryKey;
		return other != null && ArrayCopier.AreEqual(this.value, other.value);
	}

	public override int GetHashCode()
	{
		return ArrayCopier.GetHash(this.value);
	}

	public override void WriteContent(EncodingWriter writer)
	{
		writer.WriteBytes(this.GetTypeTag(), BlockKey.UserId, this.value);
	}

	private readonly byte[] value;
}
