/// <summary>
/// Restricted contract exposing a read-only language string under the DOM name language.
/// </summary>
[Restricted]
internal interface ILanguageProvider
{
  [DomProperty("language")]
  string Language {
    get;
  }
}
