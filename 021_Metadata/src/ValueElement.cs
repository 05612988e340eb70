using System;

/// <summary>
/// EBML data entry
/// </summary>
internal sealed class ValueElement : TagDefinition
{
    /// <summary>
    /// Data value
    /// </summary>
    private object dataValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueElement" /> class.
    /// </summary>
    /// <param name="id">ID.</param>
    /// <param name="type">Type.</param>
    /// <param name="isUnknownSize">Indicates whether size is unknown.</param>
    /// <param name="isReserved">Indicates whether Entry is reserved.</param>
    /// <param name="name">Name.</param>
    /// <param name="size">Size.</param>
    /// <param name="dataValue">Data value.</param>
    public ValueElement(int id, ElementDataType type, bool isUnknownSize, bool isReserved, string name, long size, object dataValue)
        : base(id, type, isUnknownSize, isReserved, name, size)
    {
        // EBML master elements contain child elements, not a single value, so this type rejects
        // them. The check runs only after the base constructor.
        if (type == ElementDataType.MasterElement)
        {
            throw new ArgumentException(StringTable.GetTagName(-510349453));
        }

        // Any object, including null, is stored. It is not checked against the declared element
        // type.
        this.SetDataValue(dataValue);
    }

    /// <summary>
    /// Gets the data value.
    /// </summary>
    /// <returns>
    /// The data value.
    /// </returns>
    public object GetValue()
    {
        return this.dataValue;
    }

    /// <summary>
    /// Sets the data value.
    /// </summary>
    /// <param name="value">The data value.</param>
    private void SetDataValue(object value)
    {
        this.dataValue = value;
    }
}
