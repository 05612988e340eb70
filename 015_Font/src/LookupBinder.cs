/// <summary>
/// Builds one KerningAdjuster child per document entry, and every entry must be a FontCollection.
/// The first entry of another type throws FontException2 with the document flags in the message,
/// leaving the later slots of children null.
/// </summary>
internal sealed class LookupBinder : EntryBuilderBase
{
    protected override void BindSubtables()
    {
        FontCollection collection = null;
        children = new SubstitutionBase[fontDocument.GetEntries().Count];
        for (int i = 0; i < fontDocument.GetEntries().Count; i++)
        {
            collection = (fontDocument.GetEntries()[i] as FontCollection);
            bool isWrongType = collection == null;
            if (isWrongType)
            {
                throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
            }
            children[i] = new KerningAdjuster(collection, fontDocument);
        }
    }
}
