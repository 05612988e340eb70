/*
 * Element contract that combines content, object and node-info roles. It exposes attributes, name,
 * children, kids, owner and parent, along with symbol maps for properties, appearance, defaults
 * and extensions. It also gives named item maps, info, content and bounds. The Update overloads
 * take either structured content or raw bytes, each with a replace flag. The GetNamedItems
 * overload that takes a Boolean uses it as a create flag.
 */
using System;

internal interface IElementNode : IContentElement, IPdfObject, INodeInfo {
    ISymbolMap GetAttributes();
    INamedValue2 GetName();
    void SetName(INamedValue2 name);
    IIndexedCollection2 GetChildren();
    orm GetOwner();
    void SetOwner(orm owner);
    ISymbolMap GetProperties();
    ArrayOperand GetKids();
    IPdfObject GetParent();
    void SetParent(IPdfObject parent);
    ISymbolMap GetAppearance();
    INamedNodeMap GetNamedItems();
    INamedNodeMap2 GetNamedNodes();
    ISymbolMap GetDefaults();
    IContentElement GetFirstChild();
    INamedValues GetInfo();
    void SetInfo(INamedValues info);
    jzr GetContent();
    void SetContent(jzr content);
    bnp GetBounds();
    ISymbolMap GetExtensions();
    void Update(jzr content, bool replace);
    void Update(byte[] data, bool replace);
    Object GetValue();
    void Clear();
    void SetEntry(string key, IPdfObject value);
    INamedNodeMap GetNamedItems(bool create);
}
