/*
 * Enumerable of string-keyed qnd pairs that also implements cmr, qnd and enb, and exposes an xdp
 * dictionary, an lwq target and a settable xdp result.
 */
using System.Collections.Generic;

interface IResourceMap : cmr, qnd, enb, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, qnd>>, System.Collections.IEnumerable
{
    xdp GetDictionary();

    lwq GetTarget();

    xdp GetResult();
    
    void SetResult(xdp p0);
}
