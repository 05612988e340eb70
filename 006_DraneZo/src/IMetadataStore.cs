/*
 * Gets and sets a document title, a keyword list and creation info.
 */
using System.Collections.Generic;

internal interface IMetadataStore
{
	string GetTitle();

	void SetTitle(string title);

	List<string> GetKeywords();

	void SetKeywords(List<string> keywords);

	CreationInfo GetCreationInfo();

	void SetCreationInfo(CreationInfo info);
}
