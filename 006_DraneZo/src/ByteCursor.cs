using System;

/// <summary>
/// Cursor that iterates over a source sequence of values.
/// </summary>
internal class ByteCursor : System.IDisposable
{
    /// <summary>
    /// Actual sequence to iterate.
    /// </summary>
    private readonly muu source;

    /// <summary>
    /// Size of the source sequence.
    /// </summary>
    private readonly int length;

    /// <summary>
    /// Whether the source is left undisposed when this cursor is disposed.
    /// </summary>
    private readonly bool leaveOpen;

    /// <summary>
    /// Position of an iterator.
    /// </summary>
    private int position;

    /// <summary>
    /// Initializes a new instance of the <see cref="ByteCursor"/> class.
    /// </summary>
    /// <param name="source">The sequence to get data from.</param>
    /// <param name="leaveOpen">Whether the source should be left undisposed.</param>
    public ByteCursor(muu source, bool leaveOpen)
    {
        this.source = source;
        position = 0;
        // Reads through GetSource, so source must be assigned first. The length is taken once, and
        // later changes in the source's size are not seen.
        length = GetSource().dfux();
        this.leaveOpen = leaveOpen;
    }

    /// <summary>
    /// Gets position of the cursor.
    /// </summary>
    /// <returns>Actual cursor position.</returns>
    internal int GetPosition()
    {
        return position;
    }

    /// <summary>
    /// Gets underlying data.
    /// </summary>
    /// <returns>Underlying data.</returns>
    internal muu GetSource()
    {
        return source;
    }

    /// <summary>
    /// Moves the cursor one position forward.
    /// </summary>
#pragma warning disable 1591
    public virtual void Increment()
#pragma warning restore 1591
    {
        // No bounds check; position may pass length, after which reads return -1.
        position += 1;
    }

    /// <summary>
    /// Moves the cursor by the given delta.
    /// </summary>
    /// <param name="delta">Position delta.</param>
#pragma warning disable 1591
    public virtual void Increment(int delta)
#pragma warning restore 1591
    {
        position += delta;
    }

    /// <summary>
    /// Moves the cursor one position back.
    /// </summary>
#pragma warning disable 1591
    public virtual void Decrement()
#pragma warning restore 1591
    {
        // No check against zero; callers must not move before the start, since the read methods
        // check only the upper bound.
        this.position -= 1;
    }

    /// <summary>
    /// Gets the value at the current position.
    /// </summary>
    /// <returns>The value at the position, or -1 at the end.</returns>
    public int PeekByte()
    {
        // Check whether we can read value
        if (position >= length)
        {
            return -1;
        }

        // Return current value
        return GetSource()[position];
    }

    /// <summary>
    /// Gets value with offset from the current position.
    /// </summary>
    /// <param name="offset">The offset.</param>
    /// <returns>The value at the position, or -1 at the end.</returns>
#pragma warning disable 1591
    public int PeekByte(int offset)
#pragma warning restore 1591
    {
        // Calculate position and check whether we can return value
        int target = (offset + position);
        // Example: position 3, offset 2, length 5 gives target 5 and returns -1. A negative target
        // is not caught here.
        if (target >= length)
        {
            return -1;
        }

        // Return value
        return GetSource()[target];
    }

    /// <summary>
    /// Gets a next value.
    /// </summary>
    /// <returns>The value at the position, or -1 at the end.</returns>
#pragma warning disable 1591
    public int ReadByte()
#pragma warning restore 1591
    {
        // Check whether we can return value
        if (position >= length)
        {
            return -1;
        }

        // Return value
        int result = GetSource()[position];
        // The position advances only when a value is returned, so reading at the end leaves it
        // unchanged.
        ++(this.position);
        return result;
    }

    /// <summary>
    /// Releases the source unless it is left open.
    /// </summary>
    /// <param name="disposing">If true the managed resources should be disposed.</param>
    protected virtual void Dispose6(bool disposing)
    {
        // With disposing false nothing is released.
        if (disposing && (GetSource() != null))
        {
            if (!leaveOpen)
            {
                // A source passed with leaveOpen stays usable by its owner after this cursor is
                // disposed.
                GetSource().Dispose();
            }
        }
    }

    /// <inheritdoc/>
#pragma warning disable 1591
    public void Dispose()
#pragma warning restore 1591
    {
        // Dispose this cursor and GC
        Dispose6(true);
        // Keeps a finalizer in a derived class from running after explicit disposal.
        GC.SuppressFinalize(this);
    }
}
