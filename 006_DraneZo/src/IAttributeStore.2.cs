/// <summary>
/// Looks up one hwx attribute by name and namespace URI, or returns all of them as a list.
/// </summary>
internal interface IAttributeStore {
    hwx GetAttribute(string name, string namespaceUri);
    System.Collections.Generic.IList<hwx> GetAttributes();
}
