using System.Text;

/// <summary>
/// Represents a content operator with a single float array operand.
/// </summary>
internal sealed class FloatArrayBlock : NumberFormatterBase
{
    internal float[] values;
    /// <summary>
    /// Gets the content operator keyword
    /// </summary>
    public override string GetKey() => StringDecoder2.GetString(1581196470);
    /// <summary>
    /// Gets the float[] value for this operator.
    /// </summary>
    public float[] GetValues() => this.values;
    /// <summary>
    /// Sets the float[] value for this operator.
    /// </summary>
    public void SetValues(float[] values) => this.values = values;
    /// <summary>
    /// Reads the float operands that follow the operator keyword.
    /// </summary>
    /// <returns>Always returns 0</returns>
    public override int __nffe9dc188f2578eaab895e81(string content)
    {
        if (content.Length > 2)
        {
            Tokenizer floats = new Tokenizer(content.Substring(2), StringDecoder2.GetString(1581196675));
            values = new float[floats.RemainingCount()];
            int index = 0;
            while (floats.HasNext())
            {
                values[index++] = float.Parse(floats.NextToken(), NumberFormatterBase.bbsu);
            }
        }
        return 0;
    }
    /// <summary>
    /// Processes a visitor.
    /// </summary>
    /// <param name="visitor">The visitor to be processed.</param>
    public override void Accept(IGraphicsContext3 visitor) => visitor.__na319ac8a7cbbde6d27a2be11().ApplyTransform(true, this.values);
    /// <summary>
    /// Returns a string representation of this object.
    /// </summary>
    /// <returns>Returns a string of the floats array and the operator.</returns>
    public override string ToString()
    {
        var builder = new StringBuilder(StringDecoder2.GetString(1581196470));
        if (values != null)
        {
            foreach (var value in this.GetValues())
            {
                builder.Append(FormatNumber(value, null));
                builder.Append(',');
            }
            if (values.Length > 0)
                builder.Remove(builder.Length - 1, 1);
        }
        builder.Append(';');
        return builder.ToString();
    }
}
