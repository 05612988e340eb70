/// <summary>
/// String-indexed, enumerable collection of XMP fields that is itself an IXmpField, so it fits
/// wherever a single field is expected.
/// </summary>
internal interface IXmpFieldCollection2 : IElementCollection, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable, IXmpFieldList, IXmpField, IXmlNodeHolder
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpField this[string name]
    {
        get;
    }

}
