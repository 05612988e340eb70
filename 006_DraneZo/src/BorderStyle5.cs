/*
 * Holds a border kind and a shape counter, and reports them as two named property entries through
 * the IGlyphTables interface. It has no child nodes, so GetTablesB always returns an empty array.
 * Kind starts as Solid, and shape stays null until the sized constructor or SetShape assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

sealed partial class BorderStyle5 : IGlyphTables
{
    CounterHolder shape;
    BorderStyle5.BorderKind kind = BorderStyle5.BorderKind.Solid;
    internal BorderStyle5(){
         }

    /// <summary>
    /// The Int16 size widens to Int32 without loss, so -5 stays -5, and it becomes the size of a
    /// new CounterHolder.
    /// </summary>
    internal BorderStyle5(BorderStyle5.BorderKind kind, Int16 size){
        
        shape = new CounterHolder(Convert.ToInt32(size));
        this.kind = kind;
    }

    internal CounterHolder GetShape()
    {
        return shape;
    }

    internal void SetShape(CounterHolder value)
    {
         shape = value;
        return;
    }

    internal BorderStyle5.BorderKind GetKind()
    {
        return kind;
    }

    internal void SetKind(BorderStyle5.BorderKind value)
    {
         kind = value;
        return;
    }

    

    public PropertyEntry2[] GetTablesA()
    {
        var entries = new System.Collections.Generic.List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719115), (INameProvider)shape));
        // The kind is reported as the string from BorderKindNames, while shape is passed on as an
        // INameProvider object.
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580698809), BorderKindNames.ToKindName(kind)));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
