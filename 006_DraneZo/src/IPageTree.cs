/// <summary>
/// Page tree with a settable root and a loaded check, which looks up and creates pages from a text
/// source.
/// </summary>
internal interface IPageTree
{
    IIndexResolver GetRoot();

    void SetRoot(IIndexResolver root);

    bool IsLoaded();

    CompletionArgs GetPage(ITextSource source);

    DocumentFragmentNode CreatePage(ITextSource source, Node4 node);

    CompletionArgs GetPages();
}
