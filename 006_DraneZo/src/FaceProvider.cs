/*
 * Passes face resolution for a URI string straight to the base class and returns its result
 * unchanged.
 */
using System.Collections.Generic;

internal sealed class FaceProvider : edf
{
    internal override IEnumerable<IItem3> ResolveFaces(string uriString)
    {
        var source = base.ResolveFaces(uriString);
        return source;
    }
}
