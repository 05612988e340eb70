/*
 * Converts IPTC dataset payloads between bytes and typed values, with text going through the given
 * Encoding and 16-bit numbers through the given ByteOrderConverter. The Create methods decode an
 * envelope's payload and wrap it, with the envelope's category and version, into an IptcDataSet.
 */
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Iptc;
using System;
using System.Text;

internal sealed class IptcValueConverter
{
    private readonly Encoding encoding;
    private readonly ByteOrderConverter converter;

    public IptcValueConverter(Encoding a, ByteOrderConverter b)
    {
        ArgumentGuard.ThrowIfNull(a, StringTable.GetTagName(-510363493));
        ArgumentGuard.ThrowIfNull(b, StringTable.GetTagName(-510363548));
        this.encoding = a;
        this.converter = b;
    }

    public string DecodeText(byte[] a)
    {
        return this.encoding.GetString(a);
    }

    public byte[] EncodeText(string a)
    {
        return this.encoding.GetBytes(a);
    }

    public byte[] EncodeDate(DateTime a) => 
        this.EncodeText(a.ToString(StringTable.GetTagName(-510267809)));

    public ushort DecodeUShort(byte[] a)
    {
        return this.converter.ReadUInt16Copy(a);
    }

    public byte[] EncodeUShort(ushort a)
    {
        return this.converter.GetBytes(a);
    }

    public DateTime DecodeDate(byte[] a)
    {
        // The date text is read by position: characters 0-3 give the year, 4-5 the month and 6-7
        // the day, and anything after the eighth character is ignored.
        string s = this.DecodeText(a);
        try
        {
            return new DateTime(int.Parse(s.Substring(0, 4)), int.Parse(s.Substring(4, 2)), int.Parse(s.Substring(6, 2)));
        }
        catch
        {
            // Any failure, such as text shorter than eight characters, a non-digit, or an
            // impossible month or day, becomes one InvalidFormatException, and the original
            // exception is dropped.
            throw new InvalidFormatException(StringTable.GetTagName(-510363525));
        }
    }

    public IptcDataSet CreateTextDataSet(Envelope a)
    {
        string str = this.DecodeText(a.GetPayload());
        return new IptcDataSet(a.GetCategory(), a.GetVersion(), str);
    }

    public IptcDataSet CreateShortDataSet(Envelope a)
    {
        int num2 = this.DecodeUShort(a.GetPayload());
        return new IptcDataSet(a.GetCategory(), a.GetVersion(), num2);
    }

    public IptcDataSet CreateDateDataSet(Envelope a)
    {
        DateTime time = this.DecodeDate(a.GetPayload());
        return new IptcDataSet(a.GetCategory(), a.GetVersion(), time);
    }

    public IptcDataSet CreateRawDataSet(Envelope a) => 
        new IptcDataSet(a.GetCategory(), a.GetVersion(), a.GetPayload());
}
