/// <summary>
/// Handler that acts on a SiblingEntry.
/// </summary>
internal interface IHandler2
{
    void Handle(SiblingEntry entry);
}
