/// <summary>
/// Dispatch binding that gives scripts a read-only language string.
/// </summary>
[Dispatch]
internal interface ILanguageInfo
{
    [BindingName("language")]
    string Language
    {
        get;
    }
}
