/*
 * A set of separate contracts with no shared state: a node query, a progress observer, a
 * disposable stream source, attribute and named node maps, a token parser, an element factory, a
 * property resolver, an indexed stream, a script context, a value converter and glyph metrics.
 * Alongside these are two delegate types and a CSS page rule exposed to COM.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal interface INodeQuery
{
    /// <summary>
    /// Selects font descriptors for a control, with a flag named recursive passed in by the caller.
    /// </summary>
    IList<IFontDescriptor2> SelectItems(ControlBase control, bool recursive);
}

/// <summary>
/// Has the same three members as System.IObserver&lt;T&gt; but is a distinct type, so an
/// IObserver&lt;T&gt; cannot be passed where this interface is expected.
/// </summary>
internal interface IProgressObserver<T>
{
    void OnNext(T value);
    void OnError(Exception error);
    void OnCompleted();
}

/// <summary>
/// Derives from IDisposable, so whoever holds the instance is responsible for disposing it.
/// Sections are added and removed by VoidCallback, and input, output and buffer streams are exposed
/// separately.
/// </summary>
internal interface IStreamSource5 : IDisposable
{
    void AddSection(VoidCallback callback);
    void RemoveSection(VoidCallback callback);
    Stream GetInputStream();
    Stream GetOutputStream();
    IDomCollection GetSource();
    long GetLength();
    Stream GetBuffer();
    void Transfer(lij context, IDomCollection source, Stream target);
}

/// <summary>
/// Maps an array of ytv values to a single ytv result.
/// </summary>
internal delegate ytv TransformCallback(ytv[] values);

/// <summary>
/// Besides attributes and keys, it offers both Clone2 and Duplicate, each returning this same
/// interface type.
/// </summary>
internal interface IAttributeMap2 : IDomCollection, IDomNode, IExtendedNode, IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable
{
    IRange2 GetAttributes();
    IResourceDictionary2 GetResourceDictionary();
    IAttributeMap2 Clone2();
    IAttributeMap2 Duplicate();
    IPageState GetPageState();
    BoundingElement GetKeys();
}

internal interface ITokenParser
{
    /// <summary>
    /// The parsed result is returned as lch, and error text comes back through the out parameter,
    /// which every implementation must assign before returning.
    /// </summary>
    lch Parse(IAttributeCollection2 attributes, IDocumentNode node, bool strict, bool recursive, out string error);
}

/// <summary>
/// Joins zul, DrawFlag and the node interfaces, and adds access to an element list, an owner and
/// the source token.
/// </summary>
internal interface IElementFactory4 : zul, DrawFlag, IOutlineNode, IDomNode, IExtendedNode
{
    IDomList GetElements();
    IDomCollection GetOwner();
    IAttributeCollection2 GetSourceToken();
}

/// <summary>
/// Gives a name, a qgw rule and a value as ILabelFormatter.
/// </summary>
internal interface IPropertyResolver
{
    string GetName();
    qgw GetRule();
    ILabelFormatter GetValue();
}

/// <summary>
/// Exposes to COM, under script names, a CSS page rule with a readable and writable selector text
/// and a style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSPageRule")]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ICssPageRule : ICssRule
{
    [ScriptName("selectorText")]
    string SelectorText
    {
        get;
        set;
    }

    /// <summary>
    /// Style has no setter, so the declaration object cannot be replaced through this interface.
    /// </summary>
    [ScriptName("style")]
    ICssStyleDeclaration2 Style
    {
        get;
    }
}

/// <summary>
/// Adds to its inherited sequence and source interfaces an int position and an int capacity, each
/// with a getter and a setter.
/// </summary>
internal interface IIndexedStream : IVisualSequence, IBlockSource2, IDisposable, IElementSource
{
    int GetPosition();
    void SetPosition(int position);
    int GetCapacity();
    void SetCapacity(int capacity);
}

internal interface IScriptContext : IScriptHost, hrc
{
    /// <summary>
    /// Though generic, it returns object, so callers must cast the result to the type they asked
    /// for.
    /// </summary>
    object ResolveService<T>();
    string Evaluate(string expression);
    void Reset();
    void Move(int from, int to);
    string GetLabel();
    string GetTitle();
    void Skip(int count);

    /// <summary>
    /// Read-write indexer by int, returning object.
    /// </summary>
    object this[int index]
    {
        get;
        set;
    }
}

/// <summary>
/// Navigation to first, last, next, previous, parent, child, sibling, owner, adjacent and fallback
/// items as INodeTree2, plus removal of an item by name.
/// </summary>
internal interface INamedNodeMap : IDomCollection, IDomNode, IExtendedNode, System.Collections.Generic.IEnumerable<KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    INodeTree2 GetFirstItem();
    INodeTree2 GetLastItem();
    INodeTree2 GetNextItem();
    INodeTree2 GetPreviousItem();
    INodeTree2 GetParentItem();
    INodeTree2 GetChildItem();
    INodeTree2 GetSiblingItem();
    INodeTree2 GetOwnerItem();
    INodeTree2 GetAdjacentItem();
    INodeTree2 GetFallbackItem();
    void RemoveItem(string name);
}

/// <summary>
/// Both methods take the same inputs; TryConvert returns a success flag and hands back the
/// converted value through out result.
/// </summary>
internal interface IValueConverter3
{
    object Convert(object value, Type targetType, System.IFormatProvider provider);
    bool TryConvert(object value, Type targetType, System.IFormatProvider provider, out object result);
}

/// <summary>
/// A predicate over an Exception that returns true or false.
/// </summary>
internal delegate bool ExceptionFilter(Exception exception);

/// <summary>
/// Exposed to COM: font info, glyph widths as a float array, ascent and glyph style. Format turns
/// bold, italic and size into a string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IGlyphMetrics
{
    vob GetFontInfo();
    float[] GetWidths();
    float GetAscent();
    muv GetGlyphStyle();
    string Format(bool bold, bool italic, int size);
}
