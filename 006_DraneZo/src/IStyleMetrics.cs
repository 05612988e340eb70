/// <summary>
/// Read-only style geometry: origin, size, four edge offsets, x and y scale, rotation, skew and an
/// integer opacity.
/// </summary>
internal interface IStyleMetrics {
    MarginSet GetOrigin();
    ValueParser.AnchorPosition GetSize();
    float GetTop();
    float GetRight();
    float GetBottom();
    float GetLeft();
    float GetScaleX();
    float GetScaleY();
    float GetRotation();
    float GetSkew();
    int GetOpacity();
}
