/*
 * Raster block element that collects its attributes by name in VisitNode. ApplyEntry turns them
 * into a ByteBufferState and hands that buffer to the context's image as an event. The block
 * applies only after compression mode, start line and block height have all been seen. It
 * serializes its attributes back out in a fixed order, followed by code 180, the same value
 * ElementName formats.
 */
using System;
using System.Text;

using Aspose.Pcl.Creader.Attr;


internal sealed class CompressedBlock : AttributeValue2
{

    public override void ApplyEntry(RenderContext2 context)
    {
        // If any of these three attributes is missing, the whole entry is skipped silently,
        // including the encoding change.
        if (compressMode != null && startLine != null && blockHeight != null)
        {
            int mode = AttributeValue2.GetIntValue(compressMode);
            // The numeric mode is mapped to a RasterEncoding and stored on the image before the
            // data check, so the encoding changes even when __n5514c7aa17a58222ba8d7ef4() is null.
            RasterEncoding encoding = FormatConverter.efgo(mode);
            context.__n8e0c1fd99dc318d0423c1a43().Encoding = (int)encoding;
            int line = AttributeValue2.GetIntValue(startLine);
            int height = AttributeValue2.GetIntValue(blockHeight);
            if (__n5514c7aa17a58222ba8d7ef4() != null)
            {
                IImageData image = context.__n8e0c1fd99dc318d0423c1a43();
                // Unless the encoding is JPEG, blank rows fill the gap up to the start line. For
                // example, with a line count of 7 and a start line of 10, three blank rows are
                // written first.
                if (encoding != RasterEncoding.JPEG && line != image.GetLineCount())
                {
                    context.__n8e0c1fd99dc318d0423c1a43().WriteBlankRowsAndCount(line - image.GetLineCount());
                }
                ByteBufferState buffer = new ByteBufferState(__n5514c7aa17a58222ba8d7ef4(), height, encoding, line);
                if (padBytesMultiple != null)
                {
                    int padding = AttributeValue2.GetIntValue(padBytesMultiple);
                    // The optional pad multiple sets the buffer's block size, and any value other
                    // than 4 is also printed to standard output.
                    buffer.SetBlockSize(padding);
                    if (padding != 4)
                    {
                        System.Console.Out.WriteLine(StringTable5.Lookup(-844200243) + padding);
                    }
                }
                ((IEventSink2)image).HandleEvent(buffer);
            }
        }
    }

    public override string ElementName => AttributeValue2.ToHexString(180);

    /// <summary>
    /// The five attributes are written in this fixed order and closed with code 180; each field is
    /// passed whether or not VisitNode ever set it.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
    {
        AttributeValue2.WriteAttribute(startLine, emitter);
        AttributeValue2.WriteAttribute(blockHeight, emitter);
        AttributeValue2.WriteAttribute(compressMode, emitter);
        AttributeValue2.WriteAttribute(padBytesMultiple, emitter);
        AttributeValue2.WriteAttribute(blockByteLength, emitter);
        emitter.godk(180);
    }

    protected internal override void VisitNode(Attribute3 attribute)
    {
        // Each known name fills one slot, so a repeated attribute replaces the earlier one, and
        // unknown names are ignored.
        var name = attribute.gfnf();
        if (name == AttrName.StartLine)
        {
            startLine = attribute;
        }
        else if (name == AttrName.BlockHeight)
        {
            blockHeight = attribute;
        }
        else if (name == AttrName.CompressMode)
        {
            compressMode = attribute;
        }
        else if (name == AttrName.PadBytesMultiple)
        {
            padBytesMultiple = attribute;
        }
        else if (name == AttrName.BlockByteLength)
        {
            blockByteLength = attribute;
        }
    }

    public Attribute3 GetStartLine() => startLine;

    public void SetStartLine(Attribute3 value)
    {
        startLine = value;
    }

    public Attribute3 GetBlockHeight() => blockHeight;

    public void SetBlockHeight(Attribute3 value)
    {
        blockHeight = value;
    }

    public Attribute3 GetCompressMode() => compressMode;

    public void SetCompressMode(Attribute3 value)
    {
        compressMode = value;
    }

    public Attribute3 GetPadBytesMultiple() => padBytesMultiple;

    public void SetPadBytesMultiple(Attribute3 value)
    {
        padBytesMultiple = value;
    }

    public Attribute3 GetBlockByteLength() => blockByteLength;

    public void SetBlockByteLength(Attribute3 value)
    {
        blockByteLength = value;
    }

    /// <summary>
    /// Each of these fields stays null until VisitNode or its setter assigns it. ApplyEntry tests
    /// the first three for null before it uses any of them.
    /// </summary>
    private Attribute3 startLine;
    private Attribute3 blockHeight;
    private Attribute3 compressMode;
    private Attribute3 padBytesMultiple;
    private Attribute3 blockByteLength;
}
