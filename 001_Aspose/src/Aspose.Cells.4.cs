/*
 * Three small building blocks for spreadsheet drawing and OLE data. LightingSettings holds a light
 * rig's type, direction and angles, and each setter records a bit in a shared change mask.
 * OleObjectRecord sizes and fills a binary record from an OLE object spec: a 14-byte header, then
 * the ProgID string, then either link bytes or a second string. OleObjectTypeRecord only reports
 * its element kind and stores an unsigned type code.
 */
using SD = System.Diagnostics;
using STM = System.Timers;
using SIO = System.IO;
using SC = System;
using SG = System.Globalization;
using SUT = System.Text;
using SS = System.Security;
using SCG = System.Collections.Generic;

internal sealed class LightingSettings
{
    private int rotation;
    private int elevation;
    private int distance;
    private global::Aspose.Cells.Drawing.LightRigType rigType;
    private global::Aspose.Cells.Drawing.LightRigDirectionType rigDirection;
    /// <summary>
    /// Bit mask of which properties were set explicitly: 1 rig type, 2 direction, 8 rotation, 16
    /// elevation, 32 distance.
    /// </summary>
    internal byte changeFlags;
    /// <summary>
    /// Rotation, elevation and distance start at zero, and no change bits are set.
    /// </summary>
    internal LightingSettings()
    {
        rigDirection = global::Aspose.Cells.Drawing.LightRigDirectionType.Top;
        rigType = global::Aspose.Cells.Drawing.LightRigType.ThreePoint;
    }
    internal global::Aspose.Cells.Drawing.LightRigType GetRigType()
    {
        return rigType;
    }
    internal void SetRigType(global::Aspose.Cells.Drawing.LightRigType value)
    {
        rigType = value;
        MarkChanged(1);
    }
    internal global::Aspose.Cells.Drawing.LightRigDirectionType GetRigDirection()
    {
        return rigDirection;
    }
    internal void SetRigDirection(global::Aspose.Cells.Drawing.LightRigDirectionType value)
    {
        rigDirection = value;
        MarkChanged(2);
    }
    internal int GetRotation()
    {
        return rotation;
    }
    internal void SetRotation(int value)
    {
        rotation = value;
        MarkChanged(8);
    }
    internal int GetElevation()
    {
        return elevation;
    }
    internal void SetElevation(int value)
    {
        elevation = value;
        MarkChanged(16);
    }
    internal int GetDistance()
    {
        return distance;
    }
    internal void SetDistance(int value)
    {
        distance = value;
        MarkChanged(32);
    }
    internal void CopyFrom(LightingSettings other)
    {
        rigType = other.rigType;
        rigDirection = other.rigDirection;
        rotation = other.rotation;
        elevation = other.elevation;
        distance = other.distance;
        // The change mask is copied too, so the copy reports the same properties as explicitly
        // set.
        changeFlags = other.changeFlags;
    }
    internal bool IsEqualTo(LightingSettings other)
    {
        if (rigType != other.rigType)
        {
            return false;
        }
        if (rigDirection != other.rigDirection)
        {
            return false;
        }
        if (rotation != other.rotation)
        {
            return false;
        }
        if (elevation != other.elevation)
        {
            return false;
        }
        if (distance != other.distance)
        {
            return false;
        }
        // The change mask counts toward equality, so equal values set in different ways compare
        // unequal.
        if (changeFlags != other.changeFlags)
        {
            return false;
        }
        return true;
    }
    internal bool HasChangeFlag(int flag)
    {
        return (changeFlags & flag) != 0;
    }
    internal void MarkChanged(int flag)
    {
        // The cast keeps only the low eight bits of the flag.
        changeFlags |= (byte)flag;
    }
    internal void ResetChanges()
    {
        changeFlags = 0;
    }
}

internal sealed class OleObjectRecord : RecordBase
{
    internal OleObjectRecord(OleObjectSpec spec)
    {
        syh = 639;
        // Fixed header is 14 bytes; strings cost 4 bytes plus 2 per character. With a 5-character
        // ProgID and a 3-character afpf that is not a link: 14 + (4+10) + (4+6) = 38.
        int length = 14;
        byte[] linkData = null;
        if (spec.afpd.IsLink)
        {
            linkData = spec.afpd.cecb();
        }
        if (spec.afpd.ProgID != null && spec.afpd.ProgID.Length > 0)
        {
            length += 4 + spec.afpd.ProgID.Length * 2;
        }
        else
        {
            // A null or empty ProgID still takes 4 bytes for its empty marker.
            length += 4;
        }
        if (spec.afpd.IsLink)
        {
            length += linkData == null ? 0 : linkData.Length;
        }
        else
        {
            // When the object is not a link, afpf must not be null, since its Length is read here.
            length += 4 + spec.afpf.Length * 2;
        }
        syg = new byte[length];
        // Byte 0 is 4 when the object shows as an icon, otherwise 1.
        syg[0] = (byte)(spec.afpd.DisplayAsIcon ? 4 : 1);
        if (spec.afpd.AutoUpdate)
        {
            syg[4] = 1;
        }
        // Bytes 8–11 hold the converted afpe value in BitConverter's byte order.
        System.Array.Copy(System.BitConverter.GetBytes(EnumStringConverter.adbk(spec.afpe)), 0, syg, 8, 4);
        byte flags = 0;
        if (spec.afpd.IsLink)
        {
            flags |= 1;
        }
        if (spec.afpd.AutoLoad)
        {
            flags |= 2;
        }
        // Byte 12 packs bit 1 for a link and bit 2 for auto-load.
        syg[12] = flags;
        int offset = 14;
        offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, spec.afpd.ProgID);
        // A link writes its raw bytes right after the ProgID; with no link data the record ends
        // after the ProgID.
        if (spec.afpd.IsLink)
        {
            if (linkData != null)
            {
                System.Array.Copy(linkData, 0, syg, offset, linkData.Length);
                return;
            }
        }
        else
        {
            offset = BinaryRecordCodec.WriteNullableString(syg, offset, spec.afpf);
        }
    }
}

internal sealed class OleObjectTypeRecord : FormatElement
{
    private uint typeCode;
    internal OleObjectTypeRecord()
    {
    }
    /// <summary>
    /// Identifies this element as an OLE object type entry to code that dispatches on FormatElement
    /// kinds.
    /// </summary>
    ElementKind3 FormatElement.qmj()
    {
        return ElementKind3.OleObjectType;
    }
    public uint GetTypeCode()
    {
        return typeCode;
    }
    public void SetTypeCode(uint value)
    {
        typeCode = value;
    }
}
