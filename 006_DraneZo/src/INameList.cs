/// <summary>
/// Gives names either as a string array or as an IStringWriter set.
/// </summary>
internal interface INameList
{
    string[] GetNames();
    IStringWriter GetNameSet();
}
