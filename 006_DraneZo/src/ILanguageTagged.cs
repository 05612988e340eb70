/// <summary>
/// Script-visible member exposing a language string under the tag "language".
/// </summary>
[BrowserApi]
internal interface ILanguageTagged
{
	[Tag("language")]
	string Language2 { get; }
}
