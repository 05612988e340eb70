/*
 * Descriptive properties tied to a host PdfDictionary: name, title, label, description, value,
 * category, an enabled flag, created and modified timestamps, and duration and elapsed spans. Each
 * has a setter except the host and the read-only note.
 */
using System;

internal interface IMetadata
{
	PdfDictionary GetHost();

	string GetName();

	void SetName(string value);

	string GetTitle();

	void SetTitle(string value);

	string GetLabel();

	void SetLabel(string value);

	string GetDescription();

	void SetDescription(string value);

	string GetValue();

	void SetValue(string value);

	string GetNote();

	DateTime GetCreated();

	void SetCreated(DateTime value);

	TimeSpan GetDuration();

	void SetDuration(TimeSpan value);

	DateTime GetModified();

	void SetModified(DateTime value);

	TimeSpan GetElapsed();

	void SetElapsed(TimeSpan value);

	bool GetEnabled();

	void SetEnabled(bool value);

	string GetCategory();

	void SetCategory(string value);
}
