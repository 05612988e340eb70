/// <summary>
/// Animation state that attaches to a target and exposes settable time, angle and playing flag,
/// plus a matrix and bounds.
/// </summary>
internal interface IAnimationState
{
    void Attach(AnimationTarget target);

    ElementNode GetMatrix();

    double GetTime();

    void SetTime(double value);

    double GetAngle();

    void SetAngle(double value);

    NormalizeInput GetBounds();

    bool IsPlaying();

    void SetPlaying(bool playing);
}
