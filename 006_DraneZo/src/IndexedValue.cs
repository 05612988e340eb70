internal sealed class IndexedValue : NumberFormatterBase
{
    private int index;

    /// <summary>
    ///     Gets the key of this value, in our case "N2".
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return "N2";
    }

    /// <summary>
    ///     Gets the index.
    /// </summary>
    public int ReadIndex()
    {
        var obj = this;
        return obj.index;
    }

    /// <summary>
    ///     Sets the index.
    /// </summary>
    public void WriteIndex(int value)
    {
        index = value;
    }

    /// <summary>
    ///     Parse the given string.
    /// </summary>
    /// <param name="str">The string to parse.</param>
    public override int Parse(string str)
    {
        // Strips the two-char key and the final character, then parses what is left. For "N23Z"
        // that gives 3. Input shorter than three characters, or with non-digits in the middle,
        // throws.
        index = int.Parse(str.Substring(2, str.Length - 1 - 2));
        return 0;
    }

    /// <summary>
    ///     Set the options according to the parsed string.
    /// </summary>
    /// <param name="paramSource">The source to read parameters from.</param>
    public override void Accept(IGraphicsContext3 paramSource)
    {
        // Only indexes 0 and 1 move the display to the blend origin, and only 0 also applies a
        // non-zero rotation. Any other index does nothing.
        if(index == 0 ||
           index == 1)
        {
            var display = paramSource.GetDisplay();

            var point = paramSource.GetBlend().GetOrigin();
            var x = point.X;
            point = paramSource.GetBlend().GetOrigin();

            display.PlaceAt(x, point.Y);

            if(index == 0)
                if(paramSource.GetBlend().GetRotation() != 0)
                    paramSource.GetDisplay().SetCurrentRotation(paramSource.GetBlend().GetRotation());
        }
    }

    /// <summary>
    ///     Gets a string describing this value.
    /// </summary>
    public override string ToString()
    {
        var resultString = DefaultLabel;
        var N2String = "N2M";
        var N2S = N2String.Replace("M", index.ToString());
        resultString += N2S;
        return resultString;
    }
}
