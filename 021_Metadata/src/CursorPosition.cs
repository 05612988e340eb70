/// <summary>
/// Tracks a position inside a byte range with a start, an end and a current offset; only the offset
/// changes after construction.
/// </summary>
internal sealed class CursorPosition
{
    private ulong _start;
    private ulong _end;
    private ulong _offset;

    internal CursorPosition(ulong start, ulong offset, ulong end)
    {
        Start = start;
        End = end;
        Offset = offset;
    }

    public ulong Start
    {
        get
        {
            return _start;
        }

        private set
        {
            _start = value;
        } 
    }

    public ulong End
    {
        get
        {
            return _end;
        }

        private set
        {
            _end = value;
        }
    }

    public ulong Offset
    {
        get
        {
            return _offset;
        }

        private set
        {
            _offset = value;
        }
    }

    /// <summary>
    /// Moves the offset forward by count bytes and never compares the result with End, so callers
    /// must check bounds themselves.
    /// </summary>
    public void Advance(int count)
    {
        Offset += (ulong)count;
    }
}
