/*
 * Serializable node holding a list of names, a source element and a title through paired
 * accessors. Visiting it hands the node to the visitor's VisitExtern.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class SerializableHolder : TypeNode, IVisitable
{
    private List<String> names;
    private ElementBase5 source;
    private String title;

    public SerializableHolder()
    {
        // Starts with an empty list, so Names() is non-null until SetNames replaces it.
        SetNames(new List<String>());
    }

    public List<String> Names() { return this.names; }
    public void SetNames(List<String> value) { this.names = value; }

    public ElementBase5 Source() { return this.source; }
    public void Source(ElementBase5 value) { this.source = value; }

    public String Title() { return this.title; }
    public void Title(String value) { this.title = value; }

    [System.Diagnostics.DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor container)
    {
        container.VisitExtern(this);
    }
}
