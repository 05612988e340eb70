/// <summary>
/// Returns three integer identifiers through separate getters.
/// </summary>
internal interface IIdentifiers
{
    int GetFirstId();

    int GetSecondId();

    int GetThirdId();
}
