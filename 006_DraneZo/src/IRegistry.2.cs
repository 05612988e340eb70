/// <summary>
/// Registry returning a FontDescriptor for a cqm, with removal, count, indexed entries, defaults,
/// name and owner.
/// </summary>
internal interface IRegistry
{
    uqj GetDefaults();
    void SetOwner(IDrawingSurface parent);
    string GetName();
    FontDescriptor Lookup(cqm info);
    void Unregister(cqm info);
    int GetCount();
    cgt GetEntry(int index);
}
