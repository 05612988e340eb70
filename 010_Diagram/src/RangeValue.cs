/*
 * Wraps one inner record made by a record factory, read either from a byte buffer or created from
 * five integers, and passes 12 to RecordBase. FormatText prefixes the inner record's text and
 * returns an empty string when there is no record. SerializeBytes places the inner bytes after a
 * fixed header.
 */
using System;
using System.Security.Authentication;

internal sealed class RangeValue : RecordBase
{
	public RangeValue(byte[] data, int offset, RecordFactory2 factory) : base(12)
	{
		this.factory = factory;
		// The inner record is read starting at offset + 4.
		this.record = factory.ReadRecord(data, offset + 5 - 1);
	}

	public RangeValue(int first, int second, int third, int fourth, int fifth, RecordFactory factory) : base(12)
	{
		this.factory = factory;
		this.record = factory.CreateTypedRecord(first, second, third, fourth, fifth);
	}

	public override string FormatText(params string[] args)
	{
		if (this.record == null)
		{
			return "";
		}
		return string.Format("{0}{1}", "NanShape:", this.record.FormatText(new string[0]));
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[this.GetLength()];
		array[0] = 112;
		byte[] array2 = this.record.SerializeBytes();
		// The inner bytes, minus their first byte, are copied in from index 5; index 0 holds 112
		// and indices 1 to 4 stay zero. The buffer size comes from GetLength.
		Array.Copy(array2, 1, array, 5, array2.Length - 1);
		return array;
	}

	private RecordBase record;

	private RecordFactory2 factory;
}
