/// <summary>
/// DomName fixes the script-visible name apart from the C# property name.
/// </summary>
[bdb]
internal interface ILocaleProvider
{
    /// <summary>The name of the language. This property is read-only.</summary>
    [DomName("language")]
    string Language
    {
        get;
    }

}
