/*
 * Each record holds nine values, all passed to the constructor and read through properties. Each
 * property carries a Tag attribute with its lower camel-case name, next to the class's own Tag,
 * ComVisible, Scriptable and Scope attributes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Describes a single change of the document tree.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("MutationRecord")]
[Scope(ElementKind.Window)]
internal sealed class MutationRecord : ObservableModel
{
    private string type;
    private Node4 target;
    private NodeList4 addedNodes;
    private NodeList4 removedNodes;
    private Node4 previousSibling;
    private Node4 nextSibling;
    private string attributeName;
    private string attributeNamespace;
    private string oldValue;

    /// <summary>
    /// Values are stored through the property setters exactly as given, with no null or consistency
    /// checks, so any of them may be null.
    /// </summary>
    internal MutationRecord(
        string type,
        Node4 target,
        NodeList4 addedNodes,
        NodeList4 removedNodes,
        Node4 previousSibling,
        Node4 nextSibling,
        string attributeName,
        string attributeNamespace,
        string oldValue)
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

    internal static readonly IList<Node4> EmptyNodes;

    /// <summary>
    /// The setters are internal, so only code in this assembly can change a record after it is
    /// constructed.
    /// </summary>
    [Tag("type")]
    public string Type
    {
        get { return this.type; }
        internal set { this.type = value; }
    }

    [Tag("target")]
    public Node4 Target
    {
        get { return this.target; }
        internal set { this.target = value; }
    }

    /// <summary>
    /// AddedNodes and RemovedNodes keep the very list objects passed in; the record neither copies
    /// nor creates them.
    /// </summary>
    [Tag("addedNodes")]
    public NodeList4 AddedNodes
    {
        get { return this.addedNodes; }
        internal set { this.addedNodes = value; }
    }

    [Tag("removedNodes")]
    public NodeList4 RemovedNodes
    {
        get { return this.removedNodes; }
        internal set { this.removedNodes = value; }
    }

    [Tag("previousSibling")]
    public Node4 PreviousSibling
    {
        get { return this.previousSibling; }
        internal set { this.previousSibling = value; }
    }

    [Tag("nextSibling")]
    public Node4 NextSibling
    {
        get { return this.nextSibling; }
        internal set { this.nextSibling = value; }
    }

    [Tag("attributeName")]
    public string AttributeName
    {
        get { return this.attributeName; }
        internal set { this.attributeName = value; }
    }

    [Tag("attributeNamespace")]
    public string AttributeNamespace
    {
        get { return this.attributeNamespace; }
        internal set { this.attributeNamespace = value; }
    }

    [Tag("oldValue")]
    public string OldValue
    {
        get { return this.oldValue; }
        internal set { this.oldValue = value; }
    }
}
