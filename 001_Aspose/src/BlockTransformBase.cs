/*
 * Turns a byte array into output by feeding it through a compressor channel built from the
 * subclass's block engine. A non-null codec must carry the subclass's version tag, or an exception
 * is thrown.
 */
using System;

internal abstract class BlockTransformBase : FactoryBase
{
    public override byte[] Transform(Codec c, byte[] e)
	{
		bool flag = c == null || c.cali() == this.GetVersionTag();
		if (!flag)
		{
			throw new InvalidOperationException(StringTable.xjd(-301378008) + c);
		}
		// With no codec, CreateBlockEngine receives 2 and only the 20 bytes of e from offset 16
		// are written; otherwise the whole array is written. A BinaryFormatException from Buffer
		// is rethrown as ShortCodeException(80).
		int value = (c == null) ? 2 : KeyLength.brki(c.calh());
		IBinaryChannel channel = new DeflateCompressor(this.CreateBlockEngine(value), new ChecksumImpl());
		channel.Configure(true, new CipherAlgorithm(this.adax, adaw.RandomSource()));
		bool flag2 = c == null;
		if (flag2)
		{
			channel.WriteBytes(e, 16, 20);
		}
		else
		{
			channel.WriteBytes(e, 0, e.Length);
		}
		try
		{
			return channel.Buffer();
		}
		catch (BinaryFormatException innerException)
		{
			throw new ShortCodeException(80, innerException);
		}
	}

	protected abstract IEncodedInteger CreateBlockEngine(int c);

	protected abstract short GetVersionTag();

	protected BlockTransformBase(CryptoFactory2 c, FlagOperand e) : base(c, e)
	{
	}
}
