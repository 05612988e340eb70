/*
 * Resource dictionary node, enumerable as string-keyed INode2 pairs, with accessors for fonts,
 * images, forms, shadings, patterns, XObjects, colors, graphic states, properties, marked content
 * and a parent. The name getters return INode2, the reference getters return INumberValue, and
 * Compact is offered alongside them.
 */
using System.Collections.Generic;
internal interface IResourceDictionary : INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    INumberValue GetFonts();
    INumberValue GetImages();
    INumberValue GetForms();
    INumberValue GetShadings();
    IItemCollection2 GetPatterns();
    INamedValue GetRoot();
    IFlag GetGraphicStates();
    INumberValue GetColors();
    IItemCollection2 GetXObjects();
    IColorSource GetProperties();
    INode2 GetParent7();
    IColorSource GetMarked();
    INode2 GetPatternName();
    INode2 GetImageName();
    INode2 GetFormName();
    INode2 GetShadingName();
    INumberValue GetPatternRef();
    INumberValue GetColorRef();
    IFlag GetTable();
    INode2 GetStateName();
    INode2 GetColorName();
    INumberValue GetFontRef();
    INumberValue GetImageRef();
    IFlag GetFormTable();
    IFlag GetShadingTable();
    void Compact();
}
