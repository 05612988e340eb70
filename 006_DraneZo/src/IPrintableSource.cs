/// <summary>
/// Named item that holds an XML node and reports whether it is selected.
/// </summary>
interface IPrintableSource : INamedNode, IXmlNodeHolder
{
    bool IsSelected();
}
