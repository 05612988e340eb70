/*
 * Represents an abstract character source: subclasses supply encoding, length, the indexer and
 * CopyTo, and the base builds slicing, text extraction and line splitting on those. Static
 * factories wrap a string with an encoding or join several sources. The line list is built lazily
 * on the first Lines call and then cached for the instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
internal abstract class TextSource : IDisposable
{
    /// <summary>
    /// Cached result of Lines; it is set once and never cleared, so it reflects the content at the
    /// time of the first call.
    /// </summary>
    private LineList _view;

    public abstract Encoding GetEncoding();

    public abstract int GetLength();

    [IndexerName("hovy")]
    public abstract char this[int index] { get; }

    public abstract void CopyTo(
    int sourceIndex,
    char[] destination,
    int destinationIndex,
    int count);

    public virtual Segment GetFullSegment() => new Segment(0, this.GetLength());

    public LineList Lines()
    {
      if (this._view == null)
        this._view = LineList.aslu(this, this.EnumerateLines());
      return this._view;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    public static TextSource FromString(string v) => TextSource.FromStringEncoded(v, Encoding.UTF8);

    public static TextSource FromStringEncoded(
    string v,
    Encoding encoding)
    {
      return new EncodedStringSource(v, encoding);
    }

    public static TextSource FromSources(
    TextSource[] str)
    {
      return new ConcatenatedSource(str);
    }

    public TextSource Normalize()
    {
      return this.Slice(new Segment(0, this.GetLength()));
    }

    public virtual TextSource Slice(
    Segment region)
    {
      int fwph = region.fwph();
      if (fwph == 0)
        return TextSource.FromStringEncoded(string.Empty, this.GetEncoding());
      // An empty region gives a fresh empty source in the same encoding, and a region spanning the
      // whole source from offset zero returns this instance instead of a wrapper.
      return fwph == this.GetLength() && region.fwpe() == 0 ? this : (TextSource) new SubSource(this, region);
    }

    public TextSource SliceFrom(int start)
    {
      if (start < 0 || start > this.GetLength())
        throw new ArgumentOutOfRangeException(StringTable.foup(619292325));
      // A start equal to the length is allowed and yields an empty source through Slice.
      return start == 0 ? this : this.Slice(new Segment(start, this.GetLength() - start));
    }

    private IEnumerable<Segment> EnumerateLines()
    {
      CharCursor cursor = new CharCursor(this);
      int lineStart = cursor.eufu();
      char ch;
      while ((ch = cursor.eufw()) != '\0')
      {
        if (ch == '\n')
        {
          int end = cursor.eufu();
          Segment line = new Segment(lineStart, end - lineStart);
          lineStart = cursor.eufu();
          yield return line;
        }
        else if (ch == '\r')
        {
          // A CR followed by LF is consumed as one break, so the pair ends a single line, while a
          // lone CR also ends a line.
          if (cursor.eufx() == '\n')
            cursor.__nce587a4571ea98afd2cb4405();
          int end = cursor.eufu();
          Segment line = new Segment(lineStart, end - lineStart);
          lineStart = cursor.eufu();
          yield return line;
        }
      }
      // Trailing text without a final break still forms a line, but a source ending in a break
      // adds no empty last line.
      Segment last = new Segment(lineStart, cursor.eufu() - lineStart);
      if (last.fwph() != 0)
        yield return last;
    }

    public override string ToString()
    {
      return this.GetText(new Segment(0, this.GetLength()));
    }

    public string TextFrom(int v)
    {
      if (v < 0 || v > this.GetLength())
        throw new ArgumentOutOfRangeException(StringTable.foup(619292336));
      return this.GetText(new Segment(v, this.GetLength() - v));
    }

    public string TextRange(int v, int v1) => this.GetText(new Segment(v, v1));

    public virtual string GetText(Segment region)
    {
      if (region.fwpj())
        return string.Empty;
      // Start and length are clamped to the source, so with length 10, start 12 and length 5, s
      // becomes 9 and len 1.
      int s = region.fwpe() > this.GetLength() - 1 ? this.GetLength() - 1 : region.fwpe();
      int len = s + region.fwph() > this.GetLength() ? this.GetLength() - s : region.fwph();
      region = Segment.fwpl(s, len);
      char[] destination = new char[region.fwph()];
      this.CopyTo(region.fwpe(), destination, 0, region.fwph());
      // The pooled builder is returned after ToString, so the string must be taken before release.
      StringBuilder stringBuilder = StringBuilderPool.cpke();
      stringBuilder.Append(destination, 0, region.fwph());
      string str = stringBuilder.ToString();
      StringBuilderPool.cpkf(stringBuilder);
      return str;
    }

    /// <summary>
    /// Called by Dispose with true; the base has nothing to release.
    /// </summary>
    protected virtual void Dispose(bool v)
    {
    }
}
