/*
 * Builds a record with code 271 from a CacheParameterInfo link definition. The data starts with an
 * option byte whose bits say which optional strings follow, and
 * BinaryRecordCodec.WriteEmptyableString then writes the strings back to back.
 */
using System.IO;

internal sealed class NameRecord3 : RecordBase
{
    internal NameRecord3(CacheParameterInfo linkDefn)
        : base()
    {
        base.Code = 271 ;
        // Size starts at 1 for the option byte, and each string counts as 4 bytes plus 2 per
        // character. Example: Source "ab", Target "", Path "c" and no optional strings give 1 + 8
        // + 4 + 6 = 19.
        int size = 1;
        int option = 0;

        size += 4 + linkDefn.Source.Length * 2;
        size += 4 + linkDefn.Target.Length * 2;

        // Source, Target and Path are always counted. Item, Topic, Server, Description, Title,
        // Icon, Arguments and Extra count only when non-null, setting bits 0x01 up to 0x80 in that
        // order.
        if (linkDefn.Item != null)
        {
            option |= 0x01;
            size += 4 + linkDefn.Item.Length * 2;
        }
        if (linkDefn.Topic != null)
        {
            option |= 0x02;
            size += 4 + linkDefn.Topic.Length * 2;
        }
        if (linkDefn.Server != null)
        {
            option |= 0x04;
            size += 4 + linkDefn.Server.Length * 2;
        }
        size += 4 + linkDefn.Path.Length * 2;
        if (linkDefn.Description != null)
        {
            option |= 0x08;
            size += 4 + linkDefn.Description.Length * 2;
        }
        if (linkDefn.Title != null)
        {
            option |= 0x010;
            size += 4 + linkDefn.Title.Length * 2;
        }
        if (linkDefn.Icon != null)
        {
            option |= 0x20;
            size += 4 + linkDefn.Icon.Length * 2;
        }
        if (linkDefn.Arguments != null)
        {
            option |= 0x40;
            size += 4 + linkDefn.Arguments.Length * 2;
        }
        if (linkDefn.Extra != null)
        {
            option |= 0x80;
            size += 4 + linkDefn.Extra.Length * 2;
        }

        base.Data = new byte[size];

        base.Data[0] = (byte)option;
        
        int startPos = 1;

        // Each write returns the next offset, and the write order must match the sizing pass
        // exactly.
        startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Source);
        startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Target);

        if (linkDefn.Item != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Item);
        if (linkDefn.Topic != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Topic);
        if (linkDefn.Server != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Server);
        startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Path);
        if (linkDefn.Description != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Description);
        if (linkDefn.Title != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Title);
        if (linkDefn.Icon != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Icon);
        if (linkDefn.Arguments != null)
            startPos = BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Arguments);
        if (linkDefn.Extra != null)
            BinaryRecordCodec.WriteEmptyableString(Data, startPos, linkDefn.Extra);
    }
}
