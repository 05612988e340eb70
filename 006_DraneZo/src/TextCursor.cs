[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Type)]
internal partial class TextCursor : System.IDisposable
{
    private readonly TextBuffer buffer;
    /// <summary>
    /// Captured once at construction; the bounds checks below use this value rather than asking the
    /// buffer again.
    /// </summary>
    private readonly int length;
    private int position;

    public TextCursor(TextBuffer chars)
    {
        buffer = chars;
        SetPosition(0);
        length = buffer.Length();
    }

    public TextBuffer GetSource()
    {
        return buffer;
    }

    public int GetPosition()
    {
        return position;
    }

    private void SetPosition(int pos)
    {
        position = pos;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Advance does not check bounds, so the position can pass length; reads then return
    /// char.MinValue.
    /// </summary>
    public virtual void Advance()
    {
        int localPosition = GetPosition();
        SetPosition(localPosition + 1);
    }

    public virtual void Retreat()
    {
        // Stops at zero, so stepping back from the start leaves the position unchanged.
        if (GetPosition() > 0)
        {
            int localPosition = GetPosition() - 1;
            SetPosition(localPosition);
        }
    }

    public virtual void Advance(int cnt)
    {
        SetPosition(GetPosition() + cnt);
    }


    /// <summary>
    /// Advances only when the peeked char is non-zero, so the position stays put at the end and
    /// also on a '\0' stored in the buffer.
    /// </summary>
    public char NextChar()
    {
        char ret = PeekChar();
        if (ret != char.MinValue)
            Advance();

        return ret;
    }

    public char PeekChar()
    {
        int localPosition = GetPosition();
        if (localPosition < length)
            return buffer[GetPosition()];
        else
            return char.MinValue;
    }

    /// <summary>
    /// A negative or out-of-range absolute offset yields char.MinValue; for example, offset -1 at
    /// position 0 does.
    /// </summary>
    public char PeekChar(int nRelativeOffset)
    {
        int nAbsoluteOffset = GetPosition() + nRelativeOffset;
        if (nAbsoluteOffset >= 0 && nAbsoluteOffset < length)
            return buffer[nAbsoluteOffset];
        else
            return char.MinValue;
    }

    public virtual void Seek(int absoluteOffset)
    {
        SetPosition(absoluteOffset);
    }

    public TextCursor Mark()
    {
        return Mark(true);
    }

    /// <summary>
    /// Opens a cursor over the line chunk that contains the current position and seeks it to the
    /// same place relative to that chunk. With position 120 and bwmj giving 100, the new cursor
    /// seeks to 20. When hasChildLocation is true, the new cursor's moves are copied back to this
    /// cursor.
    /// </summary>
    public TextCursor Mark(bool hasChildLocation)
    {
        int nextChunk = buffer.GetLines().awcl(GetPosition());
        ScopeEntry2 chunk = buffer.GetLines()[nextChunk];

        TextCursor chunk1 = hasChildLocation ? new TrackedLocation(chunk.bwmh(), this) : new TextLocation(chunk.bwmh());

        if (chunk.bwmj() != GetPosition())
            chunk1.Seek(GetPosition() - chunk.bwmj());

        return chunk1;
    }

    /// <summary>
    /// Writes every Advance or Seek back to the owner as the span start of its own buffer plus its
    /// local position.
    /// </summary>
    private sealed class TrackedLocation : TextLocation
    {
        private readonly TextCursor owner;   // Our parent
        private readonly int offset;

        public TrackedLocation(TextBuffer doubleBytes, TextCursor parent) : base(doubleBytes)
        {
            owner = parent;
            var span = doubleBytes.GetFullSpan();
            offset = span.GetStart();
        }


        public override void Advance()
        {
            base.Advance();
            owner.SetPosition(offset + GetPosition());
        }


        public override void Advance(int cnt)
        {
            base.Advance(cnt);
            owner.SetPosition(offset + GetPosition());
        }


        public override void Seek(int absoluteOffset)
        {
            base.Seek(absoluteOffset);
            owner.SetPosition(offset + absoluteOffset);
        }
    }
}
