/// <summary>
/// Resource key list whose constructor adds one entry from StringTable.
/// </summary>
internal class ExtensionRegistration : ResourceKeyList
{
    public ExtensionRegistration()
    {
        acej.Add(StringTable.xjd(-301261107));
    }
}
