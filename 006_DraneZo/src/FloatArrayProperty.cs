/// <summary>
/// Holds a float array that is read from text, written back as text, and drawn through the graphics
/// state's DrawPolygon. Parse fills the array, ToString writes the key followed by comma-separated
/// values and a ';', and Accept passes the array along with the flag true.
/// </summary>
internal sealed class FloatArrayProperty : NumberFormatterBase
{
    private float[] values;
    public override string GetKey()
    {
        return StringDecoder2.GetString(1580393611);
    }
    public float[] GetValues()
    {
        return values;
    }
    public void SetValues(float[] newValues)
    {
        values = newValues;
    }
    public override int Parse(string text)
    {
        // The first two characters are skipped. Text of two characters or fewer leaves the values
        // unchanged, and 0 is returned either way.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            values = new float[tokenizer.RemainingCount()];
            int index = 0;
            while (tokenizer.HasNext())
            {
                values[index++] = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            }
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        IGraphicsState4 state = context.GetGraphicsState();
        state.DrawPolygon(values, true);
    }
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580393611));
        foreach (float value in values ?? new float[0])
        {
            builder.Append(FormatNumber(value, null));
            builder.Append(',');
        }
        // Removes the trailing comma. Null or empty values give only the key followed by ';'.
        if (values != null && values.Length > 0)
        {
            builder.Remove(builder.Length - 1, 1);
        }
        builder.Append(';');
        return builder.ToString();
    }
}
