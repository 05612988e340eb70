/// <summary>
/// Document node that exposes a dfo item set and an IQuantity filter.
/// </summary>
internal interface IPriorityCollector : IDocumentNode3
{
    dfo GetItems();
    IQuantity GetFilter();
}
