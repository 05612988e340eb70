using System.Runtime.CompilerServices;

internal interface IResourceRegistry
{
    void Attach(INodeFinder finder);

    sjq Find(CodeEntry entry);

    /// <summary>
    /// Find and Locate share the same argument and return types, so callers can tell them apart
    /// only by name.
    /// </summary>
    sjq Locate(CodeEntry entry);

    OpcodeEntry.qbt GetDefault();

    IColorSource2 CreateDefault();

    IColorSource2 Create(CodeEntry entry);
}
