using System;
using System.Collections.Generic;

/// <summary>
/// This class represents a limited view of a <see cref="List{T}" />. A ListSegment is defined by a reference to a list, a start index, and a length.<br />This allows extraction (as a view) of a subset of the source list without having to copy any data.
/// </summary>
/// <typeparam name="T">The type of the item in the list.</typeparam>
internal sealed class ListSegment<T>
{
    /// <summary>
    /// The slice is kept as pos and len over the source list; the end index is always derived as
    /// pos plus len, never stored.
    /// </summary>
    private List<T> source;
    private int pos;
    private int len;
    /// <summary>
    /// Creates a new instance of <see cref="ListSegment{T}" />
    /// </summary>
    /// <param name="list">
    /// The source <see cref="List{T}" />
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <span class="keyword">null</span> was passed for the <paramref name="list" />.</exception>
    public ListSegment(List<T> list)
    {
        if (list == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580863694));
        // Source must be assigned before SetOffset and SetLength, since both read Source().Count
        // and would fail on a null list.
        source = list;
        // On a fresh instance pos and len are zero, so EndIndex is 0 and the offset stays 0;
        // SetLength then covers the whole list.
        SetOffset(0);
        SetLength(list.Count);
    }
    /// <summary>
    /// Returns the item a specified offset from the start of the slice. 
    /// </summary>
    /// <param name="index">The offset from the start of the slice. </param>
    /// <returns>The item at the specified offset from the start of the slice. </returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// 	<paramref name="index" /> is less than zero or not less than the length of the slice.</exception>
    public T GetItem(int index)
    {
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580863683));
        }
        if (index >= Length())
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580863683));
        }
        // The index is relative to the slice, so it is shifted by the offset; with offset 3 and
        // index 1 this reads source[4].
        return source[Offset() + index];
    }
    /// <summary>
    /// Advances the start of the slice by the specified amount.
    /// </summary>
    /// <param name="count">The amount by which to advance the start of the slice. </param>
    public void Advance(int count)
    {
        // A negative count moves the start back toward the list start; the end stays where it was.
        SetOffset(Offset() + count);
    }
    /// <summary>
    /// Moves the end of the slice earlier by the specified amount.
    /// </summary>
    /// <param name="count">The amount by which to advance the end of the slice. The end of the slice is advanced toward the start of the slice. </param>
    public void Retreat(int count)
    {
        // An end moved before the start yields an empty slice, not an error.
        SetEndIndex(EndIndex() - count);
    }
    /// <summary>
    /// Creates a duplicate of the current instance.
    /// </summary>
    /// <returns>The duplicated instance.</returns>
    public ListSegment<T> Clone()
    {
        // The copy shares the same source list; later changes to offset or length on either copy
        // do not affect the other.
        ListSegment<T> obj = (ListSegment<T>)MemberwiseClone();
        return obj;
    }
    /// <summary>
    /// Returns the first item of the slice.
    /// </summary>
    /// <returns>The first item in the slice.</returns>
    /// <exception cref="ArgumentOutOfRangeException">The slice is empty.</exception>
    public T First()
    {
        T result = GetItem(0);
        return result;
    }
    /// <summary>
    /// Returns whether or not the slice contains at least one item. 
    /// </summary>
    /// <returns>
    /// 	<span class="keyword">true</span> if the slice is not empty; otherwise returns <span class="keyword">false</span></returns>
    public bool HasItems()
    {
        bool result = Length() > 0;
        return result;
    }
    /// <summary>
    /// Returns the last item of the slice.
    /// </summary>
    /// <returns>The last item in the slice.</returns>
    /// <exception cref="ArgumentOutOfRangeException">The slice is empty.</exception>
    public T Last()
    {
        // On an empty slice this asks for index -1, which GetItem rejects with
        // ArgumentOutOfRangeException.
        T result = GetItem(Length() - 1);
        return result;
    }
    /// <summary>
    /// Gets the start index of the slice within the source list.
    /// </summary>
    /// <returns>The start index of the slice within the source list</returns>
    public int Offset()
    {
        int result = this.pos;
        return result;
    }
    /// <summary>
    /// Sets the start index of the slice within the source list.
    /// </summary>
    /// <param name="start">The start index of the slice.</param>
    public void SetOffset(int start)
    {
        // The end is captured before pos changes so that moving the start keeps the end fixed and
        // shrinks the length instead.
        int end = EndIndex();
        if (start <= EndIndex())
        {
            pos = start;
        }
        else
        {
            // A start past the end is clamped to the end, leaving an empty slice rather than a
            // negative length.
            pos = EndIndex();
        }
        // Example: pos 2, len 5, end 7; SetOffset(4) gives pos 4 and length 3.
        SetLength(end - pos);
    }
    /// <summary>
    /// Gets the end index of the slice within the source list.
    /// </summary>
    /// <returns>The end index of the slice within the source list</returns>
    public int EndIndex()
    {
        int result = Offset() + Length();
        return result;
    }
    /// <summary>
    /// Sets the end index of the slice within the source list.
    /// </summary>
    /// <param name="end">The end index of the slice.</param>
    public void SetEndIndex(int end)
    {
        // Length is never made negative; an end before the start collapses the slice to zero
        // items.
        if (end < Offset())
        {
            SetLength(0);
        }
        else
        {
            SetLength(end - pos);
        }
    }
    /// <summary>
    /// Gets the length of the slice.
    /// </summary>
    /// <returns>The length of the slice from the start index.</returns>
    public int Length()
    {
        int result = this.len;
        return result;
    }
    /// <summary>
    /// Sets the length of the slice, limited to the end of the source list.
    /// </summary>
    /// <param name="length">The length of the slice.</param>
    public void SetLength(int length)
    {
        // The length is clipped at the list end; with 10 items and offset 8, a request for 5 gives
        // length 2.
        if (Offset() + length > Source().Count)
        {
            len = Source().Count - Offset();
        }
        else
        {
            len = length;
        }
    }
    /// <summary>
    /// Gets the source list of the slice.
    /// </summary>
    /// <returns>The source <see cref="List{T}" /></returns>
    public List<T> Source()
    {
        List<T> result = this.source;
        return result;
    }
    /// <summary>
    /// Sets the source list of the slice.
    /// </summary>
    /// <param name="value">The source <see cref="List{T}" /></param>
    public void SetSource(List<T> value)
    {
        // Offset and length are not rechecked against the new list, so they may exceed its Count
        // until set again.
        source = value;
    }
}
