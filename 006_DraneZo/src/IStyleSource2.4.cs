/// <summary>
/// COM-visible style source that gives its style, weights, scale and font, and formats itself as
/// text with encoding, quote and indent options.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config((ElementFlags)3)]
internal interface IStyleSource2
{
    dwy GetStyle();
    float[] GetWeights();
    float GetScale();
    izj GetFont();
    string Format(bool encode, bool straightQuotes, int indent);
}
