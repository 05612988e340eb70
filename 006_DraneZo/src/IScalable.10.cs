/// <summary>
/// Scales by a float factor and returns the result as an xxn.
/// </summary>
internal interface IScalable
{
    xxn Scale(float factor);
}
