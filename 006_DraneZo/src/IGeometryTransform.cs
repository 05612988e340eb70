/// <summary>
/// Float transform properties (opacity, rotation, x and y scale, x and y skew, spacing, offset) and
/// a visibility flag, each with a getter and a setter, plus a level, a name, and Multiply, which
/// takes a float factor and returns an IGeometryTransform.
/// </summary>
interface IGeometryTransform
{
    IGeometryTransform Multiply(float factor);
    int GetLevel();
    string GetName();
    float GetOpacity();
    void SetOpacity(float value);
    float GetRotation();
    void SetRotation(float value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    float GetSkewX();
    void SetSkewX(float value);
    float GetSkewY();
    void SetSkewY(float value);
    float GetSpacing();
    void SetSpacing(float value);
    float GetOffset();
    void SetOffset(float value);
    bool IsVisible();
    void SetVisible(bool value);
}
