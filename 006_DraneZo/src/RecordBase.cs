/*
 * Base for binary records that carry a uint data length and read their fields from a
 * BinaryStreamReader through the abstract read method. ReadRecord refuses a record whose length is
 * zero before reading it. The static helpers read count-prefixed ushort lists and maps of
 * four-character names to ushort values.
 */
using System;
using System.Collections.Generic;

internal abstract class RecordBase
{
  protected uint dataLength;

  /// <summary>Read struct from reader.</summary>
  /// <param name="reader">Binary reader for read struct from.</param>
  public abstract void __n4deed728285d7e8fddd012cd(BinaryStreamReader reader);

  protected RecordBase(long length) => this.dataLength = (uint) length;

  protected RecordBase(long offset, long length)
  {
    if (length == 0L)
      throw new InvalidOperationException(StringDecoder2.GetString(1580478752));
    // Stores the end position, offset + length; the cast to uint keeps only the low 32 bits of a
    // larger sum.
    this.dataLength = (uint) (offset + length);
  }

  public uint GetLength() => this.dataLength;

  internal static Dictionary<string, long> ReadNameValueMap(int count, BinaryStreamReader reader)
  {
    Dictionary<string, long> dictionary = new Dictionary<string, long>();
    for (int index = 0; index < count; ++index)
    {
      string str = reader.ReadAsciiString(4);
      long num = reader.ReadUInt16();
      // A repeated name makes Dictionary.Add throw ArgumentException, which ends the read.
      dictionary.Add(str, num);
    }
    return dictionary;
  }

  internal static List<ushort> ReadUInt16List(BinaryStreamReader reader)
  {
    // A leading count of 0 yields an empty list.
    ushort num1 = reader.ReadUInt16();
    List<ushort> ushortList = new List<ushort>(num1);
    for (int index = 0; index < num1; ++index)
    {
      ushort num2 = reader.ReadUInt16();
      ushortList.Add(num2);
    }
    return ushortList;
  }

  internal static T ReadRecord<T>(T record, BinaryStreamReader reader) where T : RecordBase
  {
    if (record.GetLength() == 0u)
      throw new InvalidOperationException(StringDecoder2.GetString(1580478752));
    record.__n4deed728285d7e8fddd012cd(reader);
    return record;
  }
}
