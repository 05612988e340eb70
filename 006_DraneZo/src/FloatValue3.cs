/// <summary>
/// Holds one float parsed from text, applies it as a rotation on a graphics context's blend, and
/// writes it back out through a decoded template.
/// </summary>
internal sealed class FloatValue3 : NumberFormatterBase
{
    private float value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string
    GetKey()
    {
        return StringDecoder2.GetString(1581197337);
    }

    public float
    GetValue()
    {
        return value;
    }

    public void
    SetValue (float value)
    {
        this.value = value;
    }

    public override int
    Parse (string text)
    {
        // Keeps the characters from index 2 up to but not including the last one, so a 7-character
        // input yields 4 characters; input shorter than 3 characters throws before parsing.
        string number = text.Substring (2, text.Length - 1 - 2);
        value = float.Parse (number, (System.IFormatProvider)NumberFormatterBase.ParseFormat);
        // Always returns 0, whatever the text contained.
        return 0;
    }

    public override void
    Accept (IGraphicsContext3 context)
    {
        IShape blend = context.GetBlend();
        blend.SetRotation (PageGeometry.DivideByTen (value));
    }

    public override string
    ToString()
    {
        string label = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581197331);
        string placeholder = StringDecoder2.GetString(1580711850);
        return string.Concat (label,
                              template.Replace (placeholder, value.ToString ((System.IFormatProvider)NumberFormatterBase.TwoDigitFormat)));
    }
}
