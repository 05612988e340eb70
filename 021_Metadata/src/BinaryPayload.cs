using System;
using System.Linq;
using GalnoRas.Metadata.Common;

/// <summary>
/// Base for elements that carry a raw byte payload next to a typed source value supplied by
/// subclasses.
/// </summary>
internal abstract class BinaryPayload<T0> : MatroskaElement, ReadableElement, BaseElement
{
    #region Raw data storage

    /// <summary>
    /// Raw value wrapper
    /// </summary>
    private byte[]? rawData;

    #endregion Raw data storage

    #region Abstraction

    /// <summary>
    /// Gets the metadata property id
    /// </summary>
    /// <returns>
    /// The Metadata property ID
    /// </returns>
    public abstract T0 GetSourceValue();

    #endregion Abstraction

    #region Raw value access
    /// <summary>
    /// Gets raw value from the property value
    /// </summary>
    /// <returns>
    /// Raw value (byte array)
    /// </returns>
    public byte[]? GetRawData()
    {
        // Returns the stored array itself, not a copy, so callers share it with this element; null
        // when nothing was set.
        return rawData;
    }

    /// <summary>
    /// Stores the raw value
    /// </summary>
    /// <param name="data">The raw value</param>
    private void StoreRawData(byte[]? data)
    {
        rawData = data;
    }

    /// <summary>
    /// Sets the raw value
    /// </summary>
    /// <param name="data">The raw value</param>
    public void SetRawData(byte[]? data)
    {
        // Keeps the caller's reference, so later changes to that array show through here; null
        // clears the payload.
        StoreRawData(data);
    }
    #endregion Raw value access

    #region Object override methods
    /// <summary>
    /// Returns a <see cref="string" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510349317), this.GetName(), GetName(), this.GetIdentifier());
    }
    #endregion Object override methods
}
