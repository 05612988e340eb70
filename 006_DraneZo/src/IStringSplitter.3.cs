/// <summary>
/// Splits text on a string separator into an array.
/// </summary>
internal interface IStringSplitter {
    string[] Split(string text, string separator);
}
