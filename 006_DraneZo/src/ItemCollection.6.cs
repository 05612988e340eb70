/*
 * Reads and writes ids and items in binary form for the ytn base, using kpj for long values and
 * jds for objects. Both constructors call gjbh(4L) after the base constructor runs.
 */
using System.IO;
using System.Collections.Generic;

internal sealed class ItemCollection : ytn
{
    public ItemCollection(long keyValue) : base(keyValue)
    {
        gjbh(4L);
    }

    public ItemCollection()
    {
        gjbh(4L);
    }

    internal List<long> GetIds()
    {
        return gjbc;
    }

    internal List<lfw> GetItems()
    {
        return gjbe;
    }

    protected override object ReadValue(BinaryReader reader)
    {
        return kpj.dbwz(reader);
    }

    protected override object __nd2f588fa338bfc45dfedfce4(BinaryReader reader)
    {
        long position = reader.BaseStream.Position;
        jds jds = new jds();
        jds.__n6309ed107c3f2fed069add3a(reader);
        // Keeps a fixed stride per object: the stream moves to the start plus gjbg() however many
        // bytes jds consumed. For example, a start of 100 and a gjbg() of 24 give 124.
        reader.BaseStream.Position = position + gjbg();
        return jds;
    }

    protected override void WriteValue(BinaryWriter writer, object value)
    {
        // Unboxes value as long, so any other boxed type throws InvalidCastException.
        kpj.dbxc(writer, (long)value);
    }

    protected override void WriteObject(BinaryWriter writer, object value)
    {
        jds jds = (jds)value;
        jds.__n8cf1fc904143ca063e43841d(writer);
    }
}
