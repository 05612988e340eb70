/*
 * Returns metadata providers for an HTML element's frames, with a flag that selects recursive
 * collection.
 */
using System.Collections.Generic;

internal interface IFrameProvider
{
    IList<IMetadataProvider> GetFrames(HtmlElementBase element, bool recursive);
}
