/// <summary>
/// Get and set pairs for a target geometry plus a delay and a duration, both nullable floats.
/// </summary>
internal interface IAnimationTarget
{
    ItemGeometry GetTarget();
    void SetTarget(ItemGeometry value);
    System.Nullable<float> GetDelay();
    void SetDelay(System.Nullable<float> value);
    System.Nullable<float> GetDuration();
    void SetDuration(System.Nullable<float> value);
}
