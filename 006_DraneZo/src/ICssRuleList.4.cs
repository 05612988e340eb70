using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSRuleList")]
[Exposure(ExposureLevel.All)]
internal interface ICssRuleList : IEnumerable<ICssRule>, IEnumerable
{
    [DomName("length")]
    int Length
    {
        get;
    }

    /// <summary>
    /// This indexer compiles to a property named Rules; script reaches it as item, with length
    /// giving the count.
    /// </summary>
    [IndexerName("Rules")]
    [DomName("item")]
    [mob]
    ICssRule this[int index]
    {
        get;
    }
}
