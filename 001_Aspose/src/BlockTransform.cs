/*
 * Digests a byte array with key parameters that the constructor takes from the database's bqey
 * context. Digest fills an array of vkz() bytes through vkw, using the input and the database's
 * CompressedBlob payload. Size reports vky().
 */
using System.Runtime.CompilerServices;

internal sealed class BlockTransform : IDigestProvider
{
	private KeyParameters keyParameters;

	private readonly DataBase dataBase;

	public BlockTransform(DataBase c)
	{
		dataBase = c;
		Initialize(dataBase.bqey());
	}

	private void Initialize(ReaderContext c)
	{
		keyParameters = c.bztj();
	}

	public byte[] Digest(byte[] c)
	{
		byte[] array = new byte[keyParameters.vkz()];
		keyParameters.vkw(array, c, ((CompressedBlob)(object)dataBase).payload);
		return array;
	}

	[SpecialName]
	public int Size()
	{
		return keyParameters.vky();
	}
}
