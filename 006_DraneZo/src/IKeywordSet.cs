using System.Collections.Generic;

/// <summary>
/// Checks whether the set is empty, lists its keywords, and adds a keyword together with its entry
/// list.
/// </summary>
internal interface IKeywordSet
{
	bool IsEmpty();

	string[] GetKeywords();

	void AddKeyword(string A_0, List<KeywordEntry> A_1);
}
