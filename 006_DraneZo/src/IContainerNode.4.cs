/// <summary>
/// Workspace node with a settable parent and root, and a list of child streams.
/// </summary>
internal interface IContainerNode : IWorkspace { IElementLookup2 GetRoot(); IDomNode GetParent(); System.Collections.Generic.List<IContentStream> GetChildren(); void SetParent(IDomNode parent); void SetRoot(IElementLookup2 root); }
