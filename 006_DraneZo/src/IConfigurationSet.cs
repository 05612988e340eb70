/*
 * Configuration node that is itself an attribute map, a dictionary and a document node. Besides
 * its attributes, it exposes a string buffer, resources, extensions, child nodes, a version and a
 * style context.
 */
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IConfigurationSet : IAttributeMap, PdfDictionary, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable, IStyleContext2, IDocumentNode
{
    IStringBuffer GetBuffer();

    IAttributeMap GetAttributes();

    /// <summary>
    /// The parent and root getters return this same interface, so a set can reach its parent set
    /// and its root set.
    /// </summary>
    IConfigurationSet GetParentSet();

    IConfigurationSet GetRootSet();

    IStyleContext2 GetStyleContext();

    PdfDictionary GetResources();

    PdfDictionary GetExtensions();

    INodeList GetNodes();

    INumericValue GetVersion();
}
