/// <summary>
/// Looks up a string by int, with an overload that adds a bool.
/// </summary>
internal interface IStringTable
{
    string GetString(int p0);
    string GetString(int p0, bool p1);
}
