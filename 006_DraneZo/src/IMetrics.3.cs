/// <summary>
/// Font metrics contract covering units per em, name, ascent, descent, line gap, cap and x heights,
/// underline and strikeout placement, and fixed pitch. Everything but units per em and name can be
/// set. Scale takes a factor and returns an IMetrics.
/// </summary>
internal interface IMetrics {
    IMetrics Scale(float factor);
    int GetUnitsPerEm();
    string GetName();
    float GetAscent();
    void SetAscent(float value);
    float GetDescent();
    void SetDescent(float value);
    float GetLineGap();
    void SetLineGap(float value);
    float GetCapHeight();
    void SetCapHeight(float value);
    float GetXHeight();
    void SetXHeight(float value);
    float GetUnderlinePosition();
    void SetUnderlinePosition(float value);
    float GetUnderlineThickness();
    void SetUnderlineThickness(float value);
    float GetStrikeoutPosition();
    void SetStrikeoutPosition(float value);
    bool IsFixedPitch();
    void SetFixedPitch(bool value);
}
