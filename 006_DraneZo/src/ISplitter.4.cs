/// <summary>
/// Splits one string using a second string and returns the pieces as an array.
/// </summary>
internal interface ISplitter
{
    string[] Split(string p0, string p1);
}
