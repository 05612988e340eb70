/// <summary>
/// Single accessor that returns an aaw source.
/// </summary>
internal interface ISourceProvider
{
    aaw GetSource();
}
