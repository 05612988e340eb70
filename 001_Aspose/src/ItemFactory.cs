/*
 * A block transform that reports version tag 3. Each block engine is a Deflater over an
 * ArrayBuffer wrapping a buffer of the requested size.
 */
using System.Runtime.CompilerServices;

internal sealed class ItemFactory : BlockTransformBase
{
	public ItemFactory(CryptoFactory2 cryptoFactory, EcDomain domain)
		: base(cryptoFactory, domain)
	{
	}

	protected override IEncodedInteger CreateBlockEngine(int size)
	{
		return new Deflater((IPrimeGenerator)new ArrayBuffer(BufferFactory.Create(size)));
	}

	[SpecialName]
	protected override short GetVersionTag()
	{
		return 3;
	}
}
