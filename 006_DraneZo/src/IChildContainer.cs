/// <summary>
/// Attaches to an aanb owner, adds or removes lists of content nodes in bulk, and tracks a depth.
/// </summary>
internal interface IChildContainer {
    void Attach(aanb owner);
    void AddRange(System.Collections.Generic.List<IContentNode> nodes);
    void RemoveRange(System.Collections.Generic.List<IContentNode> nodes);
    int GetDepth();
    void SetDepth(int depth);
}
