/*
 * A record that accepts only type 20 and serializes as an IdBox template followed by the payload
 * blob that asma resolves for that template. ple writes the template and then the blob to a new
 * array, and lyo(Stream) reads them back in the same order. The overloads taking ISourceAdapter or
 * EncryptionOptions always throw ShortCodeException. Only ple and lyo(Stream) set payload, so
 * lyr(Stream), lyq and lyt need one of them to run first.
 */
using System;
using System.IO;
using System.Text;

internal sealed class FixedLengthRecord : CipherBase4
{
    protected IdBox template;

    protected Content payload;

    public FixedLengthRecord(int type)
        : this(type, null)
    {
    }

    public FixedLengthRecord(int type, IdBox id)
        : base(ValidateType(type))
    {
        template = id;
    }

    /// <summary>
    /// Runs inside the base constructor call, so any type other than 20 is rejected before the base
    /// is built.
    /// </summary>
    private static int ValidateType(int type)
    {
        if (type == 20)
        {
            return type;
        }
        throw new ArgumentException(StringTable.xjd(-301648005), StringTable.xjd(-301648722));
    }

    public override void lyo()
    {
    }

    public override void lyo(ISourceAdapter source)
    {
        throw new ShortCodeException((short)80);
    }

    public override void lyo(EncryptionOptions options)
    {
        throw new ShortCodeException((short)10);
    }

    public override bool plf
    {
        get
        {
            return true;
        }
    }

    public override byte[] ple()
    {
        MemoryStream memoryStream = new MemoryStream();
        // The template goes first so that lyo(Stream) can read it back before the blob.
        akc.twx(template, memoryStream);
        // payload is resolved from the template on each call and replaces any earlier one.
        payload = asma.mub().lmm(template).lur();
        WriteStream(memoryStream);
        return memoryStream.ToArray();
    }

    public override void lyo(Stream stream)
    {
        template = akc.twx(asma, stream);
        byte[] buffer = BinaryHelper3.bhlu(stream, 1);
        // payload must be assigned before WriteBytes, which stores the buffer in it.
        payload = asma.mub().lmm(template).lur();
        WriteBytes(buffer);
    }

    public override short[] lyp()
    {
        return null;
    }

    public override void lyr(ISourceAdapter source)
    {
        throw new ShortCodeException((short)80);
    }

    public override void lyr(Stream stream)
    {
        WriteStream(stream);
    }

    public override void lyr(EncryptionOptions options)
    {
        throw new ShortCodeException((short)10);
    }

    /// <summary>
    /// Reuses the current template and payload; unlike lyo(Stream), it reads no template.
    /// </summary>
    public override void lyq(Stream stream)
    {
        WriteBytes(BinaryHelper3.bhlu(stream, 1));
    }

    public override Decoder lyt()
    {
        return payload.Encoder();
    }

    protected void WriteStream(Stream stream)
    {
        BinaryHelper3.bhlu(payload.GetBlob(), stream);
    }

    protected void WriteBytes(byte[] buffer)
    {
        // The buffer goes through akc.twx with the template's id before it is stored as the blob.
        akc.twx(template.GetId(), buffer);
        payload.SetBlob(buffer);
    }
}
