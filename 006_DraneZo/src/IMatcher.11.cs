/*
 * Matches a list of shape styles against a Selection, returning Match2 results.
 */
using System.Collections.Generic;
internal interface IMatcher
{
    List<Match2> Match(List<IShapeStyle> styles, Selection selection);
}
