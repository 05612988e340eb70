/*
 * Content element that is also a FontProgram, adding a tag, a member list, a leader, settable
 * settings, and row and column counts.
 */
using System.Collections.Generic;

internal interface IContentGroup : FontProgram, IContentElement, IStyleContext2, IDocumentNode
{
	string GetTag();

	List<IStyleContext2> GetMembers();

	IStyleContext2 GetLeader();

	ContentSettings GetSettings();

	void SetSettings(ContentSettings settings);

	int GetRowCount();

	int GetColumnCount();
}
