/*
 * Pairs a PixelFormat3 key with a byte array and an Enabled flag, with a deep-copying Duplicate
 * and value equality over Key and Data only. Enabled plays no part in Equals or GetHashCode.
 */
using System;

internal sealed class EncodedValue2
{
	internal PixelFormat3 Key;
	internal byte[] Data;
	internal bool Enabled;

	/// <summary>
	/// Only this constructor sets Enabled to true; the two-argument one leaves it false.
	/// </summary>
	public EncodedValue2()
	{
		Enabled = true;
	}

	public EncodedValue2(PixelFormat3 key, byte[] data)
	{
		Key = key;
		Data = data;
	}

	public bool GetEnabled()
	{
		return Enabled;
	}

	public void SetEnabled(bool value)
	{
		Enabled = value;
	}

	public PixelFormat3 GetKey()
	{
		return Key;
	}

	public void SetKey(PixelFormat3 value)
	{
		Key = value;
	}

	public byte[] GetData()
	{
		return Data;
	}

	public void SetData(byte[] value)
	{
		Data = value;
	}

	/// <summary>
	/// Data is copied into a new array, so changes to the copy's bytes do not reach this instance;
	/// a null Data stays null.
	/// </summary>
	public object Duplicate()
	{
		byte[] array = null;
		if (Data != null)
		{
			array = new byte[Data.Length];
			Array.Copy(Data, array, Data.Length);
		}
		return new EncodedValue2(Key, array)
		{
			Enabled = Enabled
		};
	}

	/// <summary>
	/// The result is 31 * (31 + key hash) + data hash, with 0 for null Data.
	/// </summary>
	public override int GetHashCode()
	{
		int prime = 31;
		int result = 1;
		result = prime * result + Key.GetHashCode();
		result = prime * result + (Data == null ? 0 : Data.GetHashCode());
		return result;
	}

	public override bool Equals(object other)
	{
		if ((object)this == other)
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		if (GetType() != other.GetType())
		{
			return false;
		}
		EncodedValue2 obj = (EncodedValue2)other;
		if (Key != obj.Key)
		{
			return false;
		}
		// Arrays compare by reference here, so a Duplicate with non-null Data is not Equal to its
		// source.
		if (!object.Equals(Data, obj.Data))
		{
			return false;
		}
		return true;
	}
}
