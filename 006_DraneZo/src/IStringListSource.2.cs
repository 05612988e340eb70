/// <summary>
/// Supplies an array of string values together with their ListOptions.
/// </summary>
internal interface IStringListSource
{
    string[] GetValues();

    ListOptions GetOptions();
}
