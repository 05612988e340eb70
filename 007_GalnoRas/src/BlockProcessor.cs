/*
 * Wraps a byte array that it edits in place, alongside a flag and an int copy of the last block
 * written. The constructor sets the flag when any byte lies in 129–191. UpdateHeader rewrites
 * header bytes. WriteBlock toggles the flag for sizes over 100, copies the bytes to the stream and
 * to values, and may switch the GlobalSettings mode.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;

internal sealed class BlockProcessor
{
	private bool flag;

	private byte[] data;

	private int[] values;

	internal BlockProcessor(byte[] bytes)
	{
		for (int i = 0; i < (int)bytes.Length; i++)
		{
			if (bytes[i] > 128 && bytes[i] < 192)
			{
				this.flag = true;
				break;
			}
		}
		this.data = bytes;
	}

	internal void UpdateHeader(int marker, int value, bool primary)
	{
		if ((int)this.data.Length < 16)
		{
			return;
		}
		// Byte 3 is read before the loop below overwrites bytes 0–9 with 3 or 54; swapping the
		// order would compare marker against that fill value.
		if (this.data[3] == marker)
		{
			// The cast keeps only the low 8 bits: value 20 gives 410, which is stored as 154.
			this.data[15] = (byte)this.ComputeSquare(value);
		}
		for (int i = 0; i < 10; i++)
		{
			this.data[i] = (byte)(primary ? 3 : 54);
		}
	}

	internal int ComputeSquare(int value)
	{
		return value * value + 10;
	}

	internal bool WriteBlock(MemoryStream stream, byte[] bytes, int size)
	{
		if (size > 100)
		{
			this.flag = !this.flag;
		}
		if (stream != null && stream.CanWrite)
		{
			stream.Write(bytes, 0, (int)bytes.Length);
		}
		this.values = new int[(int)bytes.Length];
		for (int i = 0; i < (int)bytes.Length; i++)
		{
			this.values[i] = bytes[i];
		}
		if (GlobalSettings.GetMode() == 48)
		{
			GlobalSettings.SetMode(255);
		}
		// size only drives the flag toggle; the whole array is written and copied whatever size
		// says.
		return (int)bytes.Length == 65535;
	}

	internal bool GetFlag()
	{
		return this.flag;
	}

	internal void SetFlag(bool value)
	{
		this.flag = value;
	}

	internal byte[] GetData()
	{
		return this.data;
	}

	internal int[] GetValues()
	{
		return this.values;
	}

	internal void SetValues(int[] newValues)
	{
		this.values = newValues;
	}
}
