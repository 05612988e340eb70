/// <summary>
/// Gives an AffineMatrix resource set and an aazs resource table.
/// </summary>
internal interface IResourceContainer
{
    AffineMatrix GetResourceSet();

    aazs GetResourceTable();
}
