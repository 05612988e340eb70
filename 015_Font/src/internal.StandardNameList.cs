/// <summary>
/// A name filter preloaded with three fixed decoded name parts.
/// </summary>
internal sealed class StandardNameList : FontNameFilter
{
    public StandardNameList()
    {
        nameParts = new System.Collections.Generic.List<string> { StringDecoder.GetString(1905216472), StringDecoder.GetString(1905216497), StringDecoder.GetString(1905216523) };
    }
}
