/*
 * Fills the Entries list of the EmptySchema base with thirty strings looked up in StringTable by
 * fixed keys.
 */
using System.Text;

internal class ResourceKeyList : EmptySchema
{
    public ResourceKeyList() : base()
    {
        // Entries are added in the order of these calls, one string per key.
        Entries.Add(StringTable.GetString(-301351487));
        Entries.Add(StringTable.GetString(-301333125));
        Entries.Add(StringTable.GetString(-301255878));
        Entries.Add(StringTable.GetString(-301252996));
        Entries.Add(StringTable.GetString(-301288566));
        Entries.Add(StringTable.GetString(-300942898));
        Entries.Add(StringTable.GetString(-301256632));
        Entries.Add(StringTable.GetString(-301943728));
        Entries.Add(StringTable.GetString(-301943367));
        Entries.Add(StringTable.GetString(-301256134));
        Entries.Add(StringTable.GetString(-300941423));
        Entries.Add(StringTable.GetString(-301256168));
        Entries.Add(StringTable.GetString(-300941544));
        Entries.Add(StringTable.GetString(-301943378));
        Entries.Add(StringTable.GetString(-301943411));
        Entries.Add(StringTable.GetString(-300942174));
        Entries.Add(StringTable.GetString(-301286145));
        Entries.Add(StringTable.GetString(-301286369));
        Entries.Add(StringTable.GetString(-300943042));
        Entries.Add(StringTable.GetString(-301286206));
        Entries.Add(StringTable.GetString(-301286347));
        Entries.Add(StringTable.GetString(-301943297));
        Entries.Add(StringTable.GetString(-301286166));
        Entries.Add(StringTable.GetString(-301286179));
        Entries.Add(StringTable.GetString(-300941351));
        Entries.Add(StringTable.GetString(-301255865));
        Entries.Add(StringTable.GetString(-301943321));
        Entries.Add(StringTable.GetString(-301333567));
        Entries.Add(StringTable.GetString(-300942202));
        Entries.Add(StringTable.GetString(-301943786));
    }
}
