/// <summary>
/// Data source that also provides a resource node and an IRealValue context.
/// </summary>
internal interface IDocumentPart2 : IDataSource {
eqj GetResourceNode();
IRealValue GetContext();
}
