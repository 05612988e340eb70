namespace Aspose.Cells;
internal sealed class EncryptedDocument : DocumentBase
{
	private static readonly int[] suiteCodes = new int[7] { 52396, 49207, 49205, 52397, 170, 178, 144 };

	protected readonly IByteBuffer document;

	/// <summary>
	/// Identity and key are paired into one buffer and passed to the buffer constructor.
	/// </summary>
	public EncryptedDocument(KeyCombiner combiner, byte[] identity, byte[] key)
		: this(combiner, (IByteBuffer)new CipherKeyPair(identity, key))
	{
	}

	public EncryptedDocument(KeyCombiner combiner, IByteBuffer buffer)
		: base(combiner)
	{
		document = buffer;
	}

	protected override CellFill[] GetEntries()
	{
		return CellFill.arcj.ardi();
	}

	protected override int[] GetIndexes()
	{
		return BinaryHelper3.bhlu(adgz(), suiteCodes);
	}

	/// <summary>
	/// Returns the buffer given to the constructor.
	/// </summary>
	public override IByteBuffer GetDocument()
	{
		return document;
	}

	public override IBindable GetContent()
	{
		// Content is never available here, and every call throws with code 80.
		throw new ShortCodeException((short)80);
	}
}
