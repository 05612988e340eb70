/*
 * Opens font data from a file path or a caller's stream and checks its first four bytes for a
 * TrueType or OpenType signature, chosen by isTrueType. A mismatch throws
 * UnsupportedFormatException. A file is copied into an owned MemoryStream and rewound to position
 * 0, while a supplied stream is kept and its position restored.
 */
using System;
using System.IO;
using System.Text;

internal abstract partial class ContainerFormatBase : StreamResource
{
    protected ContainerFormatBase(string fontName, string filePath, bool isTrueType) : base(true)
    {
        if (StringUtil.IsNullOrEmpty(fontName))
        {
            throw new ArgumentException(FontConstant.eoq, FontConstant.fgv);
        }

        if (StringUtil.IsNullOrEmpty(filePath))
        {
            throw new ArgumentException(CommonMessage.enw);
        }

        this.content = new MemoryStream();
        this.length = 0L;
        // The whole file is copied into memory first, so the header can be read and the stream
        // rewound afterwards.
        Encoder.CopyFileToStream(filePath, content, true);

        BinaryHeaderReader reader = new BinaryHeaderReader(content, 4);
        byte[] bytes = reader.ReadBytes(4);
        if (!(isTrueType ? HasTrueTypeSignature(bytes) : HasOpenTypeSignature(bytes)))
        {
            // This constructor created the stream, so it disposes it before throwing.
            content.Dispose();
            throw new UnsupportedFormatException(FontConstant.eor + (isTrueType ? FontConstant.eos : FontConstant.eop));
        }

        this.fileName = filePath;
        this.content.Position = 0L;
    }

    protected ContainerFormatBase(string fontName, Stream stream, bool isTrueType, bool isStreamOwner) : base(!isStreamOwner)
    {
        if (StringUtil.IsNullOrEmpty(fontName))
        {
            throw new ArgumentException(FontConstant.eoq, FontConstant.fgw);
        }

        StreamHelpers.ValidateStream(stream, true);
        // The starting position is stored in length so the stream can be put back after the header
        // read.
        this.length = stream.Position;

        // BinaryHeaderReader throws ArgumentException if fewer than two bytes remain, before any
        // signature check runs.
        BinaryHeaderReader reader = new BinaryHeaderReader(stream, 4);
        byte[] bytes = reader.ReadBytes(4);
        // The position is restored before the check, so the caller's stream is left where it was
        // even when the signature is rejected.
        stream.Position = this.length;
        if (!(isTrueType ? HasTrueTypeSignature(bytes) : HasOpenTypeSignature(bytes)))
        {
            throw new UnsupportedFormatException(FontConstant.eor + (isTrueType ? FontConstant.eos : FontConstant.eop));
        }

        this.content = stream;
    }
}
