/// <summary>
/// Node descriptor that gives its owner, name, attributes, layout, a nullable index, title, label,
/// description, source, PDF field and a type name string.
/// </summary>
internal interface IDocumentNode2 : IContainerNode2, IPageContext2 {
	NodeOwner GetOwner();
	string GetName();
	IAttributeTable GetAttributes();
	IDescriptor GetLayout();
	System.Nullable<int> GetIndex();
	string GetTitle();
	string GetLabel();
	string GetDescription();
	string GetSource();
	IPdfField GetContext2();
	string GetType();
}
