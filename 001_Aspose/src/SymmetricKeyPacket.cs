/// <summary>
/// A wrapper tagged SymmetricKeyEncrypted; the one-argument constructor passes isNew as false, and
/// the parameterless one passes a null source.
/// </summary>
internal sealed class SymmetricKeyPacket : ContextWrapper
{
	public SymmetricKeyPacket(BlockSource source) : this(source, default(bool))
	{
	}

	public SymmetricKeyPacket(BlockSource source, bool isNew) : base(source, BlockKey.SymmetricKeyEncrypted, isNew)
	{
	}

	public SymmetricKeyPacket() : base(null, BlockKey.SymmetricKeyEncrypted)
	{
	}
}
