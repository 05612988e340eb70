using System.Collections.Generic;

/// <summary>
/// Read-only view of document metadata and statistics: title, author, keywords, subject, and
/// per-index counts of pages, words, characters and other content.
/// </summary>
internal interface IDocumentProperties
{
	string GetTitle();
	string GetAuthor();
	System.Collections.Generic.List<string> GetKeywords();
	string GetSubject();
	ScaleMode GetStatistics();
	int GetPageCount(int index);
	int GetWordCount(int index);
	int GetCharacterCount(int index);
	int GetLineCount(int index);
	int GetParagraphCount(int index);
	int GetTableCount(int index);
	int GetImageCount(int index);
	/// <summary>
	/// Generic counter in which kind selects the count, though its codes are not defined here.
	/// </summary>
	int GetCount(int index, int kind);
	int[] GetValues();
	bool IsDirty();
	/// <summary>
	/// Two-level map from int keys to int counts.
	/// </summary>
	System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetCountsByPage();
}
