/// <summary>
/// Reads typed settings: each Read method passes one fixed key from ResourceStrings.gjzz to fnkz,
/// calls aetl() on the result and casts it to bool or int, while GetTag reports the key from
/// GetLookupKey.
/// </summary>
internal sealed class PdfSettingsReader : TreeNode
{
    public bool ReadEnabled()
    {
        return (bool)fnkz(ResourceStrings.gjzz(1336054324)).aetl();
    }
    public bool ReadVisible()
    {
        return (bool)fnkz(ResourceStrings.gjzz(1336054305)).aetl();
    }
    public bool ReadLocked()
    {
        return (bool)fnkz(ResourceStrings.gjzz(1336863773)).aetl();
    }
    public int ReadCount()
    {
        return (int)fnkz(ResourceStrings.gjzz(1336054745)).aetl();
    }
    public int ReadLimit()
    {
        return (int)fnkz(ResourceStrings.gjzz(1336054782)).aetl();
    }
    public int ReadIndex()
    {
        return (int)fnkz(ResourceStrings.gjzz(1336054679)).aetl();
    }
    internal override TreeNode GetParent()
    {
        // Builds a new PdfSettingsReader on every call rather than returning a stored parent, so
        // two calls never yield the same instance.
        TreeNode node = new PdfSettingsReader();
        return node;
    }
    internal static string GetLookupKey()
    {
        string key = ResourceStrings.gjzz(1336054666);
        return key;
    }
    internal override string GetTag()
    {
        string tag = PdfSettingsReader.GetLookupKey();
        return tag;
    }
}
