/*
 * Wraps a NullableText and gives read-only access to it by index and by range, returning
 * substrings as TokenSlice objects. GetRow and GetRange pass a start and a length, GetSpan passes
 * both numbers to IntRange5.FromBounds, and GetRangeByKey passes a range straight through.
 * ToString takes the range from 0 to GetCount and converts it to text.
 */
using System;

internal class RowCursor : IDisposable
{
    #region Fields

    private readonly NullableText text;

    #endregion

    #region Constructor


    public RowCursor(NullableText some)
    {
        text = some;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the length of the underlying text.
    /// </summary>
    internal int GetCount()
    {
        RowCursor temp = this;
        return temp.text.GetLength();
    }

    internal int this[int index] 
	{
        get
        {
            RowCursor temp = this;
            return temp.text[index];
        }
    }


    #endregion

    #region Methods

    public TokenSlice GetRow(int startIndex)
    {
        // A one-element range, so GetRow(5) is the same as GetRange(5, 1).
        return GetRange(startIndex, 1);
    }

    public TokenSlice GetRange(int startIndex, int readBytes)
    {
        RowCursor temp = this;
        return temp.text.Substring(startIndex, readBytes);
    }

    public TokenSlice GetSpan(int startIndex, int readBytes)
    {
        RowCursor temp = this;
        // Unlike GetRange, the second number is passed to FromBounds rather than used as a length.
        return temp.text.Substring(IntRange5.FromBounds(startIndex, readBytes));
    }

    public TokenSlice GetRangeByKey(IntRange5 r)
    {
        RowCursor temp = this;
        return temp.text.Substring(r);
    }

    public override String ToString()
    {
        RowCursor temp = this;
        return temp.GetRangeByKey(new IntRange5(0, temp.GetCount())).ToText();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Does nothing here; a subclass can override it to release its own resources, and Dispose
    /// calls it with true.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
    }

    public void Dispose()
    {
        ReleaseResources(true);
        // Prevents finalization of this object after Dispose.
        System.GC.SuppressFinalize(this);
    }
    #endregion
}
