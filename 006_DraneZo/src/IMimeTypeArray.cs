using System.Collections;

using System.Collections.Generic;

using System.Runtime.CompilerServices;

using DraneZo;

using DraneZo.Text;

using DraneZo.Annotations;

using DraneZo.Facades;

/// <summary>
/// Items can be looked up by position or by name. IndexerName keeps the indexer's name as Item for
/// COM and reflection.
/// </summary>
internal interface IMimeTypeArray : System.Collections.Generic.IEnumerable<IUrlInfo>, System.Collections.IEnumerable {
    int GetCount();

    [System.Runtime.CompilerServices.IndexerName("Item")] IUrlInfo this[int index] {
        get;
    }

    IUrlInfo GetNamedItem(string name);
}
