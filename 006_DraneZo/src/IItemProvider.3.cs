/*
 * Returns the font descriptors that match a query, with or without fallbacks.
 */
using System.Collections.Generic;

internal interface IItemProvider
{
    IList<IFontDescriptor> GetItems(FontQuery query, bool includeFallbacks);
}
