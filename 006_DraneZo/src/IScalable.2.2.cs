/// <summary>
/// Takes a float scale factor.
/// </summary>
interface IScalable
{
    void SetScale(float scale);
}
