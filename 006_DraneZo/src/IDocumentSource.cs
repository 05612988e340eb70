/// <summary>
/// Supplies document info, a property host and resources.
/// </summary>
internal interface IDocumentSource
{
    NodeKind5 GetInfo();
    ListBackedPropertyHost GetProperties();
    ExpressionContext GetResources();
}
