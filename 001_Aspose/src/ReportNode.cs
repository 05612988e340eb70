/*
 * Serialises a node and then its child nodes through PdfWriter2. WriteTo first emits this node's
 * own entries, including a bracketed text listing the children and a text built from the values
 * list. Only after closing the node with bfuh does it ask each FontMetricsBase child to write
 * itself. AddValue registers a child by stamping it with this node's byzw value and appending it
 * to the children list.
 */
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Rendering;

internal sealed class ReportNode : FontMetricsBase
{
    private ArrayList children;
    private ArrayList values;
    public ReportNode(BlockStore store) : base(store)
    {
        children = new ArrayList();
        values = new ArrayList();
        // store is used twice, once by the base constructor and once to look up the value handed
        // to byzu.
        byzu(store.avod().asfe());
    }
    public ArrayList GetValues()
    {
        return values;
    }
    public int GetValueCount()
    {
        return values.Count;
    }
    public override void WriteTo(PdfWriter2 writer)
    {
        writer.bfug(this);
        writer.tgl();
        // FontMetricsBase children add their byzw value and any other child its ToString text,
        // each followed by a space, before the closing bracket.
        StringBuilder builder = new StringBuilder(StringTable.xjd(-301289502));
        {
        	foreach(var item in children)
        	{
        	    if(item is FontMetricsBase)
        	    {
        	        FontMetricsBase node = (FontMetricsBase)item;
        	        builder.Append(node.byzw());
        	        builder.Append(' ');
        	    }
        	    else
        	    {
        	    builder.Append(item);
        	    builder.Append(' ');
        	    }
        	}
        }

        builder.Append(']');
        writer.tgi(StringTable.xjd(-301247463), builder.ToString());
        builder = new StringBuilder(StringTable.xjd(-301289502));
        int index = 0;
        int count = values.Count;
        while(index < count)
        {
            // Each value is preceded by its index, so two plain values give index 0, first value,
            // index 1, second value, in that order.
            builder.Append(NumberFormatter.aped(index));
            builder.Append(' ');
            var value = values[index];
            if(value is ArrayList)
            {
                ArrayList list = (ArrayList)value;
                builder.Append(StringTable.xjd(-301289502));
                // Nested lists must hold only strings, because the foreach cast throws
                // InvalidCastException on any other element.
                foreach(string text in list)
                {
                    builder.Append(text);
                    builder.Append(' ');
                }

                builder.Append(StringTable.xjd(-301293325));
            }
            else
            {
                builder.Append(value);
                builder.Append(' ');
            }

            index++;
        }

        builder.Append(StringTable.xjd(-301350956));
        writer.tgi(StringTable.xjd(-301293334), StringTable.xjd(-301293352) + builder.ToString() + StringTable.xjd(-301293368));
        // This count is the number of entries in values, not in children.
        writer.tgi(StringTable.xjd(-301293370), GetValueCount());
        writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301247726));
        writer.tgi(StringTable.xjd(-301293523));
        WriteHeaderEntries((IHeaderWriter)writer);
        writer.tgm();
        writer.bfuh(this);
        // Children are written only after bfuh has closed this node, so each child's output
        // follows its parent's.
        this.WriteChildren(writer);
    }
    void WriteChildren(PdfWriter2 writer)
    {
        {
        	// Children that are not FontMetricsBase appear only in the bracketed list and write
        	// nothing themselves.
        	foreach(var child in children)
        	    if(child is FontMetricsBase)
        	        ((FontMetricsBase)child).WriteTo(writer);
        }
    }
    static void WriteHeaderEntries(IHeaderWriter writer)
    {
        writer.tgl();
        writer.tgi(StringTable.xjd(-301246660), StringTable.xjd(-301293538));
        writer.tgi(StringTable.xjd(-301290437), StringTable.xjd(-301293554));
        writer.tgi(StringTable.xjd(-301293446), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301293472), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301293486), StringTable.xjd(-301293502));
        writer.tgi(StringTable.xjd(-301293122), StringTable.xjd(-301293502));
        writer.tgi(StringTable.xjd(-301290463), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301290283), StringTable.xjd(-301293554));
        writer.tgi(StringTable.xjd(-301293137), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301293160), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301290375), StringTable.xjd(-301293452));
        writer.tgi(StringTable.xjd(-301290468), StringTable.xjd(-301293452));
        writer.tgm();
    }
    public int AddValue(ArrayExpression value)
    {
        // Returns the index that ArrayList.Add assigns in children, counting from 0.
        value.SetKind(byzw());
        return children.Add(value);
    }
    public ArrayList GetChildren()
    {
        return children;
    }
}
