/*
 * Splits a signature blob into a directory section and certificate data on construction. Validate
 * verifies the directory bytes as CMS using the certificate data, then compares the tail of the
 * verified content with a fresh serialization of the project. Every seek and read in Decode is
 * bounds-checked first, so a truncated blob raises EndOfStreamException instead of reading past
 * the end.
 */
using System;
using System.IO;
using System.Security.Cryptography;

internal sealed class VbaProjectReader
{
    private Aspose.Diagram.Vba.VbaProject _project;
    private byte[] _dir;
    private CertificateWrapper _context;

    public VbaProjectReader(Aspose.Diagram.Vba.VbaProject project, byte[] vbaProject)
    {
        _project = project;
        Decode(vbaProject);
    }

    internal CertificateWrapper GetStorage()
    {
        return _context;
    }

    public bool Validate()
    {
        byte[] decoded;
        if (!_context.TryVerifyCms(_dir, out decoded))
        {
            return false;
        }
        if (!MatchesProjectHash(decoded))
        {
            return false;
        }
        return true;
    }

    private void Decode(byte[] vbaProject)
    {
        var reader = new BinaryReader(new MemoryStream(vbaProject));
        UInt32 dirRecordCount = reader.ReadUInt32(); //count
        UInt32 offset = reader.ReadUInt32(); //offset
        // Stored offsets are 8 more than positions in this buffer, so an offset field of 40 points
        // at position 32.
        offset = offset - 8;
        UInt32 sig1 = reader.ReadUInt32(); //reserved bytes
        UInt32 sig2 = reader.ReadUInt32();
        sig2 = sig2 - 8;
        EnsureAvailable(reader.BaseStream, offset, dirRecordCount);
        reader.BaseStream.Position = offset;

        _dir = new byte[dirRecordCount];
        reader.Read(_dir, 0, _dir.Length);

        EnsureAvailable(reader.BaseStream, sig2, 0);
        reader.BaseStream.Position = sig2;

        sig1 = reader.ReadUInt32();
        sig2 = reader.ReadUInt32();

        UInt32 reserved = reader.ReadUInt32();
        UInt32 encodedDataLen = 0;
        // Records are skipped until a tag of 32 is read. Each skipped record has two 32-bit
        // fields, the second being its length, followed by that many bytes.
        while (reserved != 32)
        {
            encodedDataLen = reader.ReadUInt32();
            encodedDataLen = reader.ReadUInt32(); //encoded data length
            EnsureAvailable(reader.BaseStream, reader.BaseStream.Position, encodedDataLen);
            var encodedData = reader.ReadBytes((int)encodedDataLen); //encoded data
            reserved = reader.ReadUInt32();
        }
        sig1 = reader.ReadUInt32();
        encodedDataLen = reader.ReadUInt32(); //extensible data length
        EnsureAvailable(reader.BaseStream, reader.BaseStream.Position, encodedDataLen);
        var bytes = new byte[encodedDataLen];
        reader.Read(bytes, 0, bytes.Length); //extensible data
        reader.Close();
        // The bytes after the final tag become the certificate data used by Validate.
        _context = new CertificateWrapper(bytes);
    }

    private static void EnsureAvailable(Stream stream, long position, long length)
    {
        long total = stream.Length;
        if (position < 0 || length < 0 || position > total || length > total - position)
        {
            throw new EndOfStreamException();
        }
    }

    private bool MatchesProjectHash(byte[] vbaSignature)
    {
        var sig = new VbaProjectSerializer(_project);
        byte[] magic = sig.Serialize();
        // The content must be at least as long as the serialized project. With 16 serialized bytes
        // and 40 bytes of content, bytes 24 through 39 are compared.
        if (vbaSignature == null || vbaSignature.Length < magic.Length)
        {
            return false;
        }
        for (int i = 0; i < magic.Length; i++)
        {
            if (magic[i] != vbaSignature[vbaSignature.Length - magic.Length + i])
            {
                return false;
            }
        }
        return true;
    }
}
