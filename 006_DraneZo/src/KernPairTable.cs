/*
 * Holds glyph-pair kerning values read from a font's binary data into a ChartSeriesAdapter keyed
 * by left and right SymbolKey. LoadFrom reads a subtable count and then walks each subtable,
 * taking pairs from the ones it supports and skipping the rest. GetKerningPairs calls Load()
 * before returning the map. The copy method replaces this table's pairs with a copy of another
 * KernPairTable's pairs.
 */
using System.Collections.Generic;

#nullable enable
internal sealed class KernPairTable : DataBlock7
{
  private ChartSeriesAdapter kerningPairs;

  internal KernPairTable(ComponentRegistry3 registry, OpenTypeFont font)
    : base(registry, font)
  {
    this.kerningPairs = new ChartSeriesAdapter(this.GetContainer().cesm());
  }

  public static string GetTableName() => StringDecoder2.GetString(1580674452);

  public ChartSeriesAdapter GetKerningPairs()
  {
    this.Load();
    return this.kerningPairs;
  }

  internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
  {
    base.__n4deed728285d7e8fddd012cd(reader);
  }

  internal override void LoadFrom(BigEndianReader reader)
  {
    base.LoadFrom(reader);
    // Replaced here so that a repeated load starts from an empty map rather than adding to pairs
    // from an earlier load.
    this.kerningPairs = new ChartSeriesAdapter(this.GetContainer().cesm());
    reader.Seek(this.GetLength());
    reader.ReadUInt16();
    ushort tableCount = reader.ReadUInt16();
    for (var tableIndex = 0; tableIndex < (int) tableCount; ++tableIndex)
    {
      reader.ReadUInt16();
      ushort subtableLength = reader.ReadUInt16();
      ushort coverage = reader.ReadUInt16();
      // Pairs are read only when the high byte of coverage is 0; other subtables are skipped
      // using the length given in their header.
      if (((int) coverage & 65280 /*0xFF00*/) >> 8 == 0)
      {
        // The three words after the pair count are read and discarded. Each pair then takes six
        // bytes: the left and right glyph as unsigned 16-bit values and the kerning value as a
        // signed 16-bit value.
        ushort pairCount = reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        for (var pairIndex = 0; pairIndex < (int) pairCount; ++pairIndex)
        {
          ushort left = reader.ReadUInt16();
          ushort right = reader.ReadUInt16();
          short value = reader.ReadShort();
          this.kerningPairs.SetPairValue(new SymbolKey((int) left), new SymbolKey((int) right), (int) value);
        }
      }
      else
      {
        // The 6 subtracts the three header words already read, so a subtable length of 20 skips
        // (20 - 6) / 2 = 7 words.
        for (var skipIndex = 0; skipIndex < ((int) subtableLength - 6) / 2; ++skipIndex)
          reader.ReadUInt16();
      }
    }
  }

  internal override void __n13c259144b9684caed529411(DataBlock7 source)
  {
    if (source == null)
      return;
    if (!(source is KernPairTable other))
      throw ExceptionHelper2.ajoh(typeof (CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { KernPairTable.GetTableName() }));
    // The target is cleared before copying, so pairs that are not in the source are lost. Each row
    // dictionary is rebuilt, so the two tables share no row dictionaries. A null source returns
    // earlier and leaves this table unchanged.
    EntryTable target = this.kerningPairs.pairs;
    EntryTable sourcePairs = other.GetKerningPairs().pairs;
    target.Clear();
    foreach (int key1 in sourcePairs.Keys)
    {
      Dictionary<int, ColorStop2> row = sourcePairs[key1];
      Dictionary<int, ColorStop2> copy = new Dictionary<int, ColorStop2>();
      foreach (int key2 in row.Keys)
        copy.Add(key2, row[key2]);
      target.Add(key1, copy);
    }
  }
}
