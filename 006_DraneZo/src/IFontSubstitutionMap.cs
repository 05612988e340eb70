/*
 * Records substitutions either by text context with a document node or by font file, and returns
 * them as a Font-keyed dictionary.
 */
using System.Collections.Generic;

internal interface IFontSubstitutionMap
{
    void Substitute(ITextContext original, ITextContext substitute, IDocumentNode node);
    void Substitute(FontFileInfo original, FontFileInfo substitute);
    Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetSubstitutions();
}
