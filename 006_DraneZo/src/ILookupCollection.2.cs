/// <summary>
/// Element collection that combines cell, XML context and enumeration roles and is indexable by a
/// name string, returning an IElementCollection.
/// </summary>
internal interface ILookupCollection : ICellCollection, System.Collections.Generic.IEnumerable<IElementCollection>, System.Collections.IEnumerable, IXmlContext, IElementCollection, IXmlNodeAccessor
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IElementCollection this[string name] { get; }
}
