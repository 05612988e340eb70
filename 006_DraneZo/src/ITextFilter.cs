/// <summary>
/// A filter that can be enabled and that maps one string to another.
/// </summary>
internal interface ITextFilter
{
    bool IsEnabled();

    string Apply(string text);
}
