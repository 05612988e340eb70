/// <summary>
/// Returns two float values, read separately as first and second.
/// </summary>
internal interface IPointPair
{
    float GetFirst();
    float GetSecond();
}
