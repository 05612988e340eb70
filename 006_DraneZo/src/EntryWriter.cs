/*
 * Collects page content into an in-memory buffer through PdfWriter2, then emits it as a stream
 * object. Write opens the dictionary and calls the subclass hook. It lets an optional filter add
 * entries and closes the dictionary. It then pushes the buffered bytes through the transform and
 * filter chain. The length is known only after that write, so a separate OperandWriter2 object
 * carries it and is written last.
 */
using System;
using System.Drawing;
using System.IO;

internal class EntryWriter : IndexedItem6
{
    /// <summary>
    /// Every Write* method appends here through pageResources. Write later copies the whole buffer
    /// out.
    /// </summary>
    private readonly MemoryStream dataBuffereResources;

    private readonly PdfWriter2 pageResources;

    private OperandWriter2 objectWriter;

    public EntryWriter(GenerationContext context)
        : base(context)
    {
        dataBuffereResources = new MemoryStream();
        pageResources = new PdfWriter2(dataBuffereResources);
    }

    /// <summary>
    /// Gets the stream where the pdf operators are written.
    /// </summary>
    internal Stream GetBufferStream()
    {
        return dataBuffereResources;
    }

    /// <summary>
    /// Gets the writer of this content.
    /// </summary>
    internal PdfWriter2 GetWriter()
    {
        return pageResources;
    }

    internal void WriteString(string text)
    {
        pageResources.WriteRaw(text);
    }

    public void WriteOperator(string text)
    {
        pageResources.WriteWithEndToken(text);
    }

    internal void WriteOperator(string format, string arg)
    {
        pageResources.WriteFormattedWithEndToken(format, arg);
    }

    internal void WriteOperator(string format, string arg1, string arg2)
    {
        pageResources.WriteFormattedWithEndToken(format, arg1, arg2);
    }

    internal void WriteStringLine(string text)
    {
        pageResources.WriteLine(text);
    }

    internal void WriteStringLine(string format, string arg)
    {
        pageResources.WriteFormatted(format, arg);
        pageResources.WriteNewLine();
    }

    internal void WriteStringLine(string format, string arg1, string arg2)
    {
        pageResources.WriteFormatted(format, arg1, arg2);
        pageResources.WriteNewLine();
    }

    /// <summary>
    /// Appends raw bytes.
    /// </summary>
    internal void WriteBytes(byte[] byteArray, int offset, int count)
    {
        pageResources.WriteRawBytes(byteArray, offset, count);
    }

    internal void WriteByte(byte value)
    {
        pageResources.WriteRawByte(value);
    }

    /// <summary>
    /// Appends a point.
    /// </summary>
    internal void WritePoint(PointF point)
    {
        // X and Y are separated by a newline, with no newline after Y.
        pageResources.WriteRaw(point.X);
        pageResources.WriteNewLine();
        pageResources.WriteRaw(point.Y);
    }

    /// <summary>
    /// Appends array of floats.
    /// </summary>
    internal void WriteFloats(float[] values)
    {
        pageResources.WriteFloatArray(values);
    }

    internal void WriteTransformed(TransformMatrix4 matrix, string op)
    {
        // Writes the matrix, a newline, the operator and a trailing newline, so the next write
        // starts on a fresh line.
        pageResources.WriteMatrix(matrix);
        pageResources.WriteNewLine();
        pageResources.WriteRaw(op);
        pageResources.WriteNewLine();
    }

    internal void WriteName(string name)
    {
        pageResources.WriteEscapedString(name);
    }

    public void WriteInteger(int value)
    {
        pageResources.WriteUnicodeChar(value);
    }

    /// <summary>
    /// Override point for subclasses, called while the dictionary is open. It runs after the length
    /// object has been created, so GetHeader returns it here.
    /// </summary>
    [SkipPort(true)]
    internal virtual void OnBeforeWrite(ContentWriter3 outputStream)
    {
    }

    /// <summary>
    /// Write attributes, and contents.
    /// </summary>
    public override void Write(ContentWriter3 outputStream)
    {
        // Entry registration and the dictionary must come first. The dictionary receives a
        // reference to the length object from FormatIndex before that object's value is known.
        outputStream.AddEntry(this);
        outputStream.WriteDictionaryStart();
        objectWriter = new OperandWriter2(context);
        OnBeforeWrite(outputStream);
        outputStream.WriteNamedString(StringDecoder2.GetString(1580291053), objectWriter.FormatIndex());
        IFilterStage filter = GetFilter();
        if (filter != null)
        {
            // The filter is initialized while the dictionary is still open, so it can write its
            // own entries before the dictionary end.
            filter.Initialize(outputStream);
        }
        outputStream.WriteDictionaryEnd();
        outputStream.WriteWithEndToken(StringDecoder2.GetString(1580706915));
        Stream stream = outputStream.GetStream();
        StreamTransformer encryptionProvider = GetSourceRange();
        if (encryptionProvider != null)
        {
            // The transform wraps the raw output first and the filter wraps that result. Buffered
            // bytes are therefore filtered and then transformed.
            stream = encryptionProvider.CreateTransform(stream);
        }
        if (filter != null)
        {
            stream = filter.WrapStream(stream);
        }
        // The byte count is the growth of the wrapped stream's Length across the write. That count
        // becomes the operand value written after the trailer.
        long length = stream.Length;
        // GetBuffer returns the internal array, which can be longer than the data, so only Length
        // bytes are copied.
        stream.Write(dataBuffereResources.GetBuffer(), 0, (int)dataBuffereResources.Length);
        long num = stream.Length - length;
        outputStream.WriteEndToken();
        outputStream.WriteRaw(StringDecoder2.GetString(1580250200));
        outputStream.WriteTrailer();
        objectWriter.SetOperandValue((int)num);
        objectWriter.Write(outputStream);
    }

    /// <summary>
    /// Gets the filter corresponding to the configured filter kind.
    /// </summary>
    internal virtual IFilterStage GetFilter()
    {
        // No filter when the context reports enabled, or when the buffer holds fewer than 200
        // bytes. For example, a 150-byte buffer is always written unfiltered.
        if (context.IsEnabled())
        {
            return null;
        }
        if (dataBuffereResources.Length < 200)
        {
            return null;
        }
        switch (context.GetSettings().GetFilterKind())
        {
            case StreamFilterKind.Flate:
                return new StreamDecoder();
            case StreamFilterKind.Lzw:
                return new CompressionOptions2();
            case StreamFilterKind.None:
                return null;
            case StreamFilterKind.Rle:
                return new StreamFilter2();
        }
        // Reached only for a filter kind with no case above.
        throw new InvalidOperationException(StringDecoder2.GetString(1580250216));
    }

    protected OperandWriter2 GetHeader()
    {
        // Null until Write has run once.
        return objectWriter;
    }
}
