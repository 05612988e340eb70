/*
 * COM-visible document metadata contract with title, subject and keywords as strings, a created
 * value as KeyValueStore, a modified value that can only be read, and an enabled flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Version3)]
internal interface IDocumentInfo
{
	string GetTitle();

	void SetTitle(string title);

	string GetSubject();

	void SetSubject(string subject);

	string GetKeywords();

	void SetKeywords(string keywords);

	KeyValueStore GetCreated();

	void SetCreated(KeyValueStore created);

	ParseResult GetModified();

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
