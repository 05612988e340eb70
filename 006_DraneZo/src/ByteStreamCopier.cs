/*
 * Decodes a stream through InvertedStreamReader. Transform rewinds both streams and looks for a
 * keyed child in the optional parameter dictionary at p[0]. It hands that child's stream, or null,
 * to the reader along with the source, then copies each value read into the destination until the
 * reader returns -1.
 */
using System.IO;

internal sealed partial class ByteStreamCopier : IStreamFilter2
{
    public ObjectKind3 CreateContext
    {
        get { return ObjectKind3.LZW; }
    }
    public void Transform(Stream source, Stream destination, int objNumber, params object[] p)
    {
        source.Seek(0, SeekOrigin.Begin);
        destination.Seek(0, SeekOrigin.Begin);
        // p must hold at least one element; a p[0] that is not an INamedValueMap leaves arguments
        // null, so the reader gets no child stream.
        INamedValueMap arguments = p[0] as INamedValueMap;
        PdfStream decodeParms = null;
        if (arguments != null)
        {
            arguments = ResultFactory3.ResolveTypeArgument(arguments, objNumber);
            if (arguments.ContainsKey(StringDecoder2.GetString(1581141878)))
            {
                decodeParms = arguments.GetChild(StringDecoder2.GetString(1581141878)).GetAbma();
            }
        }

        System.IO.Stream csi = null;

        if (decodeParms != null)
        {
            csi = decodeParms.GetDecompressionOptions().GetCompressedStream();
        }

        InvertedStreamReader decoder = new InvertedStreamReader(source, csi);
        int ch = 0;
        const int eod = -1;
        while (true)
        {
            ch = decoder.ReadInvertedByte();
            destination.WriteByte((byte)ch);
            if (ch == eod)
                break;
        }
    }

    public bool IsReversible
    {
        get { return false; }
    }
}
