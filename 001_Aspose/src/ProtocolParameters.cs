/*
 * Holds a version number, two lists of byte chunks, a key block and a MAC block, and writes some
 * of them out as tagged, length-prefixed records. CopyFrom deep-copies another instance's byte
 * arrays. WriteBlocks and WriteExtraChunks emit records from the current field values, so any
 * field set after a copy is written as it stands.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ProtocolParameters
{
	private ushort version = 14;

	private ArrayList chunks;

	private ArrayList extraChunks;

	private byte[] keyData;

	private byte[] macData;

	internal List<byte[]> RawBlocks;

	internal ProtocolParameters()
	{
	}

	internal ushort GetVersion()
	{
		return version;
	}

	internal void SetVersion(ushort value)
	{
		version = value;
	}

	internal ArrayList GetChunks()
	{
		return chunks;
	}

	internal void SetChunks(ArrayList value)
	{
		chunks = value;
	}

	internal ArrayList GetExtraChunks()
	{
		// The extra chunk list is created on first access, so this getter never returns null.
		if (extraChunks == null)
		{
			extraChunks = new ArrayList();
		}
		return extraChunks;
	}

	internal byte[] GetKeyData()
	{
		return keyData;
	}

	internal void SetKeyData(byte[] value)
	{
		keyData = value;
	}

	internal byte[] GetMacData()
	{
		return macData;
	}

	internal void SetMacData(byte[] value)
	{
		macData = value;
	}

	internal void CopyFrom(ProtocolParameters other)
	{
		version = other.version;
		// Null or empty lists, a null keyData and a null or empty macData are skipped, which
		// leaves this instance's current value in place; RawBlocks is never copied.
		if (other.chunks != null && other.chunks.Count != 0)
		{
			chunks = new ArrayList();
			for (int i = 0; i < other.chunks.Count; i++)
			{
				byte[] array = (byte[])other.chunks[i];
				byte[] array2 = new byte[array.Length];
				Array.Copy(array, array2, array.Length);
				chunks.Add(array2);
			}
		}
		if (other.keyData != null)
		{
			keyData = new byte[other.keyData.Length];
			Array.Copy(other.keyData, keyData, other.keyData.Length);
		}
		if (other.extraChunks != null && other.extraChunks.Count > 0)
		{
			extraChunks = new ArrayList();
			for (int j = 0; j < other.extraChunks.Count; j++)
			{
				byte[] array3 = (byte[])other.extraChunks[j];
				byte[] array4 = new byte[array3.Length];
				Array.Copy(array3, array4, array3.Length);
				extraChunks.Add(array4);
			}
		}
		if (other.macData != null && other.macData.Length != 0)
		{
			macData = new byte[other.macData.Length];
			Array.Copy(other.macData, macData, macData.Length);
		}
	}

	internal void WriteBlocks(BinaryStreamWriter writer)
	{
		// Each block is a 431 or 444 tag, then a 16-bit length, then the bytes: a 16-byte key
		// writes 431, then 16, then the 16 bytes.
		writer.WriteTruncatedShort(431);
		if (keyData == null)
		{
			// A missing block is written as length 2 followed by a zero 16-bit value.
			writer.WriteTruncatedShort(2);
			writer.WriteTruncatedShort(0);
		}
		else
		{
			writer.WriteShort((short)keyData.Length);
			writer.WriteBytes(keyData);
		}
		writer.WriteTruncatedShort(444);
		if (macData == null)
		{
			writer.WriteTruncatedShort(2);
			writer.WriteTruncatedShort(0);
			return;
		}
		writer.WriteShort((short)macData.Length);
		writer.WriteBytes(macData);
	}

	internal void WriteExtraChunks(BinaryStreamWriter writer)
	{
		if (extraChunks != null && extraChunks.Count > 0)
		{
			for (int i = 0; i < extraChunks.Count; i++)
			{
				// Each extra chunk gets its own 2148 tag and length; a null or empty list writes
				// nothing.
				writer.WriteTruncatedShort(2148);
				byte[] array = (byte[])extraChunks[i];
				writer.WriteShort((short)array.Length);
				writer.WriteBytes(array);
			}
		}
	}
}
