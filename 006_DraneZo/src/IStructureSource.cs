/// <summary>
/// Exposes a structure as an ifl value.
/// </summary>
internal interface IStructureSource
{
    ifl GetStructure();
}
