/*
 * Signs a document in a seekable stream that already holds a 32000-character /Contents placeholder
 * at a fixed gap after a /Length entry. SignStream runs the steps in a fixed order: locate the
 * placeholder, write the /ByteRange text before it, read every byte outside the placeholder, sign
 * those bytes, and write the hex signature into the placeholder. Each stream helper saves and
 * restores the stream position, so the caller's position is unchanged.
 */
using System.Security.Cryptography.X509Certificates;

internal sealed partial class StreamSigner
{
    public static void SignStream(
      System.IO.Stream stream,
      int dataLength,
      X509Certificate2 certificate,
      SigningPolicy digestAlgorithm)
    {
        System.Drawing.RectangleF dataInFileLocation = StreamSigner.FindSignatureLocation(stream, dataLength);
        // /ByteRange has to be written before ReadSignedData, because it lies in the first range
        // and so becomes part of the signed bytes.
        StreamSigner.WriteByteRange(stream, dataInFileLocation);
        System.IO.Stream data = StreamSigner.ReadSignedData(stream, dataInFileLocation);
        byte[] bytes = StreamSigner.CreateSignature(data, certificate, digestAlgorithm);
        StreamSigner.WriteSignature(stream, bytes, dataInFileLocation);
    }

    /// <summary>
    /// The RectangleF carries four offsets, not geometry: X is where the first range starts, Y is
    /// that range's length and the placeholder offset, Width is where the second range starts and
    /// Height is its length.
    /// </summary>
    private static System.Drawing.RectangleF FindSignatureLocation(System.IO.Stream stream, int dataLength) {
        System.Drawing.RectangleF empty = System.Drawing.RectangleF.Empty;
        long position1 = stream.Position;
        stream.Position = 0L;
        string s = string.Format("/Length {0}", (object) dataLength);
        byte[] bytes1 = System.Text.Encoding.ASCII.GetBytes("/Contents (");
        byte[] buffer = new byte[bytes1.Length];
        byte[] bytes2 = System.Text.Encoding.ASCII.GetBytes(s);
        int length = bytes2.Length;
        int contentsOffset = 0;
        byte[] buffer1 = new byte[length];
        // Scans byte by byte for the ASCII text /Length followed by dataLength, stopping before
        // stream.Length minus that text's length.
        for (int index = 0; index < stream.Length - (long) length; ++index)
        {
            stream.Position = index;
            stream.Read(buffer1, 0, length);
            if (bytes2.Length == buffer1.Length && ArrayUtil.PrefixEquals(bytes2, buffer1, bytes2.Length))
            {
                int lineBreakLength = string.Format("\r\n").Length;
                // /Contents ( is expected at the match plus the text length + 2 (CRLF) + 30 + 1.
                // For dataLength 1234, /Length 1234 is 12 bytes, so the check starts 45 bytes
                // after the match.
                int position2 = index + length + lineBreakLength + 30 + 1;
                stream.Position = position2;
                stream.Read(buffer, 0, buffer.Length);
                if (bytes1.Length == buffer.Length && ArrayUtil.PrefixEquals(bytes1, buffer, bytes1.Length))
                {
                    position2 += 9;
                    contentsOffset = position2;
                    break;
                }
                stream.Position = index;
            }
        }
        // If no match is found, contentsOffset stays 0. For example, offset 1000 in a 40000-byte
        // stream gives the ranges [0 1000 33002 6998], where 33002 = 1000 + 32000 + 2.
        empty.Y = (float) contentsOffset;
        empty.Width = (float)(contentsOffset + 32000 + 2);
        empty.Height = stream.Length - empty.Width;
        stream.Position = position1;
        return empty;
    }

    private static void WriteByteRange(System.IO.Stream stream, System.Drawing.RectangleF location) {
        // The /ByteRange text is written 40 bytes before the placeholder offset. PadRight(30) only
        // pads, so text longer than 30 characters is written in full.
        int startOffset = (int) location.Y + -40;
        long position = stream.Position;
        string s = string.Format("/ByteRange [{0} {1} {2} {3}]", (object) location.X, (object) location.Y, (object) location.Width, (object) location.Height).PadRight(30);
        byte[] buffer = new byte[s.Length];
        for (int index = 0; index < s.Length; ++index)
            buffer[index] = (byte) s[index];
        stream.Position = startOffset;
        stream.Write(buffer, 0, buffer.Length);
        stream.Position = position;
    }

    private static System.IO.Stream ReadSignedData(
      System.IO.Stream sourceStream,
      System.Drawing.RectangleF location)
    {
        long position = sourceStream.Position;
        // The first range is read from X and the second from Width, and the two are joined with
        // the placeholder left out.
        byte[] buffer1 = new byte[(int)location.Y];
        byte[] buffer2 = new byte[(int)location.Height];
        sourceStream.Position = (int) location.X;
        sourceStream.Read(buffer1, 0, buffer1.Length);
        sourceStream.Position = (int) location.Width;
        sourceStream.Read(buffer2, 0, buffer2.Length);
        byte[] buffer = new byte[buffer1.Length + buffer2.Length];
        buffer1.CopyTo(buffer, 0);
        buffer2.CopyTo(buffer, buffer1.Length);
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(buffer);
        sourceStream.Position = position;
        return memoryStream;
    }

    private static void WriteSignature(
      System.IO.Stream stream,
      byte[] signature,
      System.Drawing.RectangleF location) {
        // Two uppercase hex digits per signature byte, padded with '0' to 32000 characters; a
        // 3000-byte signature gives 6000 digits and 26000 zeros. Only the first 32000 characters
        // are copied into the buffer.
        string str = System.BitConverter.ToString(signature).Replace("-", string.Empty).PadRight(32000, '0');
        byte[] buffer = new byte[32000];
        for (int index = 0; index < buffer.Length; ++index)
            buffer[index] = (byte) str[index];
        long position = stream.Position;
        // The signature is written starting one byte after the placeholder offset found by
        // FindSignatureLocation.
        stream.Position = (int) location.Y + 1;
        stream.Write(buffer, 0, buffer.Length);
        stream.Position = position;
    }

    private static System.Security.Cryptography.Oid GetDigestOid(SigningPolicy digestAlgorithm) {
        // Maps each digest choice to its standard object identifier (MD5, SHA-1, SHA-256, SHA-384
        // or SHA-512); any other value throws ArgumentException.
        switch (digestAlgorithm)
        {
            case SigningPolicy.Md5:
                return new System.Security.Cryptography.Oid("1.2.840.113549.2.5");
            case SigningPolicy.Sha1:
                return new System.Security.Cryptography.Oid("1.3.14.3.2.26");
            case SigningPolicy.Sha256:
                return new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.1");
            case SigningPolicy.Sha384:
                return new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.2");
            case SigningPolicy.Sha512:
                return new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.3");
            default:
                throw new System.ArgumentException("Unknown hash algorithm");
        }
    }
}
