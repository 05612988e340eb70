/*
 * Exposes a read-only language string to script as language.
 */
using System.Resources;

[Stable]
internal interface ILanguageInfo
{
    [ScriptName("language")]
    string Language { get; }

}
