/*
 * Get/set accessors for document metadata: author, title, subject, keywords, creator, dates,
 * durations, a read-only flag and the application, with the owning property dictionary available
 * from GetOwner.
 */
using System;

internal interface IDocumentProperties
{
	IPropertyDictionary GetOwner();

	string GetAuthor();

	void SetAuthor(string value);

	string GetTitle();

	void SetTitle(string value);

	string GetSubject();

	void SetSubject(string value);

	string GetKeywords();

	void SetKeywords(string value);

	string GetCreator();

	void SetCreator(string value);

	/// <summary>
	/// Producer can only be read; no setter is declared for it.
	/// </summary>
	string GetProducer();

	DateTime GetCreationDate();

	void SetCreationDate(DateTime value);

	TimeSpan GetDuration();

	void SetDuration(TimeSpan value);

	DateTime GetModifiedDate();

	void SetModifiedDate(DateTime value);

	TimeSpan GetElapsed();

	void SetElapsed(TimeSpan value);

	bool IsReadOnly();

	void SetReadOnly(bool value);

	string GetApplication();

	void SetApplication(string value);
}
