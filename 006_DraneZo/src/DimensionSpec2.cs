using System.Text;

/// <summary>
/// Token "N0" is followed by number-suffix pairs. For example, "N012k15H" sets k=12 and h=15. The
/// value -10 marks a field as unset.
/// </summary>
internal sealed class DimensionSpec2 : NumberFormatterBase
{
    /// <summary>
    ///     Value written with the 'k' suffix.
    /// </summary>
    private int kValue = -10;

    /// <summary>
    ///     Value written with the 'h' suffix.
    /// </summary>
    private float hValue = -10f;

    /// <summary>
    ///     Value written with the 'v' suffix.
    /// </summary>
    private float vValue = -10f;

    /// <summary>
    ///     Value written with the 'r' suffix. Applied only when it is one of 75, 100, 150, 200, 300 or 600.
    /// </summary>
    private int rValue = -10;

    public DimensionSpec2()
    {
    }

    /// <summary>
    ///     Gets the key of this value, in our case "N0".
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return "N0";
    }

    /// <summary>
    ///     Gets the value written with the 'k' suffix.
    /// </summary>
    public int ReadKValue()
    {
        var obj = this;
        return obj.kValue;
    }

    /// <summary>
    ///     Sets the value written with the 'k' suffix.
    /// </summary>
    public void WriteKValue(int value)
    {
        kValue = value;
    }

    /// <summary>
    ///     Gets the value written with the 'v' suffix.
    /// </summary>
    public float ReadVValue()
    {
        var obj = this;
        return obj.vValue;
    }

    /// <summary>
    ///     Sets the value written with the 'v' suffix.
    /// </summary>
    public void WriteVValue(float value)
    {
        vValue = value;
    }

    /// <summary>
    ///     Gets the value written with the 'h' suffix.
    /// </summary>
    public float ReadHValue()
    {
        var obj = this;
        return obj.hValue;
    }

    /// <summary>
    ///     Sets the value written with the 'h' suffix.
    /// </summary>
    public void WriteHValue(float value)
    {
        hValue = value;
    }

    /// <summary>
    ///     Gets the value written with the 'r' suffix. Valid values are ("75", "100", "150", "200", "300", "600").
    /// </summary>
    public int ReadRValue()
    {
        var obj = this;
        return obj.rValue;
    }

    /// <summary>
    ///     Sets the value written with the 'r' suffix. Valid values are ("75", "100", "150", "200", "300", "600").
    /// </summary>
    public void WriteRValue(int value)
    {
        rValue = value;
    }

    /// <summary>
    ///     Parse the given string.
    /// </summary>
    /// <param name="str">The string to parse.</param>
    public override int Parse(string str)
    {
        //removing the key at start
        str = str.Substring(2);

        // The first two characters are taken as the key. Digits accumulate until a letter applies
        // them. Other characters are dropped, so "1.5h" sets h to 15 and "-3k" sets k to 3. Digits
        // after the last letter are discarded.
        var strBuffer = new StringBuilder();
        var arr = str.ToCharArray();

        // A letter with an empty buffer is ignored. An unrecognized letter still resets the
        // buffer, so its digits are lost.
        foreach(var c in arr)
            if(char.IsLetter(c))
            {
                //set the matched string out
                ApplyToken(c, strBuffer);

                //create new StringBuffer
                strBuffer = new StringBuilder();
            }
            else if(char.IsDigit(c))
            {
                strBuffer.Append(c);
            }

        return 0;
    }

    /// <summary>
    ///     Set the options according to the parsed string.
    /// </summary>
    /// <param name="paramSource">The source to read parameters from.</param>
    public override void Accept(IGraphicsContext3 paramSource)
    {
        var settings = this;
        // h and v are applied only when above -10, after PageGeometry.DivideByTen. k is kept but
        // not applied here.
        if(settings.hValue > -10f) paramSource.GetShadow().SetScaleX(PageGeometry.DivideByTen(settings.hValue));

        if(vValue > -10f) paramSource.GetShadow().SetScaleY(PageGeometry.DivideByTen(vValue));

        // Any r value outside this list is stored but has no effect.
        if(rValue == 75 ||
           rValue == 100 ||
           rValue == 150 ||
           rValue == 200 ||
           rValue == 300 ||
           rValue == 600)
            paramSource.GetShadow().SetStatus(rValue);
    }

    /// <summary>
    ///     Gets a string describing this value.
    /// </summary>
    public override string ToString()
    {
        // Suffixes are always written in the order k, h, v, r, whatever order they were parsed in.
        var resultString = new StringBuilder(DefaultLabel);
        resultString.Append("N0");
        if(kValue != -10)
        {
            resultString.Append(kValue);
            resultString.Append('k');
        }

        if(hValue != -10f)
        {
            resultString.Append(hValue);
            resultString.Append('h');
        }

        if(vValue != -10f)
        {
            resultString.Append(vValue);
            resultString.Append('v');
        }

        if(rValue != -10)
        {
            resultString.Append(rValue);
            resultString.Append('r');
        }

        //set the last letter as upper case
        var c = resultString[resultString.Length - 1];
        // Only the final suffix letter is uppercased, e.g. "N012k15H". ApplyToken accepts either
        // case, so the output parses back.
        if(char.IsLower(c)) resultString.Replace(c, char.ToUpper(c), resultString.Length - 1, 1);

        return resultString.ToString();
    }

    /// <summary>
    ///     Method for saving match string which is got from method
    ///     <see cref="Parse" />.
    ///     This will be called in that method when a letter is found.
    /// </summary>
    private void ApplyToken(char chary, StringBuilder stringBuilded)
    {
        //preventing blank strings
        if(stringBuilded.Length == 0) return;

        if(chary == 'K' || chary == 'k')
        {
            kValue = int.Parse(stringBuilded.ToString());
            return;
        }

        if(chary == 'H' || chary == 'h')
        {
            hValue = float.Parse(stringBuilded.ToString());
            return;
        }

        if(chary == 'V' || chary == 'v')
        {
            vValue = float.Parse(stringBuilded.ToString());
            return;
        }

        if(chary == 'R' || chary == 'r')
        {
            rValue = int.Parse(stringBuilded.ToString());
            return;
        }
    }
}
