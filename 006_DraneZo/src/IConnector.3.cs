/// <summary>
/// Links and unlinks ChildNode pairs, and attaches or detaches single nodes, optionally using an
/// ElementSpec and flag.
/// </summary>
internal interface IConnector
{
    void Connect(ChildNode parent, ChildNode child);
    void Disconnect(ChildNode node);
    void ConnectWith(ChildNode parent, ChildNode child, ElementSpec spec, bool flag);
    void Attach(ChildNode node, ElementSpec spec);
    void Detach(ChildNode node);
}
