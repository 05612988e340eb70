/// <summary>
/// JavaScript Navigator language property.
/// </summary>
[DomMethod]
internal interface INavigatorLanguage
{
    /// <summary>
    /// Gets the language property.
    /// </summary>
    [DomName("language")]
    string Language { get; }

}
