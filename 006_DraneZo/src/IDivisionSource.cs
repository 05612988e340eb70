/*
 * Returns resource infos for an element's divisions, with a flag that chooses whether to recurse
 * into nested divisions.
 */
using System.Collections.Generic;
internal interface IDivisionSource {
    IList<IResourceInfo2> GetDivisions(ElementBase element, bool recursive);
}
