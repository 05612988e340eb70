/// <summary>
/// Scales by a float factor and returns a kry result.
/// </summary>
internal interface IScalable
{
    kry Scale(float factor);
}
