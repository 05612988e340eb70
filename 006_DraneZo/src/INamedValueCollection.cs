/*
 * Dictionary and document-node contract, shaped like the attribute collection above, that adds
 * access to render options, a layer, a child collection, bounds values and a selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface INamedValueCollection : PdfDictionary, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable, IStyleContext2, IDocumentNode
{
    RenderOptions2 GetRenderOptions();

    LayerRef GetLayer();

    IChildCollectionHolder GetChildren();

    IBoundsValues GetBounds();

    ISelectable GetSelection();
}
