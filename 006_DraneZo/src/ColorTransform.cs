using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Globalization;

/// <summary>
/// A color in a profile-defined space, turned into RGB by running the profile's function and then a
/// fixed conversion function.
/// </summary>
internal sealed class ColorTransform : ColorValue
{
    private ColorProfile profile;
    internal ColorTransform(ColorProfile profile, float alpha, params float[] color)
        : this(profile, color)
    {
        this.alpha = alpha;
    }
    /// <summary>
    /// -1 means no alpha was given; ToColorSpaceString writes alpha only when it is above zero.
    /// </summary>
    private float alpha = -1.0f;
    internal ColorTransform(ColorProfile profile, params float[] color)
    {
        profile.GetDomain();
        int length = color.Length;
        // Exactly five components means the first is alpha: {0.5, 0.1, 0.2, 0.3, 0.4} gives alpha
        // 0.5 and four tints. Any other length is all tints.
        if (length == 5)
        {
            alpha = color[0];
            length--;
        }
        this.profile = profile;
        tints = new float[length];
        for (int i = color.Length - length; i < color.Length; i++)
        {
            tints[i - (color.Length - length)] = color[i];
        }
    }
    /// <summary>
    /// Loaded once per process and shared by every instance.
    /// </summary>
    private static readonly Stream ConversionFunction = ResLoader.GetStream(StringTable2.GetString2(2121783788), StringTable2.GetString2(2121810928), Assembly.GetExecutingAssembly());
    internal string ProfileName()
    {
        var result = this.profile.GetName();
        return result;
    }

    public ColorProfile GetProfile()
    {
        CheckTints();
        this.profile.GetDomain();
        return this.profile;
    }
    internal float GetAlpha()
    {
        var result = this.alpha;
        return result;
    }

    internal override string ToColorSpaceString()
    {
        var result0 = StringTable2.GetString2(2121761218);
        result0 += this.profile.GetName() + StringTable2.GetString2(2122307402);
        if (this.alpha > 0)
        {
            result0 += (this.alpha.ToString(StringTable2.GetString2(2121811893), (IFormatProvider)CultureInfo.InvariantCulture) + StringTable2.GetString2(2122303845));
        }
        foreach (var tint in this.tints)
        {
            result0 += (tint.ToString(StringTable2.GetString2(2121811893), (IFormatProvider)CultureInfo.InvariantCulture) + StringTable2.GetString2(2122303845));
        }
        // Drops the trailing commas left after the last value.
        var result = result0.TrimEnd(',');
        return result;
    }

    public override Color ToColor()
    {
        CheckTints();
        this.profile.GetDomain();
        double[] array = new double[this.tints.Length];
        for (int i = 0; i < this.tints.Length; i++)
            array[i] = this.tints[i];
        // The profile's stream is read on every call, so it must be rewound first.
        this.profile.GetFunctionStream().Seek(0L, SeekOrigin.Begin);
        ColorProfileCalculator calculator = new ColorProfileCalculator();
        calculator.ReadPostScriptCalculator(this.profile.GetFunctionStream());
        calculator.ReadPostScriptCalculator(ConversionFunction);
        double[] array2 = new double[3];
        calculator.Calculate(array, array2);
        var result = Color.FromArgb(ColorValue.ToByte(this.alpha), ColorValue.ToByte(array2[0]), ColorValue.ToByte(array2[1]), ColorValue.ToByte(array2[2]));
        return result;
    }
    internal override ColorValue Clone()
    {
        CheckTints();
        // The tint array is copied, so the clone never shares it with this instance.
        return new ColorTransform(profile, alpha, (float[])tints.Clone());
    }
    internal override void Release()
    {
        profile.Dispose();
        base.Release();
    }
}
