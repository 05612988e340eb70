/// <summary>
/// Data block node linked to a parent node and a next node, with an enabled flag that can be set.
/// </summary>
internal interface IMutableNode : IDataBlock
{
    IMutableNode GetParent6();
    IMutableNode GetNext();
    void SetNext(IMutableNode node);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
