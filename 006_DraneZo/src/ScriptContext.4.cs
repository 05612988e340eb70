/// <summary>
/// An asset collection with no images and one font, built from a string-table entry and its own gyj
/// data.
/// </summary>
internal sealed class ScriptContext : IAssetCollection
{
    private gyj data = new gyj();

    public gyj GetData()
    {
        return data;
    }

    public nsc[] GetImages()
    {
        return new nsc[0];
    }

    public uep[] GetFonts()
    {
        return new uep[1]
        {
            new uep(StringTable.gike(-259926098), data)
        };
    }
}
