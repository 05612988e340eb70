/// <summary>
/// Exposes two int values, read through GetFirst and GetSecond.
/// </summary>
internal interface ICounterPair
{
    int     GetFirst();
    int     GetSecond();
}
