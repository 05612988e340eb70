/*
 * Stores a byte array under two integer keys, orders it against other entries, and writes it as
 * header, length and raw bytes through ArrayConverter.
 */
using System.Diagnostics;

internal sealed class ByteArrayValue : ComparableEntry
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly byte[] data;

    internal ByteArrayValue(int c, int e, byte[] g)
      : base(c, e)
    {
      this.data = g;
    }

    /// <summary>
    /// Composite entries compare from their side with the sign flipped. Shorter arrays sort first
    /// whatever their bytes, so {9} precedes {1, 0}; equal lengths compare bytes as unsigned
    /// values, e.g. {1, 5} against {1, 7} gives −2.
    /// </summary>
    protected internal override int CompareDetail(ComparableEntry c)
    {
      CompositeEntry composite = c as CompositeEntry;
      if (composite != null)
        return -composite.CompareDetail((ComparableEntry) this);
      ByteArrayValue other = c as ByteArrayValue;
      if (other == null)
        throw new System.InvalidOperationException();
      int length1 = this.data.Length;
      int length2 = other.data.Length;
      if (length1 != length2)
        return length1 - length2;
      for (int index = 0; index < length1; ++index)
      {
        byte num1 = this.data[index];
        byte num2 = other.data[index];
        if ((int) num1 != (int) num2)
          return (int) num1 - (int) num2;
      }
      return 0;
    }

    public override void Append(ArrayConverter c)
    {
      c.WriteHeader(this.PrimaryKey, this.SecondaryKey);
      c.WriteLength(this.data.Length);
      c.Write(this.data, 0, this.data.Length);
    }

    public override int Length() => ArrayConverter.GetEncodedLength(this.SecondaryKey, this.data.Length);
}
