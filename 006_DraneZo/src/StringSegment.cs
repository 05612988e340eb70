/*
 * A value type that views a run of a string by start and length. It supports indexing, search,
 * slicing and copying, and its struct enumerator reads characters through the indexer without
 * allocating.
 */
using System;
using System.Runtime.CompilerServices;

internal struct StringSegment
{
  private readonly string text;
  private readonly int start;
  private readonly int length;

  public StringSegment(string text, int start, int length)
  {
    this.start = start;
    this.length = length;
    // Null or empty text is accepted only as the empty segment and is stored as string.Empty; any
    // other start or length then throws ArgumentException.
    if (text != null && text.Length != 0)
    {
      this.text = text;
    }
    else
    {
      if (start != 0 || length != 0)
        throw new ArgumentException(StringDecoder2.GetString(1579456021));
      this.text = string.Empty;
    }
  }

  [IndexerName("Chars")]
  internal char this[int index]
  {
    get
    {
      // The bounds check runs against the segment length, while the
      // read is offset by start.
      if ((uint) index >= (uint) this.length)
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579456171));
      return this.text[index + this.start];
    }
  }

  internal int GetLength()
  {
    return this.length;
  }

  public int IndexOf(char ch)
  {
    // The position found in the whole string is turned into one relative to the segment start.
    return this.text.IndexOf(ch, this.start, this.length) - this.start;
  }

  public StringSegment Slice(int offset)
  {
    return new StringSegment(this.text, this.start + offset, this.length - offset);
  }

  /// <summary>
  /// Both ends are inclusive and relative to this segment, so on a segment starting at 5, Slice(2,
  /// 4) starts at 7 with length 3.
  /// </summary>
  public StringSegment Slice(int first, int last)
  {
    return new StringSegment(this.text, this.start + first, last - first + 1);
  }

  public char[] ToCharArray()
  {
    return this.text.ToCharArray(this.start, this.length);
  }

  public override string ToString()
  {
    return this.text.Substring(this.start, this.length);
  }

  public StringSegment.SegmentEnumerator GetEnumerator()
  {
    return new StringSegment.SegmentEnumerator(this);
  }

  internal struct SegmentEnumerator
  {
    private readonly StringSegment segment;
    private int position;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal SegmentEnumerator(StringSegment segment)
    {
      this.segment = segment;
      // The position starts before the first character, so the first MoveNext moves it to index 0.
      this.position = -1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool MoveNext()
    {
      int next = this.position + 1;
      StringSegment current = this.segment;
      // Iteration stops once the next position would reach the segment length, which leaves the
      // position on the last character.
      if (next >= current.GetLength())
        return false;
      this.position = next;
      return true;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public char GetCurrent()
    {
      return this.segment[this.position];
    }
  }
}
