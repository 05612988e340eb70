/// <summary>
/// Holds content as a Base64 string plus a label. OpenStream decodes the string into a new
/// MemoryStream on each call, and IsReadable is true only when the string is non-empty.
/// </summary>
internal sealed class Base64Resource : ContentBase
{
public Base64Resource() : this(ContentBase.DefaultSize)
{
}
private string contentBase64 = string.Empty;
private string label = string.Empty;
internal Base64Resource(int size) : base(size)
{
}
public string GetContentBase64()
{
    return contentBase64;
}
public void SetContentBase64(string value)
{
    contentBase64 = value;
}
public string GetLabel()
{
    return label;
}
public void SetLabel(string value)
{
    label = value;
}
public override System.IO.Stream OpenStream()
{
    // Convert.FromBase64String throws FormatException on malformed text.
    return new System.IO.MemoryStream(System.Convert.FromBase64String(GetContentBase64()));
}
public override int GetLength()
{
    // This is the encoded character count, not the decoded size: 8 characters decode to 6 bytes.
    return GetContentBase64().Length;
}
public override bool IsReadable()
{
    return !string.IsNullOrEmpty(GetContentBase64());
}
public override string ToString()
{
    return StringTable.GetString(-301288478) + GetLabel() + StringTable.GetString(-301353972);
}
}
