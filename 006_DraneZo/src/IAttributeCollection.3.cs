/*
 * Dictionary and document-node contract that also enumerates string keys paired with style
 * contexts. It adds getters for a string source, a kind, width and height values, an origin,
 * padding, a unit and a selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IAttributeCollection : PdfDictionary, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable, IStyleContext2, IDocumentNode
{
    IStringSource GetSource();

    tyx GetKind();

    INumericValue GetWidth();

    oro GetOrigin();

    pku GetPadding();

    uch GetUnit();

    INumericValue GetHeight();

    ISelectable GetSelection();
}
