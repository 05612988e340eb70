/// <summary>
/// Gives the lower and upper float bounds of a range.
/// </summary>
internal interface IFloatRange
{
    float GetLowerBound();
    float GetUpperBound();
}
