/// <summary>
/// Prefix and Suffix strings, plus a Source that returns a znk.
/// </summary>
internal interface INameSource
{
    string Prefix();

    string Suffix();

    global::znk Source();
}
