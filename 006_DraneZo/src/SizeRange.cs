/*
 * Holds a pair of float limits parsed from text and applies them to a graphics state's path state.
 * Both limits start at the sentinel -1.0737418e+09f. Apply passes them on only when both are above
 * that sentinel, so a range that was never parsed changes nothing. ToString writes the name, then
 * both values separated by a comma, then a semicolon.
 */
using System;
using System.Text;

internal sealed class SizeRange : upv
{
    private float minValue = -1.0737418e+09f;
    private float maxValue = -1.0737418e+09f;

    public SizeRange()
    {
    }

    public override string Name()
    {
        return StringDecoder.cnxq(-1297223835);
    }

    public float GetMinValue()
    {
        return minValue;
    }

    public void SetMinValue(float value)
    {
        minValue = value;
    }

    public float GetMaxValue()
    {
        return maxValue;
    }

    public void SetMaxValue(float value)
    {
        maxValue = value;
    }

    /// <summary>
    /// Deserializes class instance from its string representation.
    /// </summary>
    /// <param name="str">String representation of class instance.</param>
    /// <returns>Always 0.</returns>
    public override int Parse(string str)
    {
        // Strings of two characters or fewer leave both values unchanged. Longer ones skip the
        // first two characters and read two values with the flfv format. The result is 0 in both
        // cases.
        if (str.Length > 2)
        {
            nmm parser = new nmm(str.Substring(2), StringDecoder.cnxq(-1297223685));

            minValue = float.Parse(parser.dtsn(), flfv);
            maxValue = float.Parse(parser.dtsn(), flfv);
        }

        return 0;
    }

    public override void Apply(IGraphicsState3 state)
    {
        if (minValue > -1.0737418e+09f && maxValue > -1.0737418e+09f)
        {
            state.GetPathState().__n216d79ea69d7b4cf0d9ed96d(minValue, maxValue, true, false);
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(StringDecoder.cnxq(-1297223835));
        sb.Append(__nee27f52598f7fcb2fe235991(minValue, null));
        sb.Append(',');
        sb.Append(__nee27f52598f7fcb2fe235991(maxValue, null));
        sb.Append(';');
        return sb.ToString();
    }
}
