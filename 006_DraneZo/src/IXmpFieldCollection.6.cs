/*
 * Collection of XMP fields that can be looked up by name, removed by name, enumerated and copied
 * into an array of XmpField.
 */
using DraneZo;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

interface IXmpFieldCollection : IXmpField, IXmlNodeHolder, IElementCollection, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable {
    IXmpField this[string name] { get; }
    global::DraneZo.XmpField[] ToArray2();
    void Remove(string name);
}
