/*
 * Holds a document's descriptive metadata as plain private fields, each behind a getter and setter
 * pair. No accessor validates, trims or converts what it stores. No setter depends on another, so
 * they can be called in any order.
 */
using System;

internal sealed class DocumentProperties
{
	/// <summary>
	/// The string fields start as null and stay null until their setter runs, so a getter can
	/// return null for any property that was never read or assigned.
	/// </summary>
	private string title;
	private string subject;
	private string creator;
	private string keywords;
	private string description;
	private string lastModifiedBy;
	private string revision;
	private string category;
	private string contentStatus;
	/// <summary>
	/// DateTime is a value type and cannot be null, so each date starts at DateTime.MinValue. A
	/// date that was never set therefore reads back as MinValue rather than as a missing value.
	/// </summary>
	private System.DateTime created = System.DateTime.MinValue;
	private System.DateTime modified = System.DateTime.MinValue;
	private System.DateTime lastPrinted = System.DateTime.MinValue;

	public DocumentProperties()
	{
	}

	public string GetTitle() { return title; }
	public void SetTitle(string value) { title = value; }

	public string GetSubject() { return subject; }
	public void SetSubject(string value) { subject = value; }

	public string GetCreator() { return creator; }
	public void SetCreator(string value) { creator = value; }

	public string GetKeywords() { return keywords; }
	public void SetKeywords(string value) { keywords = value; }

	public string GetDescription() { return description; }
	public void SetDescription(string value) { description = value; }

	public string GetLastModifiedBy() { return lastModifiedBy; }
	public void SetLastModifiedBy(string value) { lastModifiedBy = value; }

	public string GetRevision() { return revision; }
	public void SetRevision(string value) { revision = value; }

	public string GetCategory() { return category; }
	public void SetCategory(string value) { category = value; }

	public string GetContentStatus() { return contentStatus; }
	public void SetContentStatus(string value) { contentStatus = value; }


	public System.DateTime GetCreated() { return created; }
	public void SetCreated(System.DateTime value) { created = value; }

	public System.DateTime GetModified() { return modified; }
	public void SetModified(System.DateTime value) { modified = value; }

	public System.DateTime GetLastPrinted() { return lastPrinted; }
	public void SetLastPrinted(System.DateTime value) { lastPrinted = value; }
}
