/*
 * Holds one binary record read field by field from the shared BinaryReader2 stream and renders it
 * as annotation dictionary text. Perform resets the values and then reads in a fixed order, so the
 * order of reads there is the wire layout. ToString appends the subtype, intent and rectangle to
 * the base record text, and GetBounds turns the four edges into a rectangle.
 */
using System;
using System.Drawing;

internal sealed class BoundsRecord : TimestampedRecord
{
    public int HeaderLength;
    public int Version;

    public long Timestamp;// 2 Double words = 8 bytes
    public long Signature;// 2 Double words = 8 bytes
    public bool HasFill;
    public bool HasMask;
    public bool HasAlpha;
    public bool HasShadow;
    public bool HasBorder;
    public int Layer;

    /// <summary>
    /// Fixed 8-byte buffers that ReadBytes fills in place during Perform.
    /// </summary>
    public byte[] Reserved = new byte[8];
    public byte[] Reserved2 = new byte[8];

    public short Left;
    public short Top;
    public short Right;
    public short Bottom;
    public bool IsHidden;
    public bool IsLocked;

    public int Depth;
    public short Angle;

    public short Mode;

    public short Tag;

    public BoundsRecord()
    {
    }

    public override string GetTypeName()
    {
        return $"/FreeText";
    }

    public override void Perform()
    {
        ResetValues();
        // Version is read before HeaderLength, the reverse of their declaration order. The reads
        // must keep this sequence to stay aligned with the stream.
        this.Version = BinaryReader2.ReadInt32();
        this.HeaderLength = BinaryReader2.ReadInt32();
        this.Timestamp = BinaryReader2.ReadInt64();
        this.Signature = BinaryReader2.ReadInt64();
        // Each ReadFlags call loads a new set of bits and GetFlag reads from the latest set, so
        // these GetFlag calls must follow their own ReadFlags.
        BinaryReader2.ReadFlags();
        this.HasFill = BinaryReader2.GetFlag(0);
        this.HasMask = BinaryReader2.GetFlag(1);
        this.HasAlpha = BinaryReader2.GetFlag(2);
        this.HasShadow = BinaryReader2.GetFlag(3);
        this.HasBorder = BinaryReader2.GetFlag(4);

        this.Layer = BinaryReader2.ReadInt32();

        BinaryReader2.ReadBytes(this.Reserved);
        BinaryReader2.ReadBytes(this.Reserved2);

        Left = BinaryReader2.ReadInt16();
        Top = BinaryReader2.ReadInt16();
        Right = BinaryReader2.ReadInt16();
        Bottom = BinaryReader2.ReadInt16();

        BinaryReader2.ReadFlags();
        IsHidden = BinaryReader2.GetFlag(0);
        IsLocked = BinaryReader2.GetFlag(1);

        this.Depth = BinaryReader2.ReadInt32();

        Angle = BinaryReader2.ReadInt16();

        Mode = BinaryReader2.ReadInt16();
        // A Mode other than 0 or 1 is logged but kept, and ToString then falls back to the plain
        // subtype.
        if ((Mode != 1) && (Mode != 0))
            Console.Error.WriteLine("Error, invalid intent value: " + Mode);

        Tag = BinaryReader2.ReadInt16();
    }

    public override string ToString()
    {
        String result = base.ToString();
        result += "\r/Type/Annotation/Subtype";
        result += ((int)Signature).ToString(StringDecoder2.DecodeString(1580719855));
        result += StringDecoder2.DecodeString(1580210666);
        // Only an exact match on this Signature value selects /FreeText; any other value writes
        // /Square.
        result += (Signature != 1594834165L) ? "/Square" : "/FreeText";
        result += "/IT";
        result += StringDecoder2.DecodeString(1580210711) + Mode.ToString() + " ";

        // Mode 1 appends the callout intent, 0 the typewriter intent, and anything else the plain
        // name.
        if (Mode == (int)1)
        {
            result += "/FreeTextCallout";
        } else if (Mode == (int)0)
        {
            result += "/FreeTextTypeWriter";
        } else
        {
            result += "/FreeText";
        }

        result += "/Rect[" + Left.ToString() + " " + Top.ToString() + " " + Right.ToString() + " " + Bottom.ToString() + " ]\r";

        return result;
    }

    public System.Drawing.Rectangle GetBounds()
    {
        // Width and height are edge differences. Left 10, Top 20, Right 110 and Bottom 70 give a
        // 100 by 50 rectangle at (10, 20); reversed edges give negative sizes.
        System.Drawing.Rectangle R = new System.Drawing.Rectangle(Left, Top, Right - Left, Bottom - Top);
        return R;
    }
}
