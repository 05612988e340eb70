/// <summary>
/// Table lookup by index or by name, with a count and an enable switch.
/// </summary>
internal interface IIndexedLookup
{
    void SetEnabled(bool enabled);
    int GetCount();
    ITable this[int index] { get; }
    ITable FindByName(string name);
}
