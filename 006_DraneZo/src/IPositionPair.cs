/// <summary>
/// Read-only pair of two integer positions, first and second.
/// </summary>
internal interface IPositionPair
{
    int GetFirst();

    int GetSecond();
}
