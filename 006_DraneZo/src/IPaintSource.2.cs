/// <summary>
/// A paint source whose opacity and offset can be set, with scale, shadow and filter that can only
/// be read.
/// </summary>
internal interface IPaintSource {
    CharacterMap GetPaint();
    double GetOpacity();
    void SetOpacity(double opacity);
    double GetScale();
    nkb GetShadow();
    IBoundsMeasure GetFilter();
    double GetOffset();
    void SetOffset(double offset);
    string ToString();
}
