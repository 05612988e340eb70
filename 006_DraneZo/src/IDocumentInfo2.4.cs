/// <summary>
/// Gets and sets a document's title, its keyword list and its creator information through paired
/// accessors.
/// </summary>
internal interface IDocumentInfo2
{
    string GetTitle();
    void SetTitle(string title);
    System.Collections.Generic.List<string> GetKeywords();
    void SetKeywords(System.Collections.Generic.List<string> keywords);
    CreatorInfo GetCreator();
    void SetCreator(CreatorInfo creator);
}
