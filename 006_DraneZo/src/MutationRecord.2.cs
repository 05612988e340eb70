/*
 * Holds the data of one DOM-style mutation record and exposes it to script under DOM names,
 * through the attributes on the class and on each property. The constructor routes every argument
 * through the property setters. Those setters are internal, so code outside the assembly can only
 * read a record. No value is checked, and nulls are stored as given, so readers must allow for
 * null in any property.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ComVisible(true) makes this type visible to COM clients, alongside the DOM exposure attributes
/// that follow.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExposedAttribute]
[DomNameAttribute("MutationRecord")]
[ComTypeAttribute(ExposureLevel.All)]
internal sealed class MutationRecord : ICssObject
{
    private string type;
    private ChildNode target;
    /// <summary>
    /// Only the list references are kept and nothing is copied, so the record reflects whatever
    /// later happens to those lists.
    /// </summary>
    private INodeList3 addedNodes;
    private INodeList3 removedNodes;
    private ChildNode previousSibling;
    private ChildNode nextSibling;
    /// <summary>
    /// Attribute name, namespace and old value are plain strings and may be null.
    /// </summary>
    private string attributeName;
    private string attributeNamespace;
    private string oldValue;

    /// <summary>
    /// Assigning through the properties means any logic later added to the internal setters also
    /// applies during construction.
    /// </summary>
    internal MutationRecord(string type, ChildNode target, INodeList3 addedNodes, INodeList3 removedNodes, ChildNode previousSibling, ChildNode nextSibling, string attributeName, string attributeNamespace, string oldValue)
    {
        Type = type;
        Target = target;
        AddedNodes = addedNodes;
        RemovedNodes = removedNodes;
        PreviousSibling = previousSibling;
        NextSibling = nextSibling;
        AttributeName = attributeName;
        AttributeNamespace = attributeNamespace;
        OldValue = oldValue;
    }

    internal static readonly IList<ChildNode> SharedNodes;

    [DomNameAttribute("type")]
    public string Type
    {
        get { return type; }
        // Each setter is internal, so the values can be changed after construction only by code in
        // the same assembly.
        internal set { type = value; }
    }

    [DomNameAttribute("target")]
    public ChildNode Target
    {
        get { return target; }
        internal set { target = value; }
    }

    [DomNameAttribute("addedNodes")]
    public INodeList3 AddedNodes
    {
        get { return addedNodes; }
        internal set { addedNodes = value; }
    }

    [DomNameAttribute("removedNodes")]
    public INodeList3 RemovedNodes
    {
        get { return removedNodes; }
        internal set { removedNodes = value; }
    }

    [DomNameAttribute("previousSibling")]
    public ChildNode PreviousSibling
    {
        get { return previousSibling; }
        internal set { previousSibling = value; }
    }

    [DomNameAttribute("nextSibling")]
    public ChildNode NextSibling
    {
        get { return nextSibling; }
        internal set { nextSibling = value; }
    }

    [DomNameAttribute("attributeName")]
    public string AttributeName
    {
        get { return attributeName; }
        internal set { attributeName = value; }
    }

    [DomNameAttribute("attributeNamespace")]
    public string AttributeNamespace
    {
        get { return attributeNamespace; }
        internal set { attributeNamespace = value; }
    }

    [DomNameAttribute("oldValue")]
    public string OldValue
    {
        get { return oldValue; }
        internal set { oldValue = value; }
    }
}
