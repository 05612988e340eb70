/// <summary>
/// Bundle of document-wide accessors returning key metrics, a session, a scope box, resources, an
/// event collection and border options.
/// </summary>
internal interface IDocumentContext2 {
    IMetrics GetKey();
    aata GetSession();
    IBox GetScope();
    qbt GetResources();
    tuk<mmu> GetEvents();
    IBorder GetOptions();
}
