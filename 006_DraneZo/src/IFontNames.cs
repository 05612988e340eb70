/// <summary>
/// Returns every name as an array, with the family name available separately.
/// </summary>
internal interface IFontNames
{
    string[] GetNames();
    string GetFamilyName();
}
