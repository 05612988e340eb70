/// <summary>
/// A provider of two DrawFlag values, a first and a second.
/// </summary>
internal interface IPairProvider
{
    DrawFlag GetFirst();
    DrawFlag GetSecond();
}
