using System;
using System.Collections;
using System.Diagnostics;

#pragma warning disable CS1591

/// <summary>
/// The Enumerator holds the actual collection that it is returning an enumerator for.
/// As such, if the underlying collection is modified the Enumerator will continue to
/// return values describing the same collection it was initialized with.
/// </summary>
internal sealed class SignatureEnumerator : IEnumerator
{
    /// <summary>
    /// The ArrayList.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList list;

    /// <summary>
    /// Index of the current element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int index = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="SignatureEnumerator"/> class.
    /// </summary>
    /// <param name="arl"> Used for the array list.</param>
    public SignatureEnumerator(ArrayList arl)
    {
        this.list = arl;
    }

    /// <summary>
    /// Advances the enumerator to the next element of the collection.
    /// </summary>
    /// <returns>True if the enumerator was successfully advanced to the next element.</returns>
    public bool MoveNext()
    {
        // After MoveNext returns false, the index stays past the end until Reset is called.
        this.index++;
        return this.index < this.list.Count;
    }

    /// <summary>
    /// This method is due to the interface.
    /// </summary>
    public void Reset()
    {
        this.index = -1;
    }

    /// <summary>
    /// Gets current value.
    /// </summary>
    public object Current
    {
        get
        {
            try
            {
                // An out-of-range index, before the first MoveNext or after the end, is reported
                // as InvalidOperationException as IEnumerator requires.
                return this.list[this.index];
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidOperationException();
            }
        }
    }
}
