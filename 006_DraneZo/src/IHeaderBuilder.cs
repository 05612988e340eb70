/// <summary>
/// Builds a config store from a namespace URI, name, processing instruction, value and id.
/// </summary>
interface IHeaderBuilder {
    IConfigStore BuildHeader(string namespaceURI, string name, string procInst, string value, string id);
}
