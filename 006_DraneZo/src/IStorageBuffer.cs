/// <summary>
/// String items by index, with removal by key or index and export to bytes.
/// </summary>
internal interface IStorageBuffer
{
    string GetItemAt(int index);

    void SetItem(string value, int index);

    void RemoveKey(string key);

    void RemoveAt(int index);

    string this[int index] { get; set; }

    byte[] ToBytes();
}
