/*
 * Maps a DomNode onto a script object: twelve numeric constants, properties for naming, tree links
 * and content, and methods that query or restructure the tree. String and bool results go through
 * Wrap. Each node or collection result goes through ValueConverter with this binding's context and
 * comes back as null when the underlying reference is null. Node arguments are unwrapped with
 * ToObject and cast to DomNode, string arguments are cast to string, and the clone flag is coerced
 * with Convert.ChangeType. Inline lambdas in DefineMembers follow the same patterns as the named
 * members.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class NodeBinding : ElementBinding<DomNode> {
    public NodeBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-881248172); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880884815); }
    
    protected override void DefineMembers(AttributeRegistry<DomNode>.Builder builder) {
        // Twelve constants follow, holding the numbers 1 through 12 in order, each under its own
        // looked-up name; they are fixed values and do not depend on any node.
        builder.AddConstant(StringTable.Get(-880875461), this.CreateNumber(1.0));
        builder.AddConstant(StringTable.Get(-880875508), this.CreateNumber(2.0));
        builder.AddConstant(StringTable.Get(-880875501), this.CreateNumber(3.0));
        builder.AddConstant(StringTable.Get(-880875293), this.CreateNumber(4.0));
        builder.AddConstant(StringTable.Get(-880875318), this.CreateNumber(5.0));
        builder.AddConstant(StringTable.Get(-880875306), this.CreateNumber(6.0));
        builder.AddConstant(StringTable.Get(-880875336), this.CreateNumber(7.0));
        builder.AddConstant(StringTable.Get(-880875366), this.CreateNumber(8.0));
        builder.AddConstant(StringTable.Get(-880875153), this.CreateNumber(9.0));
        builder.AddConstant(StringTable.Get(-880875149), this.CreateNumber(10.0));
        builder.AddConstant(StringTable.Get(-880875174), this.CreateNumber(11.0));
        builder.AddConstant(StringTable.Get(-880875207), this.CreateNumber(12.0));
        // From here on, each property is registered Read with a null setter unless it is marked
        // ReadWrite; prefix, node value and text content are the only writable ones.
        builder.AddProperty(StringTable.Get(-881248077), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetNodeType, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881248061), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetLocalName, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881248045), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetNamespaceUri, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881248092), MemberKind.ReadWrite, (System.Func<DomNode, ScriptValue2>)this.GetPrefix, (System.Action<DomNode, ScriptValue2>)this.SetPrefix);
        builder.AddProperty(StringTable.Get(-881248030), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetNodeName, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880884242), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetBaseUri, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880884394), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetOwnerDocument, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875251), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetParentNode, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875236), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetParentElement, (System.Action<DomNode, ScriptValue2>)null);
        // Child nodes, previous sibling and next sibling use inline getters, but each applies the
        // same null check and ValueConverter step as the named tree-link getters.
        builder.AddProperty(StringTable.Get(-880875040), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)((DomNode node) => { ElementReference reference = node.ChildNodes; return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue(); }), (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875021), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetFirstChild, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875070), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetLastChild, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875054), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)((DomNode node) => { ElementReference reference = node.PreviousSibling; return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue(); }), (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875080), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)((DomNode node) => { ElementReference reference = node.NextSibling; return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue(); }), (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880885377), MemberKind.Read, (System.Func<DomNode, ScriptValue2>)this.GetAttributes, (System.Action<DomNode, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881248013), MemberKind.ReadWrite, (System.Func<DomNode, ScriptValue2>)this.GetNodeValue, (System.Action<DomNode, ScriptValue2>)this.SetNodeValue);
        // The text content setter is inline and coerces the script value to string the same way
        // SetPrefix and SetNodeValue do.
        builder.AddProperty(StringTable.Get(-880875126), MemberKind.ReadWrite, (System.Func<DomNode, ScriptValue2>)this.GetTextContent, (System.Action<DomNode, ScriptValue2>)((DomNode node, ScriptValue2 value) => { node.TextContent = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }));
        builder.AddMethod(StringTable.Get(-880875108), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeHasChildNodes);
        builder.AddMethod(StringTable.Get(-880874912), (System.Action<DomNode, ScriptValue2[]>)this.InvokeNormalize);
        builder.AddMethod(StringTable.Get(-880874896), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeCloneNode);
        // Same-node comparison casts its first argument to DomNode, so a non-node script value
        // throws InvalidCastException; the bool result is boxed before Wrap.
        builder.AddMethod(StringTable.Get(-880874944), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)((DomNode node, ScriptValue2[] args) => { DomNode other = (DomNode)args[0].ToObject(); bool result = node.IsSameNode(other); return this.Wrap((object)result); }));
        builder.AddMethod(StringTable.Get(-880874926), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeIsEqualNode);
        builder.AddMethod(StringTable.Get(-880874971), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeLookupPrefix);
        builder.AddMethod(StringTable.Get(-880874954), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeLookupNamespaceUri);
        builder.AddMethod(StringTable.Get(-880874991), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeIsDefaultNamespace);
        // Insert-before reads two arguments, the new child and then the reference child, so a call
        // with one argument throws IndexOutOfRangeException before InsertBefore runs. The returned
        // reference is converted like other node results.
        builder.AddMethod(StringTable.Get(-880874760), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)((DomNode node, ScriptValue2[] args) => { DomNode newChild = (DomNode)args[0].ToObject(); DomNode refChild = (DomNode)args[1].ToObject(); ElementReference result = node.InsertBefore(newChild, refChild); return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue(); }));
        builder.AddMethod(StringTable.Get(-880874803), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeReplaceChild);
        builder.AddMethod(StringTable.Get(-880874786), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeAppendChild);
        builder.AddMethod(StringTable.Get(-880874848), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)this.InvokeRemoveChild);
        // Has-attributes takes no arguments and ignores any that are passed.
        builder.AddMethod(StringTable.Get(-880874830), (System.Func<DomNode, ScriptValue2[], ScriptValue2>)((DomNode node, ScriptValue2[] args) => { bool result = node.HasAttributes(); return this.Wrap((object)result); }));
    }
    
    /// <summary>
    /// Passes the node type through Wrap after boxing it to object; no mapping to the registered
    /// constants happens here.
    /// </summary>
    private ScriptValue2 GetNodeType(DomNode node) { return this.Wrap((object)node.NodeType); }
    
    private ScriptValue2 GetLocalName(DomNode node) { return this.Wrap(node.LocalName); }
    
    private ScriptValue2 GetNamespaceUri(DomNode node) { return this.Wrap(node.NamespaceURI); }
    
    private ScriptValue2 GetPrefix(DomNode node) { return this.Wrap(node.Prefix); }
    
    /// <summary>
    /// Writes go through ToPrimitive and Convert.ChangeType to string, so a primitive number such
    /// as 3 is assigned as the prefix "3"; the value is not checked here.
    /// </summary>
    private void SetPrefix(DomNode node, ScriptValue2 value) { node.Prefix = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetNodeName(DomNode node) { return this.Wrap(node.NodeName); }
    
    private ScriptValue2 GetBaseUri(DomNode node) { return this.Wrap(node.BaseURI); }
    
    /// <summary>
    /// The owner document, parent node and parent element getters share one shape: a null reference
    /// gives a null script value, and anything else is converted by ValueConverter with this
    /// binding's context.
    /// </summary>
    private ScriptValue2 GetOwnerDocument(DomNode node) {
        ElementReference reference = node.OwnerDocument;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetParentNode(DomNode node) {
        ElementReference reference = node.ParentNode;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetParentElement(DomNode node) {
        ElementReference reference = node.ParentElement;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    /// <summary>
    /// First and last child have that same shape, so whenever FirstChild or LastChild is null the
    /// script gets null.
    /// </summary>
    private ScriptValue2 GetFirstChild(DomNode node) {
        ElementReference reference = node.FirstChild;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetLastChild(DomNode node) {
        ElementReference reference = node.LastChild;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    /// <summary>
    /// The attributes reference goes through the same ValueConverter step as node results; when it
    /// is null the script gets null.
    /// </summary>
    private ScriptValue2 GetAttributes(DomNode node) {
        ElementReference reference = node.Attributes;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetNodeValue(DomNode node) { return this.Wrap(node.NodeValue); }
    
    /// <summary>
    /// Node values are assigned as strings after ToPrimitive; a null primitive passes through
    /// Convert.ChangeType as null.
    /// </summary>
    private void SetNodeValue(DomNode node, ScriptValue2 value) { node.NodeValue = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
    
    private ScriptValue2 GetTextContent(DomNode node) { return this.Wrap(node.TextContent); }
    
    /// <summary>
    /// Takes no arguments and ignores any that are passed; the bool result is boxed before Wrap.
    /// </summary>
    private ScriptValue2 InvokeHasChildNodes(DomNode node, ScriptValue2[] args) {
        bool result = node.HasChildNodes();
        return this.Wrap((object)result);
    }
    
    /// <summary>
    /// Normalize runs on the node itself and returns nothing to the script.
    /// </summary>
    private void InvokeNormalize(DomNode node, ScriptValue2[] args) { node.Normalize(); }
    
    private ScriptValue2 InvokeCloneNode(DomNode node, ScriptValue2[] args) {
        // The deep flag is coerced, not cast, so true or 1.0 passes true to CloneNode, 0.0 passes
        // false, and the strings "true" and "false" are parsed. Calling with no argument throws
        // IndexOutOfRangeException.
        bool deep = (bool)System.Convert.ChangeType(args[0].ToObject(), typeof(bool));
        ElementReference result = node.CloneNode(deep);
        return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 InvokeIsEqualNode(DomNode node, ScriptValue2[] args) {
        // The other node is cast, not coerced, so a script value that ToObject does not turn into
        // a DomNode throws InvalidCastException; null passes the cast as null.
        DomNode other = (DomNode)args[0].ToObject();
        bool result = node.IsEqualNode(other);
        return this.Wrap((object)result);
    }
    
    private ScriptValue2 InvokeLookupPrefix(DomNode node, ScriptValue2[] args) {
        // A non-string argument fails the cast with InvalidCastException, and the string result
        // goes back through Wrap.
        string namespaceUri = (string)args[0].ToObject();
        string result = node.LookupPrefix(namespaceUri);
        return this.Wrap(result);
    }
    
    private ScriptValue2 InvokeLookupNamespaceUri(DomNode node, ScriptValue2[] args) {
        // Does the reverse lookup, taking a prefix string and returning a namespace URI string,
        // with the same cast and Wrap steps.
        string prefix = (string)args[0].ToObject();
        string result = node.LookupNamespaceUri(prefix);
        return this.Wrap(result);
    }
    
    private ScriptValue2 InvokeIsDefaultNamespace(DomNode node, ScriptValue2[] args) {
        // Casts the namespace argument to string and boxes the bool answer before Wrap.
        string namespaceUri = (string)args[0].ToObject();
        bool result = node.IsDefaultNamespace(namespaceUri);
        return this.Wrap((object)result);
    }
    
    private ScriptValue2 InvokeReplaceChild(DomNode node, ScriptValue2[] args) {
        // Arguments are read with the new child first and the old child second, the order
        // ReplaceChild takes them, so swapping them in a script swaps their roles.
        DomNode newChild = (DomNode)args[0].ToObject();
        DomNode oldChild = (DomNode)args[1].ToObject();
        ElementReference result = node.ReplaceChild(newChild, oldChild);
        return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 InvokeAppendChild(DomNode node, ScriptValue2[] args) {
        // The returned reference comes from AppendChild rather than from the argument, so the
        // script gets whatever the node reports back, converted through ValueConverter or null.
        DomNode child = (DomNode)args[0].ToObject();
        ElementReference result = node.AppendChild(child);
        return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 InvokeRemoveChild(DomNode node, ScriptValue2[] args) {
        // Converts the reference that RemoveChild returns; a null return gives a null script
        // value.
        DomNode child = (DomNode)args[0].ToObject();
        ElementReference result = node.RemoveChild(child);
        return result == null ? null : ValueConverter.Create(result, GetContext()).ToScriptValue();
    }
}
