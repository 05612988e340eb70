/// <summary>
/// Named processor that takes render info and rule values, writes to a binary writer, clones itself
/// and exposes replaceable state.
/// </summary>
internal interface IContentProcessor
{
    string GetName();
    void Process(RenderInfo value);
    void Write(RuleValue[] pagePaths);
    void WriteTo(IBinaryWriter content);
    DraneZo.Operator GetOperator(int index);
    IContentProcessor Clone();
    IDocumentNode GetState();
    void SetState(IDocumentNode value);
    void Append(System.Text.StringBuilder parseInfo);
}
