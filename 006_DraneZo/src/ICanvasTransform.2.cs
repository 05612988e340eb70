/// <summary>
/// Transform with translate, rotate and animation-driven steps that also reports its scale and
/// rotation.
/// </summary>
internal interface ICanvasTransform
{
    void Transform(IAnimation animation, IMeasurable2 target);
    void Translate(double offset);
    void Rotate(double angle);
    double GetScaleX();
    double GetScaleY();
    double GetRotation();
}
