using System.Text;

/// <summary>
/// The OffsetPair value.
/// </summary>
internal sealed class OffsetPair : NumberFormatterBase
{
    /// <summary>
    /// The vertical offset.
    /// </summary>
    private float verticalOffset;

    /// <summary>
    /// The horizontal offset.
    /// </summary>
    private float horizontalOffset = 1;

    /// <summary>
    /// The constructor of OffsetPair.
    /// </summary>
    public OffsetPair()
    {
    }

    /// <summary>
    /// Get the name of the element node.
    /// </summary>
    /// <returns>The name of the element node.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196534);
    }

    /// <summary>
    /// Get the value of the horizontal offset.
    /// </summary>
    /// <returns>The value of the horizontal offset.</returns>
    public float GetHorizontalOffset()
    {
        return this.horizontalOffset;
    }

    /// <summary>
    /// Set the value of the horizontal offset.
    /// </summary>
    /// <param name="value">The value of the horizontal offset.</param>
    public void SetHorizontalOffset(float value)
    {
        this.horizontalOffset = value;
    }

    /// <summary>
    /// Get the value of the vertical offset.
    /// </summary>
    /// <returns>The value of the vertical offset.</returns>
    public float GetVerticalOffset()
    {
        return this.verticalOffset;
    }

    /// <summary>
    /// Set the value of the vertical offset.
    /// </summary>
    /// <param name="value">The value of the vertical offset.</param>
    public void SetVerticalOffset(float value)
    {
        this.verticalOffset = value;
    }

    /// <summary>
    /// Set Attribute.
    /// </summary>
    /// <param name="tok">Key.</param>
    /// <returns>Status code.</returns>
    public override int SetAttribute(string tok)
    {
        // The first two characters are a prefix and are skipped; a token of two characters or
        // fewer leaves both offsets and IsEnabled unchanged.
        if (tok.Length > 2)
        {
            // Both NextToken calls must succeed; a token with one number fails in the second
            // parse, and IsEnabled stays false.
            Tokenizer w = new Tokenizer(tok.Substring(2), StringDecoder2.GetString(1581196675));

            // Parsing uses the shared NumberFormat so the decimal separator does not follow the
            // current culture.
            horizontalOffset = float.Parse(w.NextToken(), NumberFormatterBase.NumberFormat);
            verticalOffset = float.Parse(w.NextToken(), NumberFormatterBase.NumberFormat);
            IsEnabled = true;
        }

        return 0;
    }

    /// <summary>
    /// Apply the offsets to the graphics context.
    /// </summary>
    /// <param name="parentElement">The graphics context.</param>
    public override void Accept(IGraphicsContext3 parentElement)
    {
        // The offsets go into the clip object of the current graphics state, not into the state
        // itself.
        var o = parentElement.GetGraphicsState().GetClip();
        o.SetVector(this.horizontalOffset, this.verticalOffset);
    }

    /// <summary>
    /// Convert model to string.
    /// </summary>
    /// <returns> String which represent model.</returns>
    public override string ToString()
    {
        StringBuilder str = new StringBuilder(StringDecoder2.GetString(1581196534));
        // When not enabled only the key and the closing semicolon are written, so default offsets
        // are never emitted.
        if (IsEnabled)
        {
            str.Append(FormatNumber(horizontalOffset, null));
            str.Append(',');
            str.Append(FormatNumber(verticalOffset, null));
        }

        str.Append(';');
        return str.ToString();
    }
}
