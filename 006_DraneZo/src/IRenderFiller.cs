/*
 * Fills a region of a node from character codes, glyphs and options, and returns a bool.
 */
using System.Runtime.CompilerServices;

internal interface IRenderFiller
{
    bool FillRegion(IDocumentNode5 node, CharacterCode[] codes, gle glyphs, epj options);
}
