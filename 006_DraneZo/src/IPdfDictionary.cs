/*
 * Dictionary node that maps names to values, acts as a document context and enumerates string keys
 * paired with INode2 values. It has accessors for an action, child dictionaries, keys and a
 * reference.
 */
using System.Collections.Generic;
internal interface IPdfDictionary : igg, INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    IPdfAction GetAction();
    igg GetNode();
    IPdfDictionary GetChild();
    IPdfDictionary GetEntry();
    INode2 GetValue();
    INameValueMap GetObject();
    INameValueMap GetStream();
    IItemCollection2 GetKeys2();
    INumberValue GetRef();
}
