/// <summary>
/// Keeps a color as hue in degrees, saturation and lightness. One constructor takes these directly,
/// the other converts from RGB channels, and the conversion method turns them back into an
/// RgbColor3 that carries the weight.
/// </summary>
internal sealed class HslColor : ParametricFunction
{
    public HslColor(float a, float b, float c, float d)
        : base(d)
    {
        this.SetCoefficients(new float[]
        {
            a,
            b,
            c
        });
    }

    /// <summary>
    /// The array needs at least three entries. The maximum's index decides the hue formula, and
    /// only indexes 0, 1 and 2 set a hue; any other index leaves it at 0.
    /// </summary>
    public HslColor(float[] a, float b)
        : base(b)
    {
        float num = a[0];
        float num2 = a[0];
        float num3 = 0f;
        // Finds the smallest and largest entries and the index of the largest. On a tie the later
        // index wins, because the test is >=.
        for (int i = 0; i < a.Length - 1; i++)
        {
            if (a[i + 1] <= num)
            {
                num = a[i + 1];
            }
            if (a[i + 1] >= num2)
            {
                num2 = a[i + 1];
                num3 = (float)(i + 1);
            }
        }
        float num4 = 0f;
        if (num3 == 0f)
        {
            // Worked example, {0.2, 0.8, 0.4}: the maximum is at index 1, so the hue is
            // 2+(0.4-0.2)/0.6 = 2.333, times 60 = 140 degrees.
            num4 = (a[1] - a[2]) / (num2 - num);
        }
        if (num3 == 1f)
        {
            num4 = 2f + (a[2] - a[0]) / (num2 - num);
        }
        if (num3 == 2f)
        {
            num4 = 4f + (a[0] - a[1]) / (num2 - num);
        }
        num4 *= 60f;
        if (num4 < 0f)
        {
            // A red-led color with more blue than green gives a negative hue, for example -30,
            // which wraps to 330.
            num4 += 360f;
        }
        // For the example, the lightness is 0.5. Since 0.5 is not below 0.5, the saturation is
        // 0.6/(2-0.8-0.2) = 0.6.
        float num5 = (num + num2) / 2f;
        float num7;
        if (num == num2)
        {
            num7 = 0f;
        }
        else if (num5 < 0.5)
        {
            num7 = (num2 - num) / (num2 + num);
        }
        else
        {
            num7 = (num2 - num) / (2f - num2 - num);
        }
        this.SetCoefficients(new float[]
        {
            num4,
            num7,
            num5
        });
    }

    internal float GetHue()
    {
        return base.__ndaf3611ad1171bd7ee52d614()[0];
    }

    public override RgbColor3 __na55c29a7816abba4f1fa36ad()
    {
        float num = base.__ndaf3611ad1171bd7ee52d614()[0];
        float num2 = base.__ndaf3611ad1171bd7ee52d614()[1];
        float num3 = base.__ndaf3611ad1171bd7ee52d614()[2];
        // The hue is turned into sixths of the circle, from 0 to 6; 140 degrees becomes 2.333.
        num /= 60f;
        float t;
        if (num3 <= 0.5)
        {
            t = num3 * (num2 + 1f);
        }
        else
        {
            // For S=0.6 and L=0.5, t=0.8 and s=0.2. Sampling the curve at 4.333, 2.333 and 0.333
            // gives R=0.2, G=0.8 and B=0.4, the starting color.
            t = num3 + num2 - num3 * num2;
        }
        float s = num3 * 2f - t;
        return new RgbColor3(HslColor.HueToRgb(s, t, num + 2f), HslColor.HueToRgb(s, t, num), HslColor.HueToRgb(s, t, num - 2f), base.GetWeight());
    }

    protected override string GetOperatorName()
    {
        return StringTable5.Lookup(-844953440);
    }

    protected override bool ShouldScale(int a)
    {
        // False only for index 0, which holds the hue.
        return a != 0;
    }

    protected override ColorSpace3 CreateEvaluator()
    {
        return (ColorSpace3)1;
    }

    /// <summary>
    /// Wraps c once into [0,6). The value rises from a to b over [0,1), holds at b until 3, falls
    /// back to a by 4, and stays at a after that.
    /// </summary>
    private static float HueToRgb(float a, float b, float c)
    {
        if (c < 0f)
        {
            c += 6f;
        }
        if (c >= 6f)
        {
            c -= 6f;
        }
        if (c < 1f)
        {
            return (b - a) * c + a;
        }
        if (c < 3f)
        {
            return b;
        }
        if (c < 4f)
        {
            return (b - a) * (4f - c) + a;
        }
        return a;
    }
}
