/*
 * Wraps a ColorStyle with accessors for its hidden flag, kind, scheme fill, offset and color. It
 * also keeps a separate alpha value on a scale where 100000 means 100%. Most getters and setters
 * pass straight through to Properties. The exceptions are the scale and opacity accessors, which
 * touch only alphaPercentage, and ApplyTint, which rewrites the adjustment list of Properties.
 */
using System.Drawing;

/// <summary>Holds the color style and the opacity of a fill.</summary>
internal
sealed class FillOpacity
{
    private const int DEFAULT_ALPHA_PERCENTAGE = 100000;
    private DocumentSession session;
    internal ColorStyle Properties;
    private int alphaPercentage = DEFAULT_ALPHA_PERCENTAGE;

    internal FillOpacity(DocumentSession newSession)
    {
        session = newSession;
        Properties = new ColorStyle(false);
    }

    public bool GetHidden()
    {
        return Properties.IsTinted();
    }

    public void SetHidden(bool value)
    {
        Properties.SetTinted(value);
    }

    public ColorKind GetKind()
    {
        return Properties.GetKind();
    }

    public RateEntry GetFill()
    {
        if (GetKind() == ColorKind.SchemeColor)
        {
            // For scheme kinds the RGB value is turned into a curve; when tinted the alpha
            // reported is forced to 0.
            CurveData nodeCurve = ReferenceTypeParser.ToPartKind(Properties.GetRgbValue());
            double alpha = Properties.GetTintAmount();
            if (Properties.IsTinted())
            {
                alpha = 0;
            }

            return new RateEntry(nodeCurve, alpha);
        }

        // Any kind other than a scheme color gives an empty curve and zero alpha.
        return new RateEntry(default(CurveData), 0);
    }

    public void SetFill(RateEntry xc)
    {
        Properties.SetKind(ColorKind.SchemeColor, ReferenceTypeParser.ToInteger(xc.GetCurve()));
        Properties.SetTintAmount(xc.GetScale());
    }

    /// <summary>
    /// Public offsets are shifted by 8 from the stored value: SetOffset(3) stores 11, and GetOffset
    /// then returns 3. The raw accessors skip the shift.
    /// </summary>
    public int GetOffset()
    {
        return Properties.GetRgbValue() - 8;
    }

    public void SetOffset(int v)
    {
        Properties.SetKind(ColorKind.ColorVal, v + 8);
    }

    internal int GetRawOffset()
    {
        return Properties.GetRgbValue();
    }

    internal void SetRawOffset(int v)
    {
        Properties.SetKind(ColorKind.ColorVal, v);
    }

    public Color GetColor()
    {
        return Properties.ResolveColor(session);
    }

    public void SetColor(Color value)
    {
        Properties.SetKind(ColorKind.HtmlColor, value.ToArgb());
    }

    internal int GetScale()
    {
        return alphaPercentage;
    }

    internal void SetScale(int v)
    {
        alphaPercentage = v;
    }

    internal double GetOpacity()
    {
        // Returns the complement of alphaPercentage as a fraction rounded to two places, so 25000
        // gives 0.75.
        return System.Math.Round((DEFAULT_ALPHA_PERCENTAGE - this.alphaPercentage) / (double)DEFAULT_ALPHA_PERCENTAGE, 2);
    }

    internal void SetTransparency(double v)
    {
        // Stores v scaled to 100000 and rounded half up: 0.3 gives 30000, and GetOpacity then
        // reports 0.7.
        this.alphaPercentage = (int)(v * (double)DEFAULT_ALPHA_PERCENTAGE + 0.5);
    }

    public void SetAmount(double d0)
    {
        // Hands the value to the ColorStyle's own ApplyTint, not to the ApplyTint of this class.
        this.Properties.ApplyTint(d0);
    }

    internal void ApplyTint(double d0)
    {
        AdjustmentList modArray = this.Properties.GetOrCreateAdjustments();

        for (int i = 0; i < modArray.Count; i++)
        {
            ItemRef lpct = modArray[i];
            // Clears every earlier Mod, Offset, AlphaMod, AlphaOffset, Tint or zero-valued target.
            // RemoveAt(i--) re-examines the slot that the next item shifts into.
            if (lpct.Target == AdjustmentType.Mod || lpct.Target == AdjustmentType.Offset || lpct.Target == AdjustmentType.AlphaMod || lpct.Target == AdjustmentType.AlphaOffset || lpct.Target == AdjustmentType.Tint || (int)lpct.Target == 0)
            {
                modArray.RemoveAt(i--);
            }
        }

        // Zero leaves the list without these adjustments. A positive d0 of 0.25 passes AlphaMod
        // 75000 and AlphaOffset 25000 to ebr, while a negative d0 of -0.4 passes only AlphaMod
        // 60000.
        if (d0 != 0)
        {
            if (d0 > 0)
            {
                modArray.ebr(AdjustmentType.AlphaMod, 100000 - (int)(d0 * (double)DEFAULT_ALPHA_PERCENTAGE));
                modArray.ebr(AdjustmentType.AlphaOffset, (int)(d0 * DEFAULT_ALPHA_PERCENTAGE));
            }
            else
            {
                modArray.ebr(AdjustmentType.AlphaMod, 100000 - (int)((double)DEFAULT_ALPHA_PERCENTAGE * System.Math.Abs(d0)));
            }
        }
    }
}
