/*
 * Plain record describing a file. The Header setter keeps at most the first 10 bytes of whatever
 * array it is given.
 */
using System;

internal class FileRecord2
{
	public string Name { get; set; }
	public string Path { get; set; }
	public string Storage { get; set; }
	public string Extension { get; set; }

	public string Type { get; set; }

	public byte[] Header
	{
		get
		{
			return this.header;
		}
		set
		{
			// A longer array is copied into a fresh 10-byte array. Null, or an array of 10 bytes
			// or fewer, is stored as the same reference.
			if (value != null && value.Length > 10)
			{
				byte[] array = new byte[10];
				Array.ConstrainedCopy(value, 0, array, 0, 10);
				this.header = array;
				return;
			}
			this.header = value;
		}
	}

	public long Size { get; set; }

	private byte[] header;
}
