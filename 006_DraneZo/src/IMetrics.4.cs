/// <summary>
/// Font metrics: unit, alignment, ascent, descent, line gap, cap and x heights, italic angle, stem
/// width and height, and integer flags.
/// </summary>
internal interface IMetrics
{
    ymh GetUnit();

    gjn.gkg GetAlignment();

    float GetAscent();

    float GetDescent();

    float GetLineGap();

    float GetCapHeight();

    float GetXHeight();

    float GetItalicAngle();

    float GetStemWidth();

    float GetStemHeight();

    int GetFlags();
}
