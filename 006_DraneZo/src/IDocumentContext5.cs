/*
 * Document context that is also a content stream, document object and node, exposing named
 * collections, object table, settings, parent, selection, transform, effects and formatter,
 * several as getter and setter pairs.
 */
#pragma warning disable 1591
internal interface IDocumentContext5 : IContentStream2, IDocumentObject, INodeBase
{
	INamedObjectCollection GetCanvas();
	ITextBlock GetState();
	void SetState(ITextBlock state);
	IObjectTable GetObjectTable();
	DocumentSettings GetSettings2();
	void SetSettings(DocumentSettings settings);
	INamedObjectCollection GetLayer();
	IItemList3 GetDefinition();
	IDocumentObject GetParent();
	void SetParent(IDocumentObject parent);
	INamedObjectCollection GetBackground();
	IStyleMap GetFormatter();
	IIndexedCollection2 GetLayout5();
	INamedObjectCollection GetOverlay();
	IContentStream2 GetOwner3();
	IBranchNode GetSelection();
	void SetSelection(IBranchNode selection);
	TransformData GetTransform();
	void SetTransform(TransformData transform);
	EffectCollection GetEffects();
	INamedObjectCollection GetForeground();
	/// <summary>
	/// WriteData accepts either transform data or raw bytes, each paired with a flush flag.
	/// </summary>
	void WriteData(TransformData data, bool flush);
	void WriteData(byte[] data, bool flush);
	object GetTag();
	void Flush();
	void AddChild(string name, IDocumentObject child);
	/// <summary>
	/// Variant of GetFormatter that takes a create flag.
	/// </summary>
	IStyleMap GetFormatterFor(bool create);
}
