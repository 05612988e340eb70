/// <summary>
/// Text node exposing its text, parent, children, style, and int start and end positions.
/// </summary>
internal interface ITextElement2 : IGraphicsContext, ITreeNode2, IDocumentNode3, IChildCollection
{
    string GetText();

    global::System.Collections.Generic.List<IDocumentNode3> GetChildren();

    IDocumentNode3 GetParent();

    mjq GetStyle();

    void SetStyle(mjq value);

    int GetStart();

    int GetEnd();
}
