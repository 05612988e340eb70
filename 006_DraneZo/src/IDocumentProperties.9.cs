/*
 * Interop-visible metadata contract with getter and setter pairs for title, author, subject,
 * custom properties and read-only state.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropLevel(InteropLevelKind.Full)]
internal interface IDocumentProperties
{
    string GetTitle();
		void SetTitle(string value);
    string GetAuthor();
		void SetAuthor(string value);
    string GetSubject();
		void SetSubject(string value);
    zos GetCustomProperties();
		void SetCustomProperties(zos value);
    /// <summary>
    /// Creation value is read-only here; no setter is declared.
    /// </summary>
    sam GetCreated();
    bool IsReadOnly();
		void SetReadOnly(bool value);
}
