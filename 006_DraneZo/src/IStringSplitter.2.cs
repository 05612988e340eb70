/// <summary>
/// Splits text around a separator into a string array.
/// </summary>
internal interface IStringSplitter
{
    string[] SplitPair(string text, string separator);
}
