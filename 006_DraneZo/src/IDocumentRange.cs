/// <summary>
/// Extends ICounterState with node lookup by int and a table. It also returns text spans between
/// two ints or between two nodes.
/// </summary>
internal interface IDocumentRange : ICounterState
{
    //
    // Instance methods
    //
    IBoxGeometry GetNode(int p0);

    IBoxGeometry FindNode(int p0);

    INamedEntry2 GetTable();

    string GetSpan(int p0, int p1);

    string GetSpan(IBoxGeometry p0, IBoxGeometry p1);
}
