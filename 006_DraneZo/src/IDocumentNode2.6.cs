/*
 * A dictionary node that also enumerates as string-keyed PDF object pairs, adding getters for
 * attributes, children, text, elements and a toggle.
 */
using System.Collections.Generic;

internal interface IDocumentNode2 : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    pzn GetAttributes();
    IImageData GetChildren();
    IChildCollection GetText();
    ICurveSet GetElements();
    IToggleable3 GetToggle();
}
