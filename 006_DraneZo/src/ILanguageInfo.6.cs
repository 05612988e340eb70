/*
 * Script-exposed contract reporting a language string through its language binding.
 */
using System.Security.Permissions;

using DraneZo;

[ExposedAttribute]
internal interface ILanguageInfo
{
    [BindingAttribute("language")]
    string Language { get; }
}
