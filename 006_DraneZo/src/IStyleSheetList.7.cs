using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// An array-like object of CSSStyleSheet. It can be accessed by index, or with the item() method.    
/// </summary>    
[ComVisible(true)]
[vgw]
[fxe("StyleSheetList")]
[jcd(oad.All)]
internal interface IStyleSheetList : IEnumerable<ICssStyleSheet>
{
    [fxe("length")]
    int Length { get; }

    [IndexerName("Item")]
    [fxe("item")]
    ICssStyleSheet this[int index] { get; }
}
