/*
 * Converts a float array value to and from space-separated text. ParseValue splits the text on
 * spaces and parses each piece with LoadContext.ParseFloat. FormatValue writes each element in
 * invariant culture followed by a space, and Clone copies a value by formatting it and parsing the
 * result.
 */
using System.Globalization;
using System.Text;

internal sealed class FloatArrayConverter : ConverterBase4
{
    protected override ConverterBase4 Clone()
    {
        FloatArrayConverter converter = new FloatArrayConverter();
        converter.ParseValue(FormatValue());
        return converter;
    }

    public override bool ParseValue(string val)
    {
        string text = val.Trim(' ');
        // Input that is empty or only spaces leaves the current value as it was, and the method
        // still returns true.
        if (text.Length > 0)
        {
            string[] array = text.Split(' ');
            SetValue(new float[array.Length]);
            for (int i = 0; i < array.Length; i++)
            {
                float value = LoadContext.ParseFloat(array[i]);
                ((float[])GetValue())[i] = value;
            }
        }
        return true;
    }

    public override string FormatValue()
    {
        StringBuilder text = new StringBuilder();
        float[] array = (float[])GetValue();
        foreach (float value in array)
        {
            // Every element is followed by a space, so {1.5, 2} becomes "1.5 2 " and the trailing
            // space is removed by the Trim in ParseValue.
            text.Append(value.ToString(CultureInfo.InvariantCulture)).Append(' ');
        }
        return text.ToString();
    }
}
