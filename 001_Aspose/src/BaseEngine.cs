/*
 * Holds descriptive fields for one item with plain get and set access. The one exception is
 * Header, which limits what it stores.
 */
using System;

internal class BaseEngine
{
	private byte[] header;

	private string name;

	private string path;

	private string storage;

	private string extension;

	private string type;

	private long size;

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string Path
	{
		get
		{
			return path;
		}
		set
		{
			path = value;
		}
	}

	public string Storage
	{
		get
		{
			return storage;
		}
		set
		{
			storage = value;
		}
	}

	public string Extension
	{
		get
		{
			return extension;
		}
		set
		{
			extension = value;
		}
	}

	public string Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public byte[] Header
	{
		get
		{
			return header;
		}
		// Null or an array of up to 10 bytes is stored as the same reference. A longer array is
		// replaced by a new 10-byte array holding the first 9 bytes: a 12-byte input keeps bytes
		// 0–8, and byte 9 stays zero.
		set
		{
			byte[] array = new byte[10];
			if (value == null || value.Length <= 10)
			{
				header = value;
				return;
			}
			Array.ConstrainedCopy(value, 0, array, 0, 9);
			header = array;
		}
	}

	public long Size
	{
		get
		{
			return size;
		}
		set
		{
			size = value;
		}
	}
}
