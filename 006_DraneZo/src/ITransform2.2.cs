/// <summary>
/// 2D transform state with position, rotation and skew. Scale is set-only and opacity is read-only.
/// The transform is applied to, or reset against, an IAnimationState.
/// </summary>
interface ITransform2
{
    void Apply(IAnimationState state, IScaleCalculator2 calculator);
    void SetScaleX(double scaleX);
    void SetScaleY(double scaleY);
    void Reset(IAnimationState state);
    double GetX();
    void SetX(double x);
    double GetY();
    void SetY(double y);
    double GetRotation();
    void SetRotation(double rotation);
    double GetSkew();
    void SetSkew(double skew);
    double GetOpacity();
}
