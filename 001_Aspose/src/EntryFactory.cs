/*
 * Supplies BlockTransformBase with a PublicKeySigner over an ArrayBuffer of the requested size,
 * and reports version tag 2.
 */
using System.Runtime.CompilerServices;

internal sealed class EntryFactory : BlockTransformBase
{
	public EntryFactory(CryptoFactory2 factory, BigIntegerKey3 key)
		: base(factory, key)
	{
	}

	protected override IEncodedInteger CreateBlockEngine(int size)
	{
		return new PublicKeySigner(new ArrayBuffer(BufferFactory.blyw(size)));
	}

	[SpecialName]
	protected override short GetVersionTag()
	{
		return 2;
	}
}
