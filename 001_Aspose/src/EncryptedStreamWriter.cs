/*
 * Collects written bytes in a stream and pairs that stream with a cipher whose direction is chosen
 * by Configure. In one direction, Buffer runs all collected bytes through the cipher and returns
 * the output. In the other, TryWrite runs a supplied value through the cipher and compares the
 * result with the collected bytes. Configure must come first, because the mode starts false and
 * Buffer throws until Configure(true) has run.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EncryptedStreamWriter : IBinaryChannel
{
	public EncryptedStreamWriter(CipherBase5 cipher, IByteStream stream)
	{
		this.cipher = cipher;
		this.stream = stream;
	}

	[SpecialName]
	public string Label()
	{
		return StringTable.GetString(-301856759) + this.cipher.AlgorithmName() + StringTable.GetString(-301357307) + this.stream.ReadText() + StringTable.GetString(-301355198);
	}

	public void Configure(bool value, CipherParameters parameters)
	{
		this.forSigning = value;
		FlagOperand flagOperand = (FlagOperand)KeyConverter2.ToKey(parameters);
		// The key's flag must match the requested mode: mode true needs the flag set and mode
		// false needs it clear. These checks run after forSigning has already been assigned.
		if (value && !flagOperand.GetFlag())
		{
			throw new CustomException(StringTable.GetString(-301844683));
		}
		if (!value && flagOperand.GetFlag())
		{
			throw new CustomException(StringTable.GetString(-301844727));
		}
		this.Flush();
		this.cipher.Initialize(value, parameters);
	}

	public void WriteByte(byte b)
	{
		this.stream.WriteByte(b);
	}

	public void WriteBytes(byte[] rgb, int ib, int cb)
	{
		this.stream.WriteBytes(rgb, ib, cb);
	}

	/// <summary>
	/// Reports the cipher's Length rather than a stream offset.
	/// </summary>
	public int Position()
	{
		return this.cipher.Length();
	}

	public byte[] Buffer()
	{
		if (!this.forSigning)
		{
			throw new InvalidOperationException(StringTable.GetString(-301856646));
		}
		byte[] array = BinaryHelper.ToArray(this.stream);
		return this.cipher.ProcessBlock(array, 0, array.Length);
	}

	public bool TryWrite(byte[] rgbHash)
	{
		if (this.forSigning)
		{
			throw new InvalidOperationException(StringTable.GetString(-301856700));
		}
		byte[] array = BinaryHelper.ToArray(this.stream);
		try
		{
			byte[] array2 = this.cipher.ProcessBlock(rgbHash, 0, rgbHash.Length);
			// A shorter cipher result is right-aligned into a zeroed buffer of the stored length
			// before comparing, so a 126-byte result against 128 stored bytes lands at offset 2
			// behind two zero bytes.
			if (array2.Length < array.Length)
			{
				byte[] array3 = new byte[array.Length];
				Array.Copy(array2, 0, array3, array3.Length - array2.Length, array2.Length);
				array2 = array3;
			}
			return ArrayCopier.AreEqual(array2, array);
		}
		catch
		{
		}
		return false;
	}

	public void Flush()
	{
		this.stream.Flush();
	}

	private readonly CipherBase5 cipher;

	private readonly IByteStream stream;

	private bool forSigning;
}
