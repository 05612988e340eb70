/*
 * Holds a fixed set of header fields, mostly raw 32-bit values and typed tags, and renders them
 * into one string. ToString appends each field through its own decoded format string. It reverses
 * the byte order of Version and Signature and expands the ProfileId bytes one at a time.
 */
using System;
using System.Text;

internal struct FrameHeader3
{
    public UInt32 Size;
    public UInt32 CmmType;
    public UInt32 Version;
    public DeviceClass DeviceClass;
    public ColorSpaceSignature ColorSpace;
    public ColorSpaceSignature ConnectionSpace;
    public FontTableMetrics CreationDate;
    public UInt32 Signature;
    public VendorTag Platform;
    public MetadataInfo Flags;
    public UInt32 Manufacturer;
    public UInt32 Model;
    public ModeInfo Attributes;
    public ColorIntent RenderingIntent;
    public Point3 Illuminant;
    public UInt32 Creator;
    public byte[] ProfileId;
    public byte[] Reserved;

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat(StringDecoder2.DecodeString(1580214416), Size);
        sb.AppendFormat(StringDecoder2.DecodeString(1580214435), CmmType);
        // BitConverter uses machine byte order. On a little-endian machine t[3] is the most
        // significant byte, so printing t[3] down to t[0] lists the bytes from high to low. For
        // example, 0x02100000 yields 0x02, 0x10, 0x00, 0x00 in that order.
        byte[] t = BitConverter.GetBytes(Version);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215117), t[3], t[2], t[1], t[0]);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215141), ColorMath3.GetTagDescription(DeviceClass));
        sb.AppendFormat(StringDecoder2.DecodeString(1580215053), ColorSpace);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215066), ConnectionSpace);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215082), CreationDate);

        t = BitConverter.GetBytes(Signature);
        // Each byte becomes a Char, so on a little-endian machine 0x41424344 reads as the
        // characters A, B, C, D.
        sb.AppendFormat(StringDecoder2.DecodeString(1580215093), (Char)t[3], (Char)t[2], (Char)t[1], (Char)t[0]);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215262), Platform);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215269), Flags);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215287), Manufacturer);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215198), Model);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215208), Attributes);
        sb.AppendFormat(StringDecoder2.DecodeString(1580215217), RenderingIntent);
        sb.AppendFormat(StringDecoder2.DecodeString(1580214869), Illuminant);
        sb.AppendFormat(StringDecoder2.DecodeString(1580214882), Creator);
        StringBuilder certs = new StringBuilder();
        // ProfileId and Reserved must both be non-null, and Reserved must be non-empty, or
        // ToString throws. Only Reserved[0] is printed.
        foreach (byte certByte in ProfileId)
        {
            certs.AppendFormat(StringDecoder2.DecodeString(1580473118), certByte);
        }
        sb.AppendFormat(StringDecoder2.DecodeString(1580214798), certs);
        sb.AppendFormat(StringDecoder2.DecodeString(1580214804), Reserved[0]);

        return sb.ToString();
    }
}
