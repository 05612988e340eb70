/*
 * Style context that exposes the font scope, text and path builders, clip path, resources, pixels
 * and builder. It also creates new content scopes.
 */
using System.Collections.Generic;

internal interface IStyleContext2 {
    IContentScope GetFont();
    ITextBuilder GetTextBuilder();
    IPathBuilder3 GetPathBuilder();
    IPathBuilder GetPath();
    IPathBuilder2 GetClipPath();
    aakj GetResources();
    IPixelBlock GetPixels();
    IStyleBuilder GetBuilder();
    IContentScope CreateScope(bool inherit);
    IContentScope CreateScope(List<IContentParser> parsers);
}
