/*
 * Holds a float array parsed from text and applies it to a graphics state as a matrix. It writes
 * the array back as the key string, then the comma-separated values, then a closing semicolon.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
internal sealed class FloatArrayValue3 : NumberFormatterBase
{
    private float[] values;
    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196525);
    }
    public float[] GetValues()
    {
        return values;
    }
    public void SetValues(float[] newValues)
    {
        values = newValues;
    }
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // The first two characters are skipped. Text of two characters or fewer leaves both values
        // and IsEnabled unchanged.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            values = new float[tokenizer.RemainingCount()];
            int index = 0;
            while (tokenizer.HasNext())
            {
                values[index++] = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            }
            // Only exactly four parsed values mark the value as enabled. Any other count keeps the
            // parsed array but leaves IsEnabled as it was.
            if (values.Length == 4)
            {
                IsEnabled = true;
            }
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context)
    {
        IGraphicsState4 state = context.__na319ac8a7cbbde6d27a2be11();
        // The array is passed as it is, whether or not parsing set IsEnabled.
        state.SetMatrix(values);
    }
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581196525));
        if (IsEnabled)
        {
            float[] array = GetValues();
            foreach (float value in array)
            {
                stringBuilder.Append(FormatNumber(value, null));
                stringBuilder.Append(',');
            }
            // This removes the trailing comma. An empty array appends no comma, so the check keeps
            // the last character of the key from being trimmed.
            if (stringBuilder[stringBuilder.Length - 1] == ',')
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
