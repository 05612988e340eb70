using System;

/// <summary>
/// Integer marker that Equals compares after the base comparison. ResetState leaves the value
/// unchanged.
/// </summary>
internal sealed class IndexedMarker : CellValue2
{
    private int markerValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="IndexedMarker"/> class.
    /// </summary>
    /// <param name="length">The marker value.</param>
    internal IndexedMarker(int length)
        : base(ElementKind4.TD_MATRIX, TokenKind3.LINEAR_DEVICE)
    {
        // This constructor fixes the token kind to LINEAR_DEVICE.
        this.markerValue = length;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IndexedMarker"/> class.
    /// </summary>
    /// <param name="type">Token kind.</param>
    /// <param name="dashlength">The marker value.</param>
    /// <param name="gap">Additional flag byte.</param>
    internal IndexedMarker(TokenKind3 type, int dashlength, byte gap)
        : base(ElementKind4.TD_MATRIX, type, gap)
    {
        this.markerValue = dashlength;
    }

    /// <summary>
    /// Gets the marker value.
    /// </summary>
    internal int GetValue()
    {
        IndexedMarker returnvalue = this;
        return returnvalue.markerValue;
    }

    /// <summary>
    /// Sets the marker value.
    /// </summary>
    internal void SetValue(int value)
    {
        this.markerValue = value;
    }

    /// <summary>
    /// Determines whether the marker value is zero.
    /// </summary>
    /// <returns>True if the value is zero.</returns>
    internal override bool IsZero()
    {
        IndexedMarker returnvalue = this;
        if (returnvalue.markerValue == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Resets the state.
    /// </summary>
    internal override void ResetState()
    {
    }

    /// <summary>
    /// Compares this marker with another value.
    /// </summary>
    /// <param name="obj">Other value.</param>
    /// <param name="lower">Comparison flag passed to the base comparison.</param>
    /// <returns>True if both are equal.</returns>
    internal override bool Equals(CellValue2 obj, bool lower = true)
    {
        // Equal only when the base comparison passes and obj is also an IndexedMarker with the
        // same value. Any other CellValue2 compares unequal.
        if (base.Equals(obj, lower) == false)
        {
            return false;
        }

        IndexedMarker ls = obj as IndexedMarker;
        if (ls != null)
        {
            return this.markerValue == ls.markerValue;
        }

        return false;
    }
}
