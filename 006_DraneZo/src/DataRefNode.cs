/*
 * Models a configuration element whose source kind and source path are read through FindItem after
 * loading. When the kind is DataRef and the path passes a decoded prefix check, Load turns the
 * dotted path into a chain of nested DataRefChildNode elements, one for each segment. FindOwner
 * lets any element in that chain, or below it, climb back to its enclosing DataRefNode.
 */
using System;
using System.Xml;

internal sealed class DataRefNode : ContainerNode2
{
    /// <summary>
    /// Returns a fresh, unloaded instance, not an existing node.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new DataRefNode();
    }
    internal static string ReadTypeName()
    {
        return StringDecoder2.GetString(1580232925);
    }
    public EnumNameParser.BindingScope GetSourceKind()
    {
        return (EnumNameParser.BindingScope)FindItem(StringDecoder2.GetString(1581031278)).GetValue();
    }
    public string GetSourcePath()
    {
        return (string)FindItem(StringDecoder2.GetString(1580688899)).GetValue();
    }
    internal override string GetTypeName()
    {
        return ReadTypeName();
    }
    /// <summary>
    /// Starts at the element's parent, so the element itself is never returned even if it is a
    /// DataRefNode. The recursion stops at the first DataRefNode ancestor, or yields null at the
    /// root.
    /// </summary>
    internal static DataRefNode FindOwner(ElementBase8 element)
    {
        if (element.GetParent() is DataRefNode || element.GetParent() == null)
        {
            return element.GetParent() as DataRefNode;
        }
        return FindOwner(element.GetParent());
    }
    internal override void Load(XmlContext context, XmlNode node)
    {
        ElementBase8 current;
        // GetSourceKind and GetSourcePath read through FindItem, so they are called only after
        // base.Load.
        base.Load(context, node);
        if (GetSourceKind() == EnumNameParser.BindingScope.DataRef)
        {
            if (!string.IsNullOrEmpty(GetSourcePath()) && GetSourcePath().StartsWith(StringDecoder2.GetString(1580711834)))
            {
                // Leading '$' characters are stripped and empty segments are dropped. If
                // "$order..lines" passes the prefix check, it yields the segments order and lines,
                // giving the chain this → order → lines.
                string[] segments = GetSourcePath().TrimStart('$').Split(new char[]{'.'}, StringSplitOptions.RemoveEmptyEntries);
                current = this;
                DataRefNode.DataRefChildNode child;
                foreach (string segment in segments)
                {
                    child = new DataRefNode.DataRefChildNode();
                    child.SetName2(segment);
                    child.SetParent(current);
                    current.GetChildren().Add(child);
                    current = child;
                }
            }
        }
    }
    internal override string[] GetChildNames()
    {
        return new string[]{ChoiceFieldBase.GetKindName()};
    }
    internal override bool AllowsChildren()
    {
        return true;
    }
    internal sealed class DataRefChildNode : ElementBase8
    {
        public override ElementBase8 CreateEmpty()
        {
            return new DataRefNode.DataRefChildNode();
        }
        internal override bool AllowsChildren()
        {
            return true;
        }
    }
}
