/// <summary>
/// Writes graphics-state settings (a flag, a named property, an index, a name and visibility) and
/// provides save and restore.
/// </summary>
internal interface IGraphicsStateWriter
{
    void SetFlag(bool value);
    void SetProperty(string name, string value);
    void SetIndex(int index);
    void SetName(string name);
    void Save();
    void SetVisible(bool visible);
    void Restore();
}
