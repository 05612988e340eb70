/*
 * Declares COM-visible settings where each value has a same-named getter and setter overload,
 * except Source, which is read-only.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface ILocaleSettings {
    string Culture();
    void Culture(string value);
    string Label();
    void Label(string value);
    string LanguageName();
    void LanguageName(string value);
    Document4 Formatter();
    void Formatter(Document4 value);
    SourceFileList Source();
    bool IsEnabled();
    void IsEnabled(bool value);
}
