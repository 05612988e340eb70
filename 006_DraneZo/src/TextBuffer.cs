/*
 * Abstract read-only character source with factories for a string, for a chain of buffers, and for
 * slices of an existing buffer. Derived types supply the length, indexing and bulk copying. The
 * base builds substrings, slices and a lazily cached line table on top of CopyChars and Length.
 * Slicing and line splitting work on IndexRange start and length pairs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class TextBuffer : IDisposable
{
    /// <summary>
    /// Line table built on the first GetLines call; later calls return the same table.
    /// </summary>
    private SegmentCollection _lines;

    public abstract Encoding GetEncoding();

    public abstract int Length();

    [IndexerName("Chars")]
    public abstract char this[int index]
    {
        get;
    }

    public abstract void CopyChars(int sourceIndex, char[] destination, int destinationIndex, int count);

    public virtual IndexRange GetFullSpan()
    {
        return new IndexRange(0, Length());
    }

    public SegmentCollection GetLines()
    {
        if (_lines == null)
        {
            _lines = SegmentCollection.Create(this, EnumerateLines());
        }
        return _lines;
    }

    public void Dispose()
    {
        // Derived types release resources by overriding DisposeCore; the finalizer is suppressed
        // afterwards.
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    public static TextBuffer Create(string text)
    {
        return Create(text, Encoding.UTF8);
    }

    public static TextBuffer Create(string text, Encoding encoding)
    {
        return new StringTextSource(text, encoding);
    }

    public static TextBuffer Create(TextBuffer[] parts)
    {
        return new ChainedTextReader(parts);
    }

    public TextBuffer ToFullSlice()
    {
        return Slice(new IndexRange(0, Length()));
    }

    public virtual TextBuffer Slice(IndexRange span)
    {
        int length = span.GetLength();
        if (length == 0)
        {
            return Create(string.Empty, GetEncoding());
        }
        // A span covering the whole buffer returns this same instance rather than a wrapper.
        if (length == Length() && span.GetStart() == 0)
        {
            return this;
        }
        return new SlicedTextSource(this, span);
    }

    public TextBuffer SliceFrom(int start)
    {
        // start may equal Length, which gives an empty slice through Slice.
        if (start < 0 || start > Length())
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580254498));
        }
        if (start == 0)
        {
            return this;
        }
        return Slice(new IndexRange(start, Length() - start));
    }

    private IEnumerable<IndexRange> EnumerateLines()
    {
        TextCursor cursor = new TextCursor(this);
        int lineStart = cursor.GetPosition();
        char c;
        // Each line span includes its terminator, and \n, \r or \r\n each count as one break. For
        // "a\r\nb" with the cursor starting at 0, this yields (0,3) and then (3,1).
        while ((c = cursor.NextChar()) != '\0')
        {
            if (c == '\n')
            {
                IndexRange line = new IndexRange(lineStart, cursor.GetPosition() - lineStart);
                lineStart = cursor.GetPosition();
                yield return line;
            }
            else if (c == '\r')
            {
                if (cursor.PeekChar() == '\n')
                {
                    cursor.Advance();
                }
                IndexRange line = new IndexRange(lineStart, cursor.GetPosition() - lineStart);
                lineStart = cursor.GetPosition();
                yield return line;
            }
        }
        IndexRange last = new IndexRange(lineStart, cursor.GetPosition() - lineStart);
        // Text ending in a terminator produces no empty final line, and empty text produces no
        // lines.
        if (last.GetLength() != 0)
        {
            yield return last;
        }
    }

    public override string ToString()
    {
        return GetText(new IndexRange(0, Length()));
    }

    public string SubstringFrom(int start)
    {
        if (start < 0 || start > Length())
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580254519));
        }
        return GetText(new IndexRange(start, Length() - start));
    }

    public string Substring(int start, int length)
    {
        return GetText(new IndexRange(start, length));
    }

    public virtual string GetText(IndexRange span)
    {
        if (span.IsEmpty())
        {
            return string.Empty;
        }
        // Out-of-range spans are clamped instead of rejected: with Length 10, span (12,5) becomes
        // start 9, and since 9+5 exceeds 10, length 1, returning the last character.
        int start = span.GetStart() > Length() - 1 ? Length() - 1 : span.GetStart();
        int length = start + span.GetLength() > Length() ? Length() - start : span.GetLength();
        span = IndexRange.FromStartLength(start, length);
        char[] buffer = new char[span.GetLength()];
        CopyChars(span.GetStart(), buffer, 0, span.GetLength());
        StringBuilder builder = StringBuilderPool.Rent();
        builder.Append(buffer, 0, span.GetLength());
        // The string is taken before the builder goes back to the pool, which may hand it to
        // another caller.
        string text = builder.ToString();
        StringBuilderPool.Return(builder);
        return text;
    }

    protected virtual void DisposeCore(bool disposing)
    {
    }
}
