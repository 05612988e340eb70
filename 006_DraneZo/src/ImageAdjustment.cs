/// <summary>
/// Holds four optional numeric fields that are read from and written back to a compact text form,
/// in which each number is followed by a letter (k, h, v, r). ParseFields fills the fields and
/// ToString rebuilds the text. The context-applying override pushes the hue, brightness and rate
/// values that are set to an object obtained from the context.
/// </summary>
internal sealed class ImageAdjustment : ResolverBase2
{
    /// <summary>
    /// -10 marks each field as unset. ToString skips fields equal to it, and the apply method skips
    /// hue and brightness that are not above it.
    /// </summary>
    private int kelvin = -10;
    private float hueShift = -10f;
    private float brightness = -10f;
    private int rateCode = -10;
    public ImageAdjustment()
    {
    }
    public override string DisplayName()
    {
        return StringTable.bjbg(392060463);
    }
    public int GetKelvin()
    {
        return kelvin;
    }
    public void SetKelvin(int value)
    {
        kelvin = value;
    }
    public float GetBrightness()
    {
        return brightness;
    }
    public void SetBrightness(float value)
    {
        brightness = value;
    }
    public float GetHueShift()
    {
        return hueShift;
    }
    public void SetHueShift(float value)
    {
        hueShift = value;
    }
    public int GetRateCode()
    {
        return rateCode;
    }
    public void SetRateCode(int value)
    {
        rateCode = value;
    }
    public override int ParseFields(string text)
    {
        // The first two characters are dropped, and each letter then takes the digits collected
        // before it, so "xx6500k30v" sets kelvin 6500 and brightness 30. Characters that are
        // neither letters nor digits are skipped, so "1.5h" yields 15, and digits after the last
        // letter are discarded.
        text = text.Substring(2);
        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        foreach (char c in text.ToCharArray())
        {
            if (char.IsLetter(c))
            {
                ApplyField(c, digits);
                digits = new System.Text.StringBuilder();
            }
            else if (char.IsDigit(c))
            {
                digits.Append(c);
            }
        }
        return 0;
    }
    public override void __necba5520e3c5651fba9df453(IRenderContext context)
    {
        if (hueShift > -10.0f)
        {
            context.__na13acfab34289ce302a7a394().__ne4df69f54adac194b92cd567(NumberHelper.fxix(hueShift));
        }
        if (brightness > -10.0f)
        {
            context.__na13acfab34289ce302a7a394().SetZoom(NumberHelper.fxix(brightness));
        }
        // The rate code reaches the context only when it is one of these six values; any other
        // value stays stored but is not applied here.
        if (rateCode == 75 || rateCode == 100 || rateCode == 150 || rateCode == 200 || rateCode == 300 || rateCode == 600)
        {
            context.__na13acfab34289ce302a7a394().__n14bffe013ca7c2bb0a40a825(rateCode);
        }
    }
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResolverBase2.gecv);
        builder.Append(StringTable.bjbg(392060463));
        if (kelvin != -10)
        {
            builder.Append(kelvin);
            builder.Append('k');
        }
        if (hueShift != -10)
        {
            builder.Append(hueShift);
            builder.Append('h');
        }
        if (brightness != -10)
        {
            builder.Append(brightness);
            builder.Append('v');
        }
        if (rateCode != -10)
        {
            builder.Append(rateCode);
            builder.Append('r');
        }
        // The final letter is upper-cased, so kelvin 6500 and brightness 30 end in "6500k30V". If
        // no field is set, the last character of the display name is affected instead.
        char last = builder[builder.Length - 1];
        if (char.IsLower(last))
        {
            builder.Replace(last, char.ToUpper(last), builder.Length - 1, 1);
        }
        return builder.ToString();
    }
    private void ApplyField(char field, System.Text.StringBuilder digits)
    {
        // A letter with no digits before it leaves its field unchanged, and an unrecognised letter
        // discards the collected digits.
        if (digits.Length == 0) {
            return;
        }
        if (field == 'K' || field == 'k')
        {
            kelvin = int.Parse(digits.ToString());
        }
        else if (field == 'H' || field == 'h')
        {
            hueShift = float.Parse(digits.ToString());
        }
        else if (field == 'V' || field == 'v')
        {
            brightness = float.Parse(digits.ToString());
        }
        else if (field == 'R' || field == 'r')
        {
            rateCode = int.Parse(digits.ToString());
        }
    }
}
