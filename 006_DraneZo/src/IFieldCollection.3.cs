/*
 * IPageTree collection, itself an IPageTree, with lookup by name through an indexer compiled under
 * the name Field, a pnj array view and removal by name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

internal interface IFieldCollection: IPageTree, IXmlNodeHolder, ITypedList, System.Collections.Generic.IEnumerable<IPageTree>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("Field")]
    IPageTree this[ string name ] { get; }
    pnj[] GetFields();
    void RemoveField( string name );
}
