/*
 * Builds one ContextLookupApplier per fontDocument entry and stores it at the entry's index,
 * passing the entry, the document, the inherited coverage and the resolver kept by the
 * constructor.
 */
using System;

internal sealed class PrimaryRendererFactory : GlyphLookupSubtable
{
    private GlyphResolver resolver;

    internal PrimaryRendererFactory(CompositeGlyphRecord fontDir, CMapTable tag, GlyphResolver features, int language)
        : base(fontDir, tag, language)
    {
        this.resolver = features;
    }

    protected override void EnsureChildren()
    {
        // Reassigned by each cast, so a failed cast yields null and throws instead of reusing an
        // earlier entry.
        LookupList type1FeaturesSource = null;

        this.children = new SubstitutionBase[fontDocument.GetEntries().Count];
        for (int i = 0; i < fontDocument.GetEntries().Count; i++)
        {
            switch (fontDocument.GetEntries()[i].GetRecordSize())
            {
                // Only record size 2 is accepted, and such an entry must be a LookupList or
                // FontException2 is thrown. Any other size throws FontParseException.
                case 2:
                    type1FeaturesSource = fontDocument.GetEntries()[i] as LookupList;
                    if (type1FeaturesSource == null)
                    {
                        throw new FontException2
                        (String.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
                    }

                    this.children[i] = new ContextLookupApplier
                        (type1FeaturesSource, this.fontDocument, this.coverage, this.resolver);
                    break;

                default:
                    throw new FontParseException(
                    String.Format(StringDecoder.GetString(1905189197), this.fontDocument.GetFlags(), fontDocument.GetEntries()[i].GetRecordSize()));
            }
        }
    }
}
