/*
 * A named node holding children keyed by their names, which writes itself out through an
 * ITextEmitter. Visit emits an element carrying the name as an attribute, visits each child, then
 * calls OnProcessingInstruction with the same element name.
 */
using System;
using System.Collections.Generic;

internal sealed class ListNode : IVisitor4
{
    private string name;
    /// <summary>
    /// Dictionary.Add in AddChild throws ArgumentException on a duplicate child name, and GetChild
    /// throws KeyNotFoundException for an unknown key.
    /// </summary>
    private Dictionary<string, ElementDescriptor3> children = new Dictionary<string, ElementDescriptor3>();

    public ListNode(string name)
    {
        this.name = name;
    }

    public string GetName()
    {
        ListNode node = this;
        return node.name;
    }

    public void SetName(string name)
    {
        this.name = name;
    }

    public void AddChild(ElementDescriptor3 child)
    {
        ListNode node = this;
        node.children.Add(child.GetName(), child);
    }

    public ElementDescriptor3 GetChild(string key)
    {
        ListNode node = this;

        return node.children[key];
    }

    public ICursor2<ElementDescriptor3> GetChildren()
    {
        // Copies the children into a new list, so the cursor does not depend on later dictionary
        // changes.
        List<ElementDescriptor3> list = new List<ElementDescriptor3>();
        foreach (ElementDescriptor3 i in children.Values)
        {
            list.Add(i as ElementDescriptor3);
        }

        return new ListCursor3<ElementDescriptor3>(list);
    }

    public void Visit(ITextEmitter emitter)
    {
        RecordTable attributes = new RecordTable();
        string elementName;
        string attributeName = StringDecoder2.GetString(1580696750);
        elementName = StringDecoder2.GetString(1579530956);
        attributes.Add(String.Empty, attributeName, attributeName, StringDecoder2.GetString(1579568415), GetName());
        emitter.OnElementStart(String.Empty, elementName, elementName, attributes);

        // Each child must implement IVisitor4, or the cast throws InvalidCastException.
        ICursor2<ElementDescriptor3> cursor = GetChildren();
        while (cursor.MoveNext())
        {
            ((IVisitor4) cursor.Next()).Visit(emitter);
        }

        emitter.OnProcessingInstruction(String.Empty, elementName, elementName);
    }
}
