/*
 * Groups a content counter, a style reference and a list of sound annotation states. It reports
 * them as child config nodes rather than as property entries. Getters and setters replace single
 * fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

sealed class Container4 : IGlyphTables
{
    CounterHolder content;
    NodeReferences style;
    System.Collections.Generic.List<SoundAnnotationState> items = new System.Collections.Generic.List<SoundAnnotationState>();

    public Container4(){ }

    internal CounterHolder GetContent()
    {
        return content;
    }

    internal void SetContent(CounterHolder value)
    {
         content = value;
        return;
    }

    internal NodeReferences GetStyle()
    {
        return style;
    }

    internal void SetStyle(NodeReferences value)
    {
         style = value;
        return;
    }

    internal SoundAnnotationState[] GetItems()
    {
        // ToArray returns a new array, so changes a caller makes to it do not alter the internal
        // list.
        var result = items.ToArray();
        return result;
        
    }

   

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        var nodes = new System.Collections.Generic.List<ConfigNode2>();
        // Children are emitted in a fixed order: content, then style, then one node per item, and
        // every item shares the same decoded key.
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580663063), (IGlyphTables)content));
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580663094), (IGlyphTables)style));
        foreach (var item in items)
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580698838), (IGlyphTables)item));
        }
        return nodes.ToArray();
    }
}
