/*
 * Holds a list of ShapeContainer records. ReadItems fills the list by reading containers one after
 * another until the stream ends, and WriteItems writes them back in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordListNode : RecordBase
{
    private List<ShapeContainer> items;
    public RecordListNode()
    {
        items = new List<ShapeContainer>();
    }

    public List<ShapeContainer> GetItems()
    {
        return items;
    }

    public void SetItems(List<ShapeContainer> pBuilders)
    {
        // Stores the given list reference itself, so later changes to that list show up here.
        items = pBuilders;
    }

    protected override void ReadItems(BinaryReader pBr)
    {
        try
        {
            // Relies on BaseStream.Position and Length, which a non-seekable stream does not
            // support. An empty stream adds no items.
            while (pBr.BaseStream.Position != pBr.BaseStream.Length)
            {
                var sdb = new ShapeContainer();
                sdb.__ncc97784028a2a2ffc65b1930(pBr);
                GetItems().Add(sdb);
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    protected override void WriteItems(BinaryWriter pBw)
    {
        foreach (var sdb_init in GetItems())
        {
            var sdb = sdb_init;
            sdb.__ne615c8d6406eccdde53b4a9c(pBw);
        }
    }

}
