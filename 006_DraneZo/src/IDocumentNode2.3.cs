/// <summary>
/// Extends ICounter4 with placement lookup by index and text extraction between two positions given
/// as indexes or placements.
/// </summary>
internal interface IDocumentNode2 : ICounter4
{
    IPlacement GetItem(int index);

    IPlacement GetChild(int index);

    PlacementInfo GetInfo();

    string GetRange(int start, int end);

    string GetRange(IPlacement start, IPlacement end);
}
