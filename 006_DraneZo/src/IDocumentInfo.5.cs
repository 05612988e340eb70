/*
 * Document information properties as getter and setter method pairs. The producer is read-only,
 * having no setter. Creation and modification dates each pair a DateTime with a separate TimeSpan
 * offset that has its own getter and setter.
 */
using System;


#pragma warning disable 1591

internal interface IDocumentInfo
{
	INodeCollection GetOwner();
	string GetTitle();
	void SetTitle(string title);
	string GetAuthor();
	void SetAuthor(string author);
	string GetSubject();
	void SetSubject(string subject);
	string GetKeywords();
	void SetKeywords(string keywords);
	string GetCreator();
	void SetCreator(string creator);
	string GetProducer();
	DateTime GetCreationDate();
	void SetCreationDate(DateTime date);
	TimeSpan GetCreationOffset();
	void SetCreationOffset(TimeSpan offset);
	DateTime GetModificationDate();
	void SetModificationDate(DateTime date);
	TimeSpan GetModificationOffset();
	void SetModificationOffset(TimeSpan offset);
	bool GetTrapped();
	void SetTrapped(bool trapped);
	string GetLanguage();
	void SetLanguage(string language);
}

#pragma warning restore 1591
