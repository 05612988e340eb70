/// <summary>
/// Indexed string list with append, removal and byte serialization; SetItem takes the value before
/// the index.
/// </summary>
internal interface IStringStore
{
    string GetItem(int index);
    void SetItem(string p0, int index);
    void Append(string p0);
    void RemoveAt(int index);
    string this[int index] { get; set; }

    byte[] ToByteArray();
}
