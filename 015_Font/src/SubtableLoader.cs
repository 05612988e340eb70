/*
 * Builds one LigatureSubstitution child for each entry of fontDocument. Every entry must be an
 * EntryList; any other type throws FontException2 with the document's flags in the message.
 */
using System.Text;
internal sealed class SubtableLoader : GlyphLookupSubtable
{
    protected override void EnsureChildren()
    {
        // The array is sized to the entry count before filling, so a throw leaves the later slots
        // null.
        children = new SubstitutionBase[fontDocument.GetEntries().Count];
        for (int i = 0; i < fontDocument.GetEntries().Count; i++)
        {
            EntryList entryList = fontDocument.GetEntries()[i] as EntryList;
            if (entryList == null)
            {
                throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
            }
            else
            {
                children[i] = new LigatureSubstitution(entryList, fontDocument);
            }
        }
    }
}
