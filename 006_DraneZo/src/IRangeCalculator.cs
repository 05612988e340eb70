/// <summary>
/// Computes start coordinates, an eoh array named for underlines, and whether words exist for an
/// element and value; one overload adds a vertical flag.
/// </summary>
internal interface IRangeCalculator
{
    void Calculate(IElementContext current, zia graphics, double val, out double xStart, out double yStart, out eoh[] strUnderline, 
        out bool isWordsExisted, bool isVertical);

    void Calculate(IElementContext current, zia graphics, double val, out double xStart, out double yStart, out eoh[] strUnderline,
        out bool isWordsExisted);
}
