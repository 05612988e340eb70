/// <summary>
/// Keeps ObjectEntry items addressed by unsigned index, with lookup by entry or index, alias
/// access, remapping between indices and adding from an ObjectSource.
/// </summary>
internal interface IObjectTable
{
    uint IndexOf(ObjectEntry entry);

    void Remap(uint oldIndex, uint newIndex);

    ObjectEntry GetAt(uint index);

    ObjectEntry GetAlias(uint index);

    ObjectEntry Add(ObjectSource source, uint index);
}
