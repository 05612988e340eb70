using System;
using System.Text;

/// <summary>
/// Formats weights as the label followed by the values in parentheses, shown as percents unless
/// full values are asked for. Weights start null, so a subclass must set them before formatting.
/// </summary>
internal abstract class ValueSeries : ValueSeriesBase
{
    private float[] weights;
    private float scale;

    protected abstract string GetLabel();
    public abstract RenderPlan BuildPlan();
    protected abstract LayoutDescriptor CreateDescriptor();

    /// <summary>
    /// protected constructor
    /// </summary>
    /// <param name="scale">initial scale</param>
    protected ValueSeries(float scale)
    {
        SetScale(scale);
    }

    /// <summary>
    /// Gets descriptor
    /// </summary>
    public LayoutDescriptor GetDescriptor()
    {
        return CreateDescriptor();
    }

    /// <summary>
    /// Gets weights
    /// </summary>
    public float[] GetWeights()
    {
        return weights;
    }

    protected void SetWeights(float[] value)
    {
        weights = value;
    }

    public float GetScale()
    {
        return scale;
    }

    protected void SetScale(float value)
    {
        scale = value;
    }

    /// <summary>
    /// Returns values as string
    /// </summary>
    /// <returns>values as string</returns>
    public override string ToString()
    {
        // fullVal is true, so ToString never shows percents; values are rounded to 3 digits.
        string result = FormatValues(false, true, 3);
        return result;
    }

    public string FormatValues(bool writeFunctionSymbol, bool fullVal, int digits)
    {
        // The builder comes from a pool and goes back only after ToString has copied its content.
        StringBuilder result = StringBuilderPool.afyo();
        result.Append(GetLabel());
        if (writeFunctionSymbol)
        {
            // The 'a' after the label pairs with the scale written before the closing parenthesis.
            result.Append('a');
        }
        result.Append('(');
        int i;
        float currVal;

        for (i = 0; i < GetWeights().Length; ++i)
        {
            // Transform is applied before the percent division.
            currVal = Transform(GetWeights()[i]);

            bool isPercent = !fullVal && ShowPercent(i);
            if (isPercent)
            {
                // With the defaults, a weight of 0.5 becomes 0.5 / 0.01 = 50 and is written with
                // '%'. A step size of 0 gives infinity or NaN in float division, not an exception.
                currVal = currVal / GetStepSize(i);
            }

            // The float is widened to double and rounded to digits places.
            result.AppendFormat(NumberFormats.basb, StringTable.euzi(-924811548), Math.Round(currVal, digits));
            if (isPercent)
            {
                // Adds percent symbol to show that the value is a percentage
                result.Append('%');
            }
            // Separator is added until last item is met
            if (i < GetWeights().Length - 1)
            {
                result.Append(StringTable.euzi(-924833437));
            }
        }
        if (writeFunctionSymbol)
        {
            result.AppendFormat(NumberFormats.basb, StringTable.euzi(-924470403), Math.Round(GetScale(), digits));
        }
        result.Append(')');
        string res = result.ToString();
        StringBuilderPool.afyp(result);
        return res;
    }

    /// <summary>Indicates whether is value percent </summary>
    /// <param name="i">Item index</param>
    /// <returns>true if val is percent</returns>
    protected virtual bool ShowPercent(int i)
    {
        return true;
    }

    /// <summary>Gets value to divide value to convert it in percent notation</summary>
    /// <param name="i">Item index</param>
    /// <returns>Value to convert it to percent</returns>
    protected virtual float GetStepSize(int i)
    {
        // Dividing by 0.01 turns a fraction into percent.
        return 0.01f;
    }

    /// <summary>
    /// returns value that shall be returned
    /// </summary>
    /// <param name="value">input value</param>
    /// <returns>value to be returned</returns>
    protected virtual float Transform(float value)
    {
        return value;
    }
}
