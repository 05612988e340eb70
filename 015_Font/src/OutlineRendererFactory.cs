/*
 * Builds the children of a glyph lookup subtable, one per fontDocument entry, choosing the class
 * by the entry's record size. Size 2 requires an AlternateNamedItem and yields ContextLookup; size
 * 3 requires a NamedItem and yields CompositeRenderer. Each child gets the entry, the document,
 * the inherited coverage and the resolver kept by the constructor.
 */
using System;

internal sealed class OutlineRendererFactory : GlyphLookupSubtable
{
    private GlyphResolver resolver;

    internal OutlineRendererFactory(CompositeGlyphRecord fontDir, CMapTable tag, GlyphResolver features, int language)
        : base(fontDir, tag, language)
    {
        this.resolver = features;
    }

    protected override void EnsureChildren()
    {
        // Children are indexed like the entries, so children[i] is built from entry i.
        this.children = new SubstitutionBase[fontDocument.GetEntries().Count];
        for (int i = 0; i < fontDocument.GetEntries().Count; i++)
        {
            switch (fontDocument.GetEntries()[i].GetRecordSize())
            {
                case 2:
                    AlternateNamedItem type2FeaturesSource =
                        fontDocument.GetEntries()[i] as AlternateNamedItem;

                    // An entry whose class does not fit its size throws FontException2 with the
                    // document flags. Any other size throws FontParseException with the flags and
                    // size.
                    if (type2FeaturesSource == null)
                    {
                        throw new FontException2
                            (String.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
                    }

                    this.children
                        [i] = new ContextLookup
                        (type2FeaturesSource, this.fontDocument, this.coverage, this.resolver);
                    break;

                case 3:
                    NamedItem type1CFeaturesSource = fontDocument.GetEntries()[i] as NamedItem;

                    if (type1CFeaturesSource == null)
                    {
                        throw new FontException2
                            (String.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
                    }

                    this.children
                        [i] = new CompositeRenderer
                        (type1CFeaturesSource, this.fontDocument, this.coverage, this.resolver);
                    break;

                default:
                    throw new FontParseException(
                    String.Format(StringDecoder.GetString(1905189197), this.fontDocument.GetFlags(), fontDocument.GetEntries()[i].GetRecordSize()));
            }
        }
    }
}
