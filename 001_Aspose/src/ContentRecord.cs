/// <summary>
/// A mutable value type holding a name, a link and a byte array; as a struct, setters called on a
/// copy leave the original unchanged.
/// </summary>
internal struct ContentRecord
{
    string name;
    string link;

    byte[] data;

    public string GetName() { return name; }
    public void SetName(string s) { name = s; }

    public string GetLink() { return link; }
    public void SetLink(string s) { link = s; }

    public byte[] GetData() { return data; }
    public void SetData(byte[] s) { data = s; }
}
