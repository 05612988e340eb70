/*
 * Declares a DOM collection of string-keyed IDomNode entries that also exposes keys, values, names
 * and emptiness. Its own GetEnumerator returns IImageProcessor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Resources;

internal interface IResourceDictionary : IDomCollection, IDomNode, IExtendedNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    IRange2 GetKeys();
    IDomNode GetValue();
    IFlaggable GetValues();
    IFlaggable GetNames();
    bool ContainsKey();
    bool IsEmpty2();
    IImageProcessor GetEnumerator();
}
