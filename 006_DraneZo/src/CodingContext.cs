/*
 * Holds the working state of a coding routine: four long counters, a mask, flags, an offset, a
 * count, a 16-byte buffer, a 16-entry vector, a 16-by-16 matrix and an 8-by-16 table. The
 * constructor allocates every array once, and Reset zeroes them in place, so array references
 * taken from the getters stay live across resets. Accumulate and CopyFrom work only on the
 * scalars. The flatten and fill methods convert the two grids to and from flat arrays in row-major
 * order.
 */
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

internal sealed class CodingContext {
  #region .ctor
  public CodingContext() {
    this.SetDefaults();
  }
  #endregion .ctor

  internal long GetPrimary()
  {
    return this.primary;
  }

  internal void SetPrimary(long value)
  {
    this.primary = value;
  }

  internal long GetSecondary()
  {
    return this.secondary;
  }

  internal void SetSecondary(long value)
  {
    this.secondary = value;
  }

  internal long GetTertiary()
  {
    return this.tertiary;
  }

  internal void SetTertiary(long value)
  {
    this.tertiary = value;
  }

  internal long GetQuaternary()
  {
    return this.quaternary;
  }

  internal void SetQuaternary(long value)
  {
    this.quaternary = value;
  }

  internal long GetMask()
  {
    return this.mask;
  }

  internal void SetMask(long value)
  {
    this.mask = value;
  }

  internal int GetFlags()
  {
    return this.flags;
  }

  internal void SetFlags(int value)
  {
    this.flags = value;
  }

  internal byte[] GetBuffer()
  {
    return this.buffer;
  }

  /// <summary>
  /// Reset writes 16 entries of the buffer, the vector and each matrix row, and 8 table rows of 16.
  /// Arrays passed to these setters need at least those sizes, or Reset throws
  /// IndexOutOfRangeException.
  /// </summary>
  internal void SetBuffer(byte[] value)
  {
    this.buffer = value;
  }

  internal int GetOffset()
  {
    return this.offset;
  }

  internal void SetOffset(int value)
  {
    this.offset = value;
  }

  internal int GetCount()
  {
    return this.count;
  }

  internal void SetCount(int value)
  {
    this.count = value;
  }

  internal short[][] GetTable()
  {
    return this.table;
  }

  internal void SetTable(short[][] value)
  {
    this.table = value;
  }

  internal short[][] GetMatrix()
  {
    return this.matrix;
  }

  internal void SetMatrix(short[][] value)
  {
    this.matrix = value;
  }

  internal short[] GetVector()
  {
    return this.vector;
  }

  internal void SetVector(short[] value)
  {
    this.vector = value;
  }

  /// <summary>
  /// Counters and mask are added, but count is combined with bitwise OR, so counts 3 and 5 give 7.
  /// Flags, offset and arrays are left untouched.
  /// </summary>
  public void Accumulate(CodingContext other)
  {
    this.SetPrimary(this.GetPrimary() + other.GetPrimary());
    this.SetSecondary(this.GetSecondary() + other.GetSecondary());
    this.SetQuaternary(this.GetQuaternary() + other.GetQuaternary());
    this.SetTertiary(this.GetTertiary() + other.GetTertiary());
    this.SetCount(this.GetCount() | other.GetCount());
    this.SetMask(this.GetMask() + other.GetMask());
  }

  /// <summary>
  /// Copies the same six scalars that Accumulate touches and shares no arrays with other.
  /// </summary>
  public void CopyFrom(CodingContext other)
  {
    this.SetPrimary(other.GetPrimary());
    this.SetSecondary(other.GetSecondary());
    this.SetQuaternary(other.GetQuaternary());
    this.SetTertiary(other.GetTertiary());
    this.SetCount(other.GetCount());
    this.SetMask(other.GetMask());
  }

  /// <summary>
  /// The result length comes from the first row, so all rows must be equally long. A longer later
  /// row throws, and a table with no rows throws at index 0. Rows {1,2} and {3,4} flatten to
  /// {1,2,3,4}, and the default table gives 128 values.
  /// </summary>
  public short[] FlattenTable()
  {
    short[] array = new short[this.GetTable().Length * this.GetTable()[0].Length];
    int num = 0;
    for (int i = 0; i < this.GetTable().Length; i++)
    {
      for (int j = 0; j < this.GetTable()[i].Length; j++)
      {
        array[num] = this.GetTable()[i][j];
        checked
        {
          num++;
        }
      }
    }
    return array;
  }

  /// <summary>
  /// Same row-major walk over the matrix; the default 16-by-16 shape gives 256 values.
  /// </summary>
  public short[] FlattenMatrix()
  {
    short[] array = new short[this.GetMatrix().Length * this.GetMatrix()[0].Length];
    int num = 0;
    for (int i = 0; i < this.GetMatrix().Length; i++)
    {
      for (int j = 0; j < this.GetMatrix()[i].Length; j++)
      {
        array[num] = this.GetMatrix()[i][j];
        checked
        {
          num++;
        }
      }
    }
    return array;
  }

  /// <summary>
  /// Overwrites the existing rows in row-major order, reversing FlattenTable. values needs at least
  /// as many entries as the table holds, and any extras are ignored.
  /// </summary>
  public void FillTable(short[] values)
  {
    int num = 0;
    for (int i = 0; i < this.GetTable().Length; i++)
    {
      for (int j = 0; j < this.GetTable()[i].Length; j++)
      {
        this.GetTable()[i][j] = values[num];
        checked
        {
          num++;
        }
      }
    }
  }

  /// <summary>
  /// Matrix counterpart of FillTable, with the same length requirement on values.
  /// </summary>
  public void FillMatrix(short[] values)
  {
    int num = 0;
    for (int i = 0; i < this.GetMatrix().Length; i++)
    {
      for (int j = 0; j < this.GetMatrix()[i].Length; j++)
      {
        this.GetMatrix()[i][j] = values[num];
        checked
        {
          num++;
        }
      }
    }
  }

  /// <summary>
  /// Replaces the mask with (quaternary + tertiary) * value + 256 * (primary + secondary). For
  /// example, quaternary 2, tertiary 3, primary 1, secondary 0 and value 10 give 50 + 256 = 306.
  /// </summary>
  public void ComputeMetric(int value)
  {
    this.SetMask((this.GetQuaternary() + this.GetTertiary()) * (long)value + 256L * (this.GetPrimary() + this.GetSecondary()));
  }

  public void Reset()
  {
    this.SetPrimary(0L);
    this.SetSecondary(0L);
    this.SetQuaternary(0L);
    this.SetTertiary(0L);
    this.SetCount(0);
    // Uses the same starting mask as SetDefaults, so a reset context matches a freshly built one.
    this.SetMask(36028797018963967L);
    this.SetFlags(0);
    this.SetOffset(0);
    int i;
    for (i = 0; i < 16; i++)
    {
      this.GetVector()[i] = 0;
      this.GetBuffer()[i] = 0;
      int j;
      for (j = 0; j < 16; j++)
      {
        this.GetMatrix()[i][j] = 0;
      }
    }
    for (i = 0; i < 8; i++)
    {
      int j;
      for (j = 0; j < 16; j++)
      {
        this.GetTable()[i][j] = 0;
      }
    }
  }

  private void SetDefaults()
  {
    this.SetPrimary(0L);
    this.SetSecondary(0L);
    this.SetQuaternary(0L);
    this.SetTertiary(0L);
    this.SetCount(0);
    this.SetMask(36028797018963967L);
    this.SetFlags(0);
    this.SetOffset(0);
    short[] d = new short[16];
    short[][] f = new short[16][];
    this.SetVector(d);
    this.SetMatrix(f);
    for (int i = 0; i < this.GetMatrix().Length; i++)
      this.GetMatrix()[i] = new short[16];
    this.SetTable(new short[8][]);
    for (int i = 0; i < this.GetTable().Length; i++)
      this.GetTable()[i] = new short[16];
    this.SetBuffer(new byte[16]);
  }

  #region field
  private long primary;
  private long secondary;
  private long tertiary;
  private long quaternary;
  private long mask;
  private int flags;
  private byte[] buffer;
  private int offset;
  private int count;
  private short[][] table;
  private short[][] matrix;
  private short[] vector;
  #endregion field
}
