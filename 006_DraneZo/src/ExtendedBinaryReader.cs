/*
 * BinaryReader extension that reads counted arrays of integers, floats, points and tags, UTF-16
 * strings, integer-coordinate points, sizes and rectangles, colours and six-float matrices.
 * Counted reads go through CheckCount first, so a corrupt count fails before a large array is
 * allocated. The overloads without a count parameter read an Int32 count from the stream first.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class ExtendedBinaryReader : BinaryReader
{
  internal ExtendedBinaryReader(Stream input)
    : base(input)
  {
  }

  internal int[] ReadInt32Array()
  {
    var myLength = base.ReadInt32();
    return this.ReadInt32Array(myLength);
  }

  /// <summary>
  /// Rejects negative counts. The product is taken in long so a large count cannot overflow; for
  /// example, 1000 items of 8 bytes need 8000 bytes, and with only 5000 left an
  /// EndOfStreamException is thrown. Non-seekable streams skip the size check.
  /// </summary>
  private void CheckCount(int p_num, int p_itemSize)
  {
    if (p_num < 0)
    {
      throw new InvalidDataException("Negative element count: " + p_num);
    }

    if (base.BaseStream.CanSeek
      && (long)p_num * p_itemSize > base.BaseStream.Length - base.BaseStream.Position)
    {
      throw new EndOfStreamException();
    }
  }

  internal int[] ReadInt32Array(int p_num)
  {
    this.CheckCount(p_num, 4);
    var myReturn = new int[p_num];

    for (var i = 0; i < p_num; i++)
    {
      myReturn[i] = base.ReadInt32();
    }

    return myReturn;
  }

  internal int[] ReadInt16Array(int p_num)
  {
    this.CheckCount(p_num, 2);
    var myReturn = new int[p_num];

    for (var i = 0; i < p_num; i++)
    {
      myReturn[i] = base.ReadInt16();
    }

    return myReturn;
  }

  internal float[] ReadSingleArray()
  {
    int myLength = base.ReadInt32();
    return this.ReadSingleArray(myLength);
  }

  internal float[] ReadSingleArray(int p_num)
  {
    this.CheckCount(p_num, 4);
    var myReturn = new float[p_num];

    for (var i = 0; i < p_num; i++)
    {
      myReturn[i] = base.ReadSingle();
    }

    return myReturn;
  }

  /// <summary>
  /// Reads up to p_num two-byte code units, then cuts the text at the first aligned pair of zero
  /// bytes. For example, p_num 4 with bytes 41 00 42 00 00 00 43 00 yields "AB". On seekable
  /// streams the read is clamped to the bytes left, so a short stream gives a shorter string
  /// instead of an exception. An odd trailing byte is dropped.
  /// </summary>
  internal string ReadUnicodeString(int p_num)
  {
    if (p_num < 0)
    {
      throw new InvalidDataException("Negative element count: " + p_num);
    }

    long numChar = (long)p_num * 2;

    if (base.BaseStream.CanSeek)
    {
      numChar = System.Math.Min(numChar, System.Math.Max(0L, base.BaseStream.Length - base.BaseStream.Position));
    }

    if (numChar > int.MaxValue)
    {
      throw new InvalidDataException("Element count too large: " + p_num);
    }

    byte[] byteBuf = base.ReadBytes((int)numChar);

    int k;

    for (k = 0; k + 1 < byteBuf.Length; k += 2)
    {
      if ((byteBuf[k] == 0) && (byteBuf[k + 1] == 0))
      {
        break;
      }
    }

    return Encoding.Unicode.GetString(byteBuf, 0, k);
  }

  /// <summary>
  /// Coordinates are stored as Int32 and widened to float, as in ReadSizeF.
  /// </summary>
  internal PointF ReadPointF()
  {
    var myX = base.ReadInt32();
    var myY = base.ReadInt32();
    return new PointF(myX, myY);
  }

  internal SizeF ReadSizeF()
  {
    var myX = base.ReadInt32();
    var myY = base.ReadInt32();
    return new SizeF(myX, myY);
  }

  /// <summary>
  /// Stored as left, top, right, bottom, not as width and height.
  /// </summary>
  internal RectangleF ReadRectangleF()
  {
    var myX0 = base.ReadInt32();
    var myY0 = base.ReadInt32();
    var myX1 = base.ReadInt32();
    var myY1 = base.ReadInt32();
    return RectangleF.FromLTRB(myX0, myY0, myX1, myY1);
  }

  /// <summary>
  /// Reads three colour bytes in stream order and skips a fourth padding byte, so each colour takes
  /// four bytes.
  /// </summary>
  internal ArgbColor ReadRgbColor()
  {
    int myA = base.ReadByte();
    int myB = base.ReadByte();
    int myC = base.ReadByte();
    base.ReadByte();
    return new ArgbColor(myA, myB, myC);
  }

  internal PointF[] ReadPointFArray()
  {
    var myLength = base.ReadInt32();
    return this.ReadPointFArray(myLength);
  }

  internal PointF[] ReadPointFArray(int p_num)
  {
    this.CheckCount(p_num, 8);
    var myResult = new PointF[p_num];
    for (int i = 0; i < p_num; i++)
    {
      var myX = base.ReadInt32();
      var myY = base.ReadInt32();
      myResult[i] = new PointF(myX, myY);
    }

    return myResult;
  }

  internal PointF[] ReadInt16PointFArray()
  {
    var myLength = base.ReadInt32();
    return this.ReadInt16PointFArray(myLength);
  }

  internal PointF[] ReadInt16PointFArray(int p_num)
  {
    this.CheckCount(p_num, 4);
    var res = new PointF[p_num];
    for (int i = 0; i < p_num; i++)
    {
      var myX = base.ReadInt16();
      var myY = base.ReadInt16();
      res[i] = new PointF(myX, myY);
    }

    return res;
  }

  /// <summary>
  /// The layout is an Int32 polygon count, one skipped Int32, all per-polygon point counts, then
  /// each polygon's points. For example, a count of 2 with point counts 3 and 1 reads 8 header
  /// bytes, 8 count bytes, then 24 and 8 point bytes.
  /// </summary>
  internal PointF[][] ReadPointFJaggedArray()
  {
    var myLength = base.ReadInt32();
    base.ReadInt32();
    this.CheckCount(myLength, 4);
    var res = new PointF[myLength][];
    int[] myNumPoints = this.ReadInt32Array(myLength);

    for (var i = 0; i < myLength; i++)
    {
      res[i] = this.ReadPointFArray(myNumPoints[i]);
    }

    return res;
  }

  /// <summary>
  /// Uses the same layout as ReadPointFJaggedArray, but with Int16 coordinates, 4 bytes per point.
  /// </summary>
  internal PointF[][] ReadInt16PointFJaggedArray()
  {
    var myLength = base.ReadInt32();
    base.ReadInt32();
    this.CheckCount(myLength, 4);
    var res = new PointF[myLength][];
    int[] myNumPoints = this.ReadInt32Array(myLength);

    for (var i = 0; i < myLength; i++)
    {
      res[i] = this.ReadInt16PointFArray(myNumPoints[i]);
    }

    return res;
  }

  /// <summary>
  /// Reads six consecutive floats and passes them to AffineMatrix in stream order.
  /// </summary>
  internal AffineMatrix ReadAffineMatrix()
  {
    var myA = this.ReadSingle();
    var myB = this.ReadSingle();
    var myC = this.ReadSingle();
    var myD = this.ReadSingle();
    var myE = this.ReadSingle();
    var myF = this.ReadSingle();
    return new AffineMatrix(myA, myB, myC, myD, myE, myF);
  }

  internal BinaryTag[] ReadBinaryTagArray(int p_num)
  {
    this.CheckCount(p_num, 1);
    var myReturn = new BinaryTag[p_num];

    for (var i = 0; i < p_num; i++)
    {
      myReturn[i] = (BinaryTag)base.ReadByte();
    }

    return myReturn;
  }
}
