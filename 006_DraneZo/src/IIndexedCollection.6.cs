/// <summary>
/// Generic enumerable that adds head, tail, middle and nearest accessors and a read-only indexer
/// keyed by dti.
/// </summary>
interface IIndexedCollection<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
    
    T0 GetHead();
    
    T0 GetTail();
    
    T0 GetMiddle();
    
    T0 GetNearest();

    /// <summary>
    /// IndexerName sets the emitted name to Item, so languages without indexer syntax call
    /// get_Item.
    /// </summary>
    [global::System.Runtime.CompilerServices.IndexerName("Item")]
    T0 this[dti p0] { get; }
}
