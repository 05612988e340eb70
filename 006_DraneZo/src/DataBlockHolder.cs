using Newtonsoft.Json;

/// <summary>
/// Holds text data together with optional X and Y spacing data.
/// </summary>
internal sealed class DataBlockHolder : GraphicsObjectBase
{
    private NodeBinding2 textData;
    private NodeBinding2 xSpacingData;
    private NodeBinding2 ySpacingData;

    /// <summary>
    /// Renders the text data, with the optional spacing data, through the given context.
    /// </summary>
    /// <param name="a">Target rendering context.</param>
    public override void Accept(IGraphicsContext3 a)
    {
        // Nothing is rendered unless text data is set; spacing data without text data is ignored.
        if (textData != null)
        {
            int[] array = GetIntValues(textData);
            char[] array2 = new char[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // Only the low 16 bits of each value are kept as a UTF-16 code unit, so 0x10041
                // becomes 0x0041 ('A'); higher bits are dropped, not rejected.
                array2[i] = (char)((uint)array[i] & 0xFFFFu);
            }

            // Null spacing arrays are passed through as they are when no X or Y spacing data has
            // been assigned.
            int[] array3 = null;
            if (xSpacingData != null)
            {
                array3 = GetIntValues(xSpacingData);
            }

            int[] array4 = null;
            if (ySpacingData != null)
            {
                array4 = GetIntValues(ySpacingData);
            }

            ((ITableModel)(object)a).Render(array2, array3, array4, false);
        }
    }

    /// <summary>
    /// Gets the key of this object.
    /// </summary>
    /// <returns>Key string.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        // 168 is the same type marker written last by the serializer, so key and serialized marker
        // must change together.
        return ToHexString(168);
    }

    /// <summary>
    /// Writes the text data and the optional X/Y spacing data, followed by the type marker.
    /// </summary>
    /// <param name="a">Target writer.</param>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter a)
    {
        // Fields are written in the fixed order text, X spacing, Y spacing, and the marker byte
        // comes after them; a reader depends on this order.
        WriteAttribute(textData, a);
        WriteAttribute(xSpacingData, a);
        WriteAttribute(ySpacingData, a);
        a.WriteByte(168);
    }

    /// <summary>
    /// Assigns a data part (text or spacing) to the matching field based on its parameter.
    /// </summary>
    /// <param name="a">Data part to classify.</param>
    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        // A part whose parameter matches none of the three is ignored, and a later part with the
        // same parameter replaces the earlier one.
        if (a.GetLink() == PclParameter.TextData)
        {
            textData = a;
        }
        else if (a.GetLink() == PclParameter.XSpacingData)
        {
            xSpacingData = a;
        }
        else if (a.GetLink() == PclParameter.YSpacingData)
        {
            ySpacingData = a;
        }
    }

    /// <summary>
    /// Returns a placeholder string with the same length as the text data.
    /// </summary>
    public override string ToString()
    {
        // The result holds NUL characters, one per text value, so only its length is meaningful;
        // without text data it is empty.
        return ((textData != null)
            ? new string(new char[GetIntValues(textData).Length])
            : string.Empty);
    }

    /// <summary>Gets the text data part (or null if unset).</summary>
    public NodeBinding2 GetTextData()
    {
        return textData;
    }

    /// <summary>Sets the text data part.</summary>
    public void SetTextData(NodeBinding2 a)
    {
        textData = a;
    }

    /// <summary>Gets the X-spacing data part (or null if unset).</summary>
    public NodeBinding2 GetXSpacingData()
    {
        return xSpacingData;
    }

    /// <summary>Sets the X-spacing data part.</summary>
    public void SetXSpacingData(NodeBinding2 a)
    {
        xSpacingData = a;
    }

    /// <summary>Gets the Y-spacing data part (or null if unset).</summary>
    public NodeBinding2 GetYSpacingData()
    {
        return ySpacingData;
    }

    /// <summary>Sets the Y-spacing data part.</summary>
    public void SetYSpacingData(NodeBinding2 a)
    {
        ySpacingData = a;
    }
}
