/*
 * Gives a page context's child contexts, font glyphs, optionally filtered by a font spec, and
 * annotations.
 */
using System.Collections.Generic;

internal interface INodeCollection2 : IPdfPageContext
{
    List<IPdfPageContext> GetChildren();
    List<IFontGlyph> GetItems();
    List<IFontGlyph> GetItems(IFontSpec spec);
    List<IPageAnnotations> GetAnnotations();
}
