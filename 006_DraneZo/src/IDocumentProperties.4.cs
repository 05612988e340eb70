/// <summary>
/// Gets and sets a document's title, keyword list and settings object, each through a getter and
/// setter pair.
/// </summary>
internal interface IDocumentProperties
{
string GetTitle();
void SetTitle(string title);
System.Collections.Generic.List<string> GetKeywords();
void SetKeywords(System.Collections.Generic.List<string> keywords);
DocumentSettings3 GetSettings();
void SetSettings(DocumentSettings3 settings);
} // END interface
