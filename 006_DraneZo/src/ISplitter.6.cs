/// <summary>
/// Splits one string by a second string into a string array.
/// </summary>
internal interface ISplitter
{
    string[] Split(string p0, string p1);
}
