/// <summary>
/// Registers Offsets2 values under either an integer id or a string name.
/// </summary>
internal interface ISettingWriter
{
    void Register(int id, Offsets2 offsets);
    void Register(string name, Offsets2 offsets);
}
