/*
 * Keeps an XMP packet among this encoder's items as a script-data entry. SetXmpPacket removes the
 * existing XMP items and writes a new one. CreateItem recognizes that layout while reading and
 * wraps the packet text in a NamedDescriptor, which GetXmpItems and the getters find again.
 */
using GalnoRas.Metadata.Standards.Xmp;
using System.Collections.Generic;
using System.IO;

internal sealed class XmpPacketStore2 : DataEncoder, IPackageHandler
{
    public bool HasXmpPacket() => 
        (this.GetXmpItems().Count > 0);

    public XmpPacketWrapper GetXmpPacket()
    {
        List<NamedDescriptor> source = this.GetXmpItems();
        if (source.Count <= 0)
        {
            return null;
        }
        // Only the first XMP item is parsed; the packet text is carried as the descriptor's name,
        // as set in CreateItem.
        XmpPacketReader reader = new XmpPacketReader(source[0].GetName());
        return reader.ReadPacket();
    }

    public void SetXmpPacket(XmpPacketWrapper a)
    {
        this.ClearItems();
        // The layout written below is the one CreateItem checks for: the first name, a count of 1,
        // the second name, then the packet with its length.
        byte[] bytes = TextEncoding.GetBytes(a.GetXmpRepresentation());
        MemoryStream stream = new MemoryStream(bytes.Length);
        try
        {
            stream.WriteByte(2);
            this.WriteName(stream, StringTable.GetTagName(-510351292));
            stream.WriteByte(8);
            this.GetConverter().WriteInt32(stream, 1);
            this.WriteName(stream, StringTable.GetTagName(-510351276));
            // Packets up to 65,535 bytes get the short form with a UInt16 length; a 70,000-byte
            // packet takes the other branch, with kind byte 12 and an Int32 length.
            if (bytes.Length <= 0xffff)
            {
                stream.WriteByte(2);
                this.GetConverter().WriteUInt16(stream, (ushort) bytes.Length);
            }
            else
            {
                stream.WriteByte(12);
                this.GetConverter().WriteInt32(stream, bytes.Length);
            }
            this.GetConverter().WriteBytes(stream, bytes);
            this.AddItem(stream.ToArray());
        }
        finally
        {
            stream.Dispose();
        }
    }

    public bool ClearItems()
    {
        List<NamedDescriptor> list = this.GetXmpItems();
        // Removal runs from the end over a separate list, so deleting items does not disturb the
        // loop; the method returns true even when there was nothing to remove.
        int index = list.Count - 1;
        while (index >= 0)
        {
            this.RemoveItem(list[index]);
            index--;
        }
        return true;
    }

    protected override ElementInfo CreateItem(BlockReader a, long b, int l, int x)
    {
        // A mismatch in any of the first three checks hands the block to base.CreateItem, and the
        // || chain stops reading at the first mismatch.
        if ((this.ReadKind() != BlockKind.String) || (this.ReadShortString() != StringTable.GetTagName(-510351292)) || (this.ReadKind() != BlockKind.EcmaArray))
        {
            return base.CreateItem(a, b, l, x);
        }
        if ((this.GetConverter().ReadUInt32(this.ActiveStream(), 4) == 1) && (this.ReadShortString() == StringTable.GetTagName(-510351276)))
        {
            string value = null;
            BlockKind kind = this.ReadKind();
            if (kind == BlockKind.String)
            {
                value = this.ReadShortString();
            }
            else if (kind == BlockKind.LongString)
            {
                value = this.ReadLongString();
            }
            // An empty or missing value, including one with a kind other than the two string
            // kinds, also falls back to the base.
            if (!string.IsNullOrEmpty(value))
            {
                return new NamedDescriptor(value, BlockReader.ScriptData, b, l, x);
            }
        }
        return base.CreateItem(a, b, l, x);
    }

    private List<NamedDescriptor> GetXmpItems()
    {
        List<NamedDescriptor> list1 = new List<NamedDescriptor>();
        foreach (ElementInfo item in this.GetItems())
        {
            NamedDescriptor current = item as NamedDescriptor;
            if (current == null)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(current.GetName()))
            {
                list1.Add(current);
            }
        }
        return list1;
    }

    private void WriteName(Stream a, string b)
    {
        this.GetConverter().WriteUInt16(a, (ushort) b.Length);
        this.GetConverter().WriteString(a, b);
    }
}
