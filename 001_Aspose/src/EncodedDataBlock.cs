/*
 * Holds an int index, a KeyBlob3 header, a FormatPreset table and a jagged array of byte rows.
 * Read builds one from a binary stream. Equals and GetHashCode compare all four parts, and the
 * rows are compared by content, not by reference. Payload chains those same four parts, in the
 * same order, through HashBuilder to produce bytes.
 */
using System.IO;

#nullable disable
internal sealed class EncodedDataBlock : IPayloadHolder
{
  private readonly int index;
  private readonly KeyBlob3 header;
  private readonly FormatPreset table;
  private readonly byte[][] rows;

  public EncodedDataBlock(int index, KeyBlob3 header, FormatPreset table, byte[][] rows)
  {
    this.index = index;
    this.header = header;
    this.table = table;
    this.rows = rows;
  }

  /// <summary>
  /// The layout is an int32 index, then a header, then a format table, then GetRank() rows of
  /// GetDepth() bytes each. A short read throws EndOfStreamException.
  /// </summary>
  internal static EncodedDataBlock Read(BinaryReader reader)
  {
    int index = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
    KeyBlob3 header = KeyBlob3.ReadFrom(reader);
    FormatPreset table = FormatPreset.Read(reader);
    // The table decides both how many rows there are and how long each one is.
    byte[][] rows = new byte[table.GetRank()][];
    for (int position = 0; position < rows.Length; ++position)
    {
      rows[position] = BinaryReaderExtensions.ReadExactBytes(reader, table.GetDepth());
    }
    return new EncodedDataBlock(index, header, table, rows);
  }

  public override bool Equals(object obj)
  {
    if ((object) this == obj)
      return true;
    // Any other type, or null, makes the cast yield null and the result false.
    EncodedDataBlock other = obj as EncodedDataBlock;
    return other != null && this.index == other.index && object.Equals((object) this.header, (object) other.header) && object.Equals((object) this.table, (object) other.table) && EncodedDataBlock.RowsEqual(this.rows, other.rows);
  }

  public override int GetHashCode()
  {
    // Standard 31-multiplier combination over index, header, table and rows; null parts contribute
    // 0.
    int hash = this.index;
    int headerHash = LazyHelpers.HashOrZero((object) this.header);
    int num1 = 31 * hash + headerHash;
    int tableHash = LazyHelpers.HashOrZero((object) this.table);
    int num2 = 31 * num1 + tableHash;
    int rowsHash = EncodedDataBlock.RowsHash(this.rows);
    return 31 * num2 + rowsHash;
  }

  /// <summary>
  /// The order index, header payload, table key, rows is fixed, so changing it changes every
  /// payload produced.
  /// </summary>
  public byte[] Payload() => HashBuilder.aujl().aujl(this.index).aujl(this.header.Payload()).aujl(this.table.GetKey()).aujl(this.rows).aujm();

  public KeyBlob3 GetHeader() => this.header;

  public int GetIndex() => this.index;

  public FormatPreset GetTable() => this.table;

  public byte[][] GetRows() => this.rows;

  /// <summary>
  /// The same array, including both null, is equal. Otherwise lengths are compared, then each row
  /// pair through ArrayCopier.acro.
  /// </summary>
  private static bool RowsEqual(byte[][] left, byte[][] right)
  {
    if (left == right)
      return true;
    int length = left.Length;
    if (length != right.Length)
      return false;
    for (int position = 0; position < length; ++position)
    {
      if (!ArrayCopier.acro(left[position], right[position]))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Null gives 0. Otherwise it starts at length + 1 and, for each row, multiplies by 257 and XORs
  /// in that row's hash. For two rows with hashes h0 and h1, that is ((3*257)^h0)*257^h1.
  /// </summary>
  private static int RowsHash(byte[][] rows)
  {
    if (rows == null)
      return 0;
    int length = rows.Length;
    int num = length + 1;
    for (int position = 0; position < length; ++position)
    {
      num *= 257;
      num ^= ArrayCopier.acro(rows[position]);
    }
    return num;
  }
}
