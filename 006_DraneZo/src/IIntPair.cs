/// <summary>
/// Returns a pair of integers through GetFirst and GetSecond.
/// </summary>
internal interface IIntPair
{
    int GetFirst();
    int GetSecond();
}
