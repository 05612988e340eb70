/// <summary>
/// Read-only contract: Language has a getter and no setter.
/// </summary>
[ptc]
internal interface ILanguageTagged
{
	/// <summary xml:space="preserve">
	/// Gets information about the language of a style sheet.
	/// </summary>
	[odl("language")]
	string Language { get; }
}
