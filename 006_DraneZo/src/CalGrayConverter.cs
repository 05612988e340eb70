/*
 * Converts one calibrated gray component into three output values. The single-value Calculate
 * copies the gray value into all three input slots and passes them to ApplyScaled. The batch
 * Calculate runs that for each input value through two reused buffer fields. Transform scales each
 * of the first three values from GetFirstValues by the input raised to the gamma that GetGamma
 * reads from the color-space dictionary.
 */
using System;

/// <summary>
/// Converts calibrated gray values.
/// </summary>
internal sealed partial class CalGrayConverter : ColorConverter3
{
    /// <summary>
    /// Runs the single-parameter constructor first, then stores the range as the lookup table.
    /// </summary>
    public CalGrayConverter(IMutableNodeList parameters, INamedValue range)
        : this(parameters)
    {
        this.lookupTable = range;
    }

    public override double[] Calculate(double[] input, double[] output)
    {
        // Repeats the one gray value three times, so every channel starts from the same input.
        var argsIn = new double[] { input[0], input[0], input[0] };
        var argsOut = output;

        ApplyScaled(argsIn, argsOut);

        // Returns the caller's array, so the result is whatever ApplyScaled wrote into it.
        return output;
    }

    /// <summary>
    /// Reads length gray values and writes three values for each one, so output needs 3 × length
    /// slots; for length 2, output[0..5] are filled.
    /// </summary>
    public override double[] Calculate(double[] input, double[] output, int length)
    {
        var argsIn = scalarBuffer;
        var argsOut = tripleBuffer;

        var index = 0;
        for (int i = 0; i < length; i++)
        {
            argsIn[0] = input[i];
            // The scalar and triple buffers are fields reused on every iteration and every call.
            argsOut = Calculate(argsIn, argsOut);
            output[index++] = argsOut[0];
            output[index++] = argsOut[1];
            output[index++] = argsOut[2];
        }

        return output;
    }

    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.CalGray;
    }

    public override int GetBitsPerComponent()
    {
        return 1;
    }

    public override IDataSource2 GetDecodeParms()
    {
        return new CalGrayColorSpace();
    }

    /// <summary>
    /// Adds a range check to the base check: any component below 0 or above 1 makes the input
    /// invalid.
    /// </summary>
    protected override bool IsValidInput(double[] input)
    {
        if (!base.IsValidInput(input))
        {
            return false;
        }

        foreach (var x in input)
        {
            if (x < 0 || x > 1)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only inData[0] is used. For example, with gamma 2, input 0.5 and a first value of 1, the red
    /// value is 1 × 0.25 = 0.25.
    /// </summary>
    public override double[] Transform(double[] inData)
    {
        if (inData == null || inData.Length == 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580707277));
        }

        var input = inData[0];
        var r = this.GetFirstValues()[0] * Math.Pow(input, GetGamma());
        var g = this.GetFirstValues()[1] * Math.Pow(input, GetGamma());
        var b = this.GetFirstValues()[2] * Math.Pow(input, GetGamma());

        return new double[] { r, g, b };
    }

    /// <summary>
    /// Falls back to 1.0 when the key is absent, which makes Transform linear in the input.
    /// </summary>
    protected double GetGamma()
    {
        if (!GetColorSpace2().ContainsKey(StringDecoder2.GetString(1580594129)))
        {
            return 1.0;
        }

        double gammaValue = GetColorSpace2()[StringDecoder2.GetString(1580594129)].AsNumber().DoubleValue();

        return gammaValue;
    }
}
