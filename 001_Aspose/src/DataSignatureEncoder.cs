/*
 * Signs and verifies with message recovery, using a cipher engine and a digest. Message bytes
 * stream through WriteByte and WriteBytes into the digest, and the first of them are buffered for
 * embedding. Configure must run first, since it sizes the block and the buffer from the key.
 * Buffer lays out header, embedded message, digest and trailer, then encrypts the block; TryWrite
 * decrypts a signature, checks the same layout and compares the recovered digest and message.
 * Append recovers the embedded message early and keeps its decrypted block for the next TryWrite,
 * while Flush resets the per-message state.
 */
using System;

internal sealed class DataSignatureEncoder : IChunkWriter, IBinaryChannel
{
	private IByteStream digest;
	private CipherBase5 cipher;
	/// <summary>
	/// Holds 188 for an implicit one-byte trailer. Otherwise it holds the digest's index from
	/// NamedColorIndexes, which Buffer writes as two bytes, high byte first.
	/// </summary>
	private int trailer;
	private int keyBits;
	private byte[] block;
	/// <summary>
	/// Holds the first message bytes that fit in the block; Configure fixes its size.
	/// </summary>
	private byte[] messageBuffer;
	/// <summary>
	/// Counts every byte written, even past messageBuffer's capacity. A value above that length
	/// marks a message that is only partly embedded.
	/// </summary>
	private int messageLength;
	private bool fullMessage;
	private byte[] recoveredMessage;
	/// <summary>
	/// Append keeps the signature and its decrypted block here so TryWrite can skip a second
	/// decryption; TryWrite or Flush clears both.
	/// </summary>
	private byte[] preSignature;
	private byte[] preBlock;

	/// <summary>
	/// Unless the trailer is implicit, the digest must have a known index, otherwise
	/// ArgumentException.
	/// </summary>
	public DataSignatureEncoder(CipherBase5 cipherEngine, IByteStream messageDigest, bool implicitTrailer)
	{
		cipher = cipherEngine;
		digest = messageDigest;
		if (implicitTrailer)
		{
			trailer = 188;
			return;
		}
		if (NamedColorIndexes.IsUnknown(messageDigest))
		{
			throw new ArgumentException(StringTable.xjd(-301854886), StringTable.xjd(-301855313));
		}
		trailer = NamedColorIndexes.GetIndex(messageDigest);
	}

	public DataSignatureEncoder(CipherBase5 cipherEngine, IByteStream messageDigest) : this(cipherEngine, messageDigest, false)
	{
	}
	public byte[] Pending()
	{
		return recoveredMessage;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string Label()
	{
		return digest.ReadText() + StringTable.xjd(-301855324);
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		PrimeGroupParameters keyParameters = (PrimeGroupParameters)parameters;
		cipher.Initialize(forSigning, keyParameters);
		keyBits = keyParameters.GetPrime().cjlc();
		// Block length in whole bytes: a 1024-bit key gives 128 and a 1025-bit key gives 129.
		block = new byte[(keyBits + 7) / 8];
		// Capacity leaves room for the digest, the trailer and one header byte. A 128-byte block
		// with a 20-byte digest holds 106 bytes with the implicit trailer and 105 otherwise.
		if (trailer == 188)
		{
			messageBuffer = new byte[block.Length - digest.Position() - 2];
		}
		else
		{
			messageBuffer = new byte[block.Length - digest.Position() - 3];
		}
		Flush();
	}

	/// <summary>
	/// When more was written than fits, only the buffered prefix is compared, and the recovered
	/// message must be at least that long; otherwise the lengths must match exactly. For example, a
	/// capacity of 106 with 110 bytes written compares the first 106 bytes. Every byte is checked,
	/// even after a mismatch.
	/// </summary>
	private bool MatchesRecovered(byte[] buffered, byte[] recovered)
	{
		int num;
		if (messageLength > messageBuffer.Length)
		{
			if (messageBuffer.Length > recovered.Length)
			{
				return false;
			}
			num = messageBuffer.Length;
		}
		else
		{
			if (messageLength != recovered.Length)
			{
				return false;
			}
			num = recovered.Length;
		}
		bool result = true;
		for (int i = 0; i != num; i++)
		{
			if (buffered[i] != recovered[i])
			{
				result = false;
			}
		}
		return result;
	}

	private void ClearBlock(byte[] data)
	{
		Array.Clear(data, 0, data.Length);
	}
	/// <summary>
	/// Decrypts a signature to recover its embedded message before the rest is streamed; format
	/// errors throw PaddingException instead of returning false. The recovered bytes go into the
	/// digest and the buffer, and messageLength is set to their count, so later writes continue
	/// after them.
	/// </summary>
	public void Append(byte[] signature)
	{
		byte[] array = cipher.ProcessBlock(signature, 0, signature.Length);
		if (array.Length < 2)
		{
			throw new PaddingException(StringTable.xjd(-301855346));
		}
		// The top two bits of byte 0 must be 01. Bit 32 is read later to tell a partial message
		// from a full one.
		if ((array[0] & 192 ^ 64) != 0)
		{
			throw new PaddingException(StringTable.xjd(-301855346));
		}
		// In both trailer forms, the last byte's low nibble must be 12.
		if ((array[array.Length - 1] & 15 ^ 12) != 0)
		{
			throw new PaddingException(StringTable.xjd(-301855346));
		}
		int num = 0;
		int num2 = 0;
		// A last byte of 188 is the one-byte trailer. Otherwise the last two bytes must equal the
		// digest's index, or the call throws.
		if ((array[array.Length - 1] & 255 ^ 188) == 0)
		{
			num2 = 1;
		}
		else
		{
			int num3 = (int)(array[array.Length - 2] & 255) << 8 | (int)(array[array.Length - 1] & 255);
			if (NamedColorIndexes.IsUnknown(digest))
			{
				throw new ArgumentException(StringTable.xjd(-301855549));
			}
			if (num3 != NamedColorIndexes.GetIndex(digest))
			{
				throw new System.InvalidOperationException(StringTable.xjd(-301855706) + num3.ToString());
			}
			num2 = 2;
		}
		// The message starts right after the first byte whose low nibble is 10. Buffer's padding
		// bytes have low nibble 11, so the scan stops at the marker byte, or at byte 0 when there
		// is no padding.
		while (num != array.Length && (array[num] & 15 ^ 10) != 0)
		{
			num++;
		}
		num++;
		// num4 is where the digest begins: block length minus trailer bytes minus digest size. An
		// empty or negative message span throws.
		int num4 = array.Length - num2 - digest.Position();
		if (num4 - num <= 0)
		{
			throw new PaddingException(StringTable.xjd(-301855244));
		}
		if ((array[0] & 32) == 0)
		{
			fullMessage = true;
			recoveredMessage = new byte[num4 - num];
			Array.Copy(array, num, recoveredMessage, 0, recoveredMessage.Length);
		}
		else
		{
			fullMessage = false;
			recoveredMessage = new byte[num4 - num];
			Array.Copy(array, num, recoveredMessage, 0, recoveredMessage.Length);
		}
		preSignature = signature;
		preBlock = array;
		digest.WriteBytes(recoveredMessage, 0, recoveredMessage.Length);
		messageLength = recoveredMessage.Length;
		recoveredMessage.CopyTo(messageBuffer, 0);
	}

	/// <summary>
	/// Every byte goes to the digest. Only bytes that fit in messageBuffer are kept, but
	/// messageLength keeps counting.
	/// </summary>
	public void WriteByte(byte value)
	{
		digest.WriteByte(value);
		if (messageLength < messageBuffer.Length)
		{
			messageBuffer[messageLength] = value;
		}
		messageLength++;
	}

	/// <summary>
	/// Fills the buffer one byte at a time, then hands the rest to the digest in one call and adds
	/// it to the count without buffering it.
	/// </summary>
	public void WriteBytes(byte[] data, int offset, int count)
	{
		while (count > 0 && messageLength < messageBuffer.Length)
		{
			WriteByte(data[offset]);
			offset++;
			count--;
		}
		if (count > 0)
		{
			digest.WriteBytes(data, offset, count);
			messageLength += count;
		}
	}
	public int Position()
	{
		return cipher.Length();
	}

	/// <summary>
	/// Fills the block from the right: trailer at the end, digest before it, then the message, with
	/// padding and the header byte at the front. Afterwards it resets the message state, so each
	/// signature needs its own writes.
	/// </summary>
	public byte[] Buffer()
	{
		int num = digest.Position();
		int num2 = 0;
		int num3 = 0;
		if (trailer == 188)
		{
			num2 = 8;
			num3 = block.Length - num - 1;
			digest.ReadBytes(block, num3);
			block[block.Length - 1] = 188;
		}
		else
		{
			num2 = 16;
			num3 = block.Length - num - 2;
			digest.ReadBytes(block, num3);
			block[block.Length - 2] = (byte)(trailer >> 8);
			block[block.Length - 1] = (byte)trailer;
		}
		int num4 = 0;
		// Counts the bits by which the full message would overflow the key, including digest,
		// trailer and 4 header bits. With a 1024-bit key, a 20-byte digest, the implicit trailer
		// and 110 bytes, the result is 130*8+8+4-1024 = 28, so 106 bytes are embedded with header
		// 96; 106 bytes give -4, so all of them fit with header 64.
		int num5 = (num + messageLength) * 8 + num2 + 4 - keyBits;
		if (num5 > 0)
		{
			int num6 = messageLength - (num5 + 7) / 8;
			num4 = 96;
			num3 -= num6;
			Array.Copy(messageBuffer, 0, block, num3, num6);
		}
		else
		{
			num4 = 64;
			num3 -= messageLength;
			Array.Copy(messageBuffer, 0, block, num3, messageLength);
		}
		// Any room left becomes padding bytes of 187, and the last one is flipped to 186 as the
		// verifier's marker; byte 0 becomes 11 plus the header bits. With no room, byte 0 is 10
		// plus the header bits and is itself the marker.
		if (num3 - 1 > 0)
		{
			for (int i = num3 - 1; i != 0; i--)
			{
				block[i] = 187;
			}
			block[num3 - 1] ^= 1;
			block[0] = 11;
			block[0] |= (byte)num4;
		}
		else
		{
			block[0] = 10;
			block[0] |= (byte)num4;
		}
		byte[] result = cipher.ProcessBlock(block, 0, block.Length);
		messageLength = 0;
		ClearBlock(messageBuffer);
		ClearBlock(block);
		return result;
	}

	/// <summary>
	/// Checks a signature against the streamed message and sets Pending and IsFinal from the
	/// recovered bytes. A bad layout or a mismatch returns false, but a trailer naming another
	/// digest, or a signature that differs from the one given to Append, throws.
	/// </summary>
	public bool TryWrite(byte[] signature)
	{
		byte[] array;
		// Without an earlier Append, the signature is decrypted here, and any exception counts as
		// failure.
		if (preSignature == null)
		{
			try
			{
				array = cipher.ProcessBlock(signature, 0, signature.Length);
			}
			catch (Exception)
			{
				return false;
			}
		}
		else
		{
			if (!ArrayCopier.acro(preSignature, signature))
			{
				throw new System.InvalidOperationException(StringTable.xjd(-301855266));
			}
			array = preBlock;
			preSignature = null;
			preBlock = null;
		}
		if (array.Length < 2)
		{
			return ResetAndFail(array);
		}
		if ((array[0] & 192 ^ 64) != 0)
		{
			return ResetAndFail(array);
		}
		if ((array[array.Length - 1] & 15 ^ 12) != 0)
		{
			return ResetAndFail(array);
		}
		int num = 0;
		int num2 = 0;
		if ((array[array.Length - 1] & 255 ^ 188) == 0)
		{
			num2 = 1;
		}
		else
		{
			int num3 = (int)(array[array.Length - 2] & 255) << 8 | (int)(array[array.Length - 1] & 255);
			if (NamedColorIndexes.IsUnknown(digest))
			{
				throw new ArgumentException(StringTable.xjd(-301855549));
			}
			if (num3 != NamedColorIndexes.GetIndex(digest))
			{
				throw new System.InvalidOperationException(StringTable.xjd(-301855706) + num3.ToString());
			}
			num2 = 2;
		}
		num = 0;
		while (num != array.Length && (array[num] & 15 ^ 10) != 0)
		{
			num++;
		}
		num++;
		byte[] array2 = new byte[digest.Position()];
		int num4 = array.Length - num2 - array2.Length;
		if (num4 - num <= 0)
		{
			return ResetAndFail(array);
		}
		// For a full message, the digest is flushed and then fed the recovered bytes from the
		// block. Streamed input is compared only through MatchesRecovered below.
		if ((array[0] & 32) == 0)
		{
			fullMessage = true;
			// Fails when more bytes were streamed than the block carries.
			if (messageLength > num4 - num)
			{
				return ResetAndFail(array);
			}
			digest.Flush();
			digest.WriteBytes(array, num, num4 - num);
			digest.ReadBytes(array2, 0);
			bool flag = true;
			// XOR with the computed digest leaves only zeros when the bytes match, and every byte
			// is checked.
			for (int i = 0; i != array2.Length; i++)
			{
				array[num4 + i] ^= array2[i];
				if (array[num4 + i] != 0)
				{
					flag = false;
				}
			}
			if (!flag)
			{
				return ResetAndFail(array);
			}
			recoveredMessage = new byte[num4 - num];
			Array.Copy(array, num, recoveredMessage, 0, recoveredMessage.Length);
		}
		else
		{
			fullMessage = false;
			// For a partial message, the digest already holds everything streamed, including any
			// bytes fed by Append, so its output is compared as it is.
			digest.ReadBytes(array2, 0);
			bool flag = true;
			for (int j = 0; j != array2.Length; j++)
			{
				array[num4 + j] ^= array2[j];
				if (array[num4 + j] != 0)
				{
					flag = false;
				}
			}
			if (!flag)
			{
				return ResetAndFail(array);
			}
			recoveredMessage = new byte[num4 - num];
			Array.Copy(array, num, recoveredMessage, 0, recoveredMessage.Length);
		}
		// When anything was streamed, its buffered prefix must match the recovered message.
		if (messageLength != 0 && !MatchesRecovered(messageBuffer, recoveredMessage))
		{
			return ResetAndFail(array);
		}
		ClearBlock(messageBuffer);
		ClearBlock(array);
		messageLength = 0;
		return true;
	}
	/// <summary>
	/// Flushes the digest and resets the counters and flags. It wipes the buffered and recovered
	/// bytes and any block kept by Append, and Configure calls it before first use.
	/// </summary>
	public void Flush()
	{
		digest.Flush();
		messageLength = 0;
		ClearBlock(messageBuffer);
		if (recoveredMessage != null)
		{
			ClearBlock(recoveredMessage);
		}
		recoveredMessage = null;
		fullMessage = false;
		if (preSignature != null)
		{
			preSignature = null;
			ClearBlock(preBlock);
			preBlock = null;
		}
	}
	/// <summary>
	/// Every failed check in TryWrite ends here, which wipes the buffered message and the decrypted
	/// block before returning false.
	/// </summary>
	private bool ResetAndFail(byte[] data)
	{
		messageLength = 0;
		ClearBlock(messageBuffer);
		ClearBlock(data);
		return false;
	}

	public bool IsFinal()
	{
		return fullMessage;
	}
}
