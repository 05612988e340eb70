/// <summary>
/// Holds a float under key "DW", parsed with bbsu from the text minus its first two characters and
/// its last. Accept passes the value, converted through InchesToPoints, to the context only when it
/// lies between 0 and 32767. ToString prints it with four-digit formatting after DefaultLabel.
/// </summary>
internal sealed class NumericSetting : NumberFormatterBase
{
    public override string GetKey() => "DW";

    private float width;

    public float GetValue()
    {
        return this.width;
    }

    public void SetValue(float newWidth)
    {
        this.width = newWidth;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        this.width = float.Parse(text[2..^1], bbsu);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (this.width >= 0 && this.width <= 32767)
        {
            context.__na319ac8a7cbbde6d27a2be11().__n3a8b140414a7189af91fe5db(PageGeometry.InchesToPoints(this.width));
        }
    }

    public override string ToString()
    {
        string xLStr = this.width.ToString(NumberFormatterBase.FourDigitFormat);
        return $"{NumberFormatterBase.DefaultLabel}DW {xLStr}";
    }
}
