/*
 * Holds a fixed key and uses the cipher owned by its lookup key's owner to turn 32 bytes of input
 * into a payload and a 32-byte tag.
 */
using System;

internal sealed class EncryptionKeyHolder : KeyHolderBase
{
	internal readonly byte[] KeyBytes;

	internal EncryptionKeyHolder(LookupKey lookupKey, byte[] keyBytes)
		: base(false, lookupKey)
	{
		// The key bytes are required; null throws right away instead of failing later in WrapKey.
		KeyBytes = keyBytes ?? throw new ArgumentNullException(StringTable.Get(-301849299));
	}

	internal byte[] GetKey()
	{
		return KeyBytes;
	}

	internal System.Tuple<byte[], byte[]> WrapKey(byte[] data)
	{
		// Only inputs of exactly 32 bytes are accepted.
		if (data.Length != 32)
		{
			throw new ArgumentException(StringTable.Get(-301849188), StringTable.Get(-301849261));
		}
		SecretBoxCipher cipher = GetLookupKey().Owner().GetCipher();
		// The payload size comes from the cipher, while the tag buffer is always 32 bytes; both
		// are filled by OpenBlock from offset 0 and returned as a pair.
		byte[] payload = new byte[cipher.GetPayloadSize()];
		byte[] tag = new byte[32];
		cipher.OpenBlock(GetKey(), data, payload, 0, tag, 0);
		return System.Tuple.Create(payload, tag);
	}
}
