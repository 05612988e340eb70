/// <summary>
/// Document factory that also holds a settable root collection and parent item, and lists its
/// operator sources.
/// </summary>
internal interface IContainerNode : IDocumentFactory {
	IVariantCollection GetRoot();
	IDictionaryItem GetParent();
	System.Collections.Generic.List<IOperatorSource> GetOperators();
	void SetParent(IDictionaryItem parent);
	void SetRoot(IVariantCollection root);
}
