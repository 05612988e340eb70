/// <summary>
/// Accepts a float scale factor through SetScale.
/// </summary>
internal interface IScalable2
{
    void SetScale(float scale);
}
