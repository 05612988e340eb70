/// <summary>
/// Reports whether it is enabled and applies itself to text, returning a string.
/// </summary>
internal interface ITextFilter2
{
    bool IsEnabled();
    string Apply(string text);
}
