using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// WebP frame reader class
/// </summary>
internal sealed class WebPChunkReader : IEnumerator<FrameBuffer2>
{
    /// <summary>
    /// The value is compared against a big-endian read of the first four bytes, so it must stay in
    /// that byte order.
    /// </summary>
    private const int RiffFourCC = 1380533830;
    private const int WebpFourCC = 1464156752;

    /// <summary>
    /// Owned by this reader: Dispose closes it, and several parse steps move its Position directly,
    /// outside binaryReader.
    /// </summary>
    private readonly Stream stream;
    private readonly BitStreamReader3 binaryReader;
    private readonly DeviceState header;
    /// <summary>
    /// Offset of the byte that follows the one-byte ALPH header. A later lossy frame seeks back
    /// here to read its alpha plane.
    /// </summary>
    private long alphaPosition;
    private readonly bool skipInvalidChunks;
    /// <summary>
    /// Null means no frame has been produced yet, so the next MoveNext rereads the file header
    /// first.
    /// </summary>
    FrameBuffer2 current;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="header">Stream header data</param>
    public WebPChunkReader(Stream stream, DeviceState header)
    {
        if(stream == null) throw new ArgumentException(StringDecoder2.GetString(1580360999));
        this.stream = stream;
        this.binaryReader = new BitStreamReader3(this.stream);
        this.header = header;
    }

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    /// <returns>
    /// The current element in the collection.
    /// </returns>
    object System.Collections.IEnumerator.Current { get { return Current; } }

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    /// <returns>
    /// The current element in the collection.
    /// </returns>
    public FrameBuffer2 Current { get { return current; } }

    private void SetCurrent(FrameBuffer2 value)
    {
        current = value;
    }

    /// <summary>
    /// Reads and checks the stream header
    /// </summary>
    /// <returns>True if the header is a WebP header otherwise false</returns>
    public bool ReadHeader()
    {            
        // MoveHeader rewinds to offset 0, so this check works no matter where the stream was left.
        if(MoveHeader())
        {                
            return ConformsToFormat();
        }

        return false;
    }

    /// <summary>
    /// Advances the enumerator to the next element of the collection.
    /// </summary>
    /// <returns>
    /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
    /// </returns>
    public bool MoveNext()
    {            
        // An empty or fully consumed stream ends enumeration before any header check, so it never
        // throws.
        if(stream.Position >= stream.Length)
        {
            return false;
        }
        //skip the header
        if (Current == null)
        {
            if (!MoveHeader())
            {
                throw new WebPFormatException(StringDecoder2.GetString(1580361010));
            }

            if (!ConformsToFormat())
            {
                throw new WebPFormatException(StringDecoder2.GetString(1580361172));
            }
        }

        // Chunks are read until one yields pixel data. Metadata-only chunks keep the loop going,
        // and a stream that holds only metadata ends with false.
        bool frameFound = false;
        while (stream.Position < stream.Length)
        {
            // A bad chunk header, such as a negative size or one running past the stream end,
            // stops enumeration with an exception instead of reading garbage.
            if (!ParseChunkHeader(skipInvalidChunks))
            {
                throw new WebPFormatException(StringDecoder2.GetString(1580361214));
            }                    
            
            switch (header.GetSource())
            {
                case WebpChunkType.Alph:
                    {
                        ParseAlphaInfoChunk();
                        break;
                    }
                case WebpChunkType.Anim:
                    {						       
                        ParseAnimInfoChunk();
                        break;
                    }
                case WebpChunkType.Anmf:
                    {
                        ParseAnmfInfoChunk();                            
                        break;
                    }
                case WebpChunkType.Exif:
                    {
                        ParseExifInfoChunk();
                        break;
                    }
                case WebpChunkType.Iccp:
                    {
                        ParseIccpInfoChunk();
                        break;
                    }
                case WebpChunkType.Lossy:
                    {
                        ParseLossyInfoChunk();
                        frameFound = true;
                        break;
                    }
                case WebpChunkType.Lossless:
                    {
                        ParseLosslessInfoChunk();
                        frameFound = true;
                        break;
                    }
                case WebpChunkType.Extended:
                    {		   
                        ParseVP8XInfoChunk();
                        break;
                    }
                case WebpChunkType.Xmp:
                    {
                        ParseXmpInfoChunk();                         
                        break;
                    }
                // Unknown chunk types read no payload here. Only the padding step below moves the
                // stream.
                default:
                    {
                        break;
                    }
            }

            // Chunks start on even offsets, so an odd position is rounded up by one byte before
            // the next header is read.
            AdjustChunkPadding();

            if (frameFound)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the enumerator to its initial position, which is before the first element in the collection.
    /// </summary>
    public void Reset()
    {
        SetCurrent(null);
    }

    /// <summary>
    /// Disposes inner members
    /// </summary>
    public void Dispose()
    {
        this.stream.Close();
    }

    /// <summary>
    /// Resets current frame to null
    /// </summary>
    private void Skip()
    {
        SetCurrent(null);
    }

    /// <summary>
    /// Moves the stream to beginning, reads and checks header bytes
    /// </summary>
    /// <returns>true if header read and recognized otherwise false</returns>
    private bool MoveHeader()
    {
        // Always rewinds first, because both ReadHeader and MoveNext rely on reading from offset
        // 0.
        stream.Position = 0;

        if (binaryReader.ReadUInt32Ordered(true) != RiffFourCC)
        {
            return false;
        }            

        // The 32-bit field that follows the leading four-byte tag is stored here. Its value is not
        // checked against the stream length.
        header.SetTimestamp(binaryReader.ReadInt32());
        return true;
    }

    /// <summary>
    /// Parses next WebP chunk header
    /// </summary>
    /// <returns>true if chunk header parsed, otherwise false</returns>
    private bool ParseChunkHeader(bool ignoreInvalidChunk)
    {
        int ckId = binaryReader.ReadUInt32Ordered(true);
        
        // The raw id is cast without a range check, so values outside the enum fall through to the
        // default case in MoveNext.
        header.SetSource((WebpChunkType)ckId);
        
        if (ignoreInvalidChunk)
        {
            if (!Enum.IsDefined(typeof(WebpChunkType), header.GetSource()))
            {
                return false;
            }
        }

        header.SetReady(header.GetSource() == WebpChunkType.Lossless);

        int chunkSize = binaryReader.ReadInt32();
        // The size must fit in what is left of the stream. For example, with 100 bytes left, a
        // size of 101 is rejected.
        if (chunkSize < 0 || chunkSize > stream.Length - stream.Position)
        {
            return false;
        }

        header.SetOffset(chunkSize);

        return true;
    }

    /// <summary>
    /// Parses VP8X info chunk
    /// </summary>
    private void ParseVP8XInfoChunk()
    {
        byte[] reserved = binaryReader.ReadBytes(4);
        header.UnpackFlags(reserved[0]);
        // Canvas dimensions are stored minus one in 24-bit fields, so a stored 0 means 1 pixel and
        // 0xFFFFFF means 16777216.
        header.SetWidth(binaryReader.ReadUInt24() + 1);
        header.SetIndex(binaryReader.ReadUInt24() + 1);
    }

    /// <summary>
    /// Parses ANIM info chunk
    /// </summary>
    private void ParseAnimInfoChunk()
    {
        header.SetCount(header.GetOffset());
        header.SetLimit(binaryReader.ReadUInt32());
        header.SetCode((short)binaryReader.ReadUInt16());
    }

    /// <summary>
    /// Parses ANMF info data
    /// </summary>
    private void ParseAnmfInfoChunk()
    {
        header.SetLevel(header.GetOffset());

        // Clears the previous frame so that its buffer is not reused for this animation frame.
        Skip();

        FrameBuffer2 frame = new FrameBuffer2();
        // Frame offsets are stored halved. A stored value of 5 means an offset of 10 pixels.
        frame.SetFrameIndex(binaryReader.ReadUInt24() * 2);
        frame.SetRotation(binaryReader.ReadUInt24() * 2);
        frame.SetWidth(binaryReader.ReadUInt24() + 1);
        frame.SetHeight(binaryReader.ReadUInt24() + 1);
        frame.SetFlags(binaryReader.ReadUInt24());

        BitArray flags = binaryReader.ReadBits(8);
        frame.SetInterlaced(!flags[1]);
        frame.SetPremultiplied(flags[0]);

        SetCurrent(frame);
    }

    /// <summary>
    /// Parses EXIF info chunk 
    /// </summary>
    private void ParseExifInfoChunk()
    {
        header.SetRetries(header.GetOffset());
        stream.Position += header.GetRetries();
    }

    /// <summary>
    /// Parses ICCP info chunk
    /// </summary>
    private void ParseIccpInfoChunk()
    {
        header.SetDelay(header.GetOffset());
        header.SetPayload(binaryReader.ReadBytes(header.GetDelay()));
    }

    /// <summary>
    /// Parses ALPH info structure
    /// </summary>
    private void ParseAlphaInfoChunk()
    {          
        // Padded to an even length. For example, a size of 7 becomes 8, so the skip below lands on
        // the next chunk boundary.
        header.SetLength(header.GetOffset() + (header.GetOffset() & 1));

        byte[] alphBits = binaryReader.ReadBytes(1);
        header.UnpackModeAndKind(alphBits[0]);
        header.SetActive(true);

        alphaPosition = binaryReader.GetStream().Position;
        // Minus one because the mode byte above has already been consumed.
        binaryReader.GetStream().Position += header.GetLength() - 1;
    }

    /// <summary>
    /// Parses XMP info chunk
    /// </summary>
    private void ParseXmpInfoChunk()
    {
        header.SetPriority(header.GetOffset());
        stream.Position += header.GetPriority();
    }

    /// <summary>
    /// Parses VP8 info structure
    /// </summary>
    private void ParseLossyInfoChunk()
    {            
        if (!header.IsSelected())
        {
            Skip();
        }

        // The canvas size is saved before decoding, because alpha decoding overwrites the width
        // and index fields in the header.
        int width = header.GetWidth();
        int height = header.GetIndex();

        using (Vp8FrameDecoder decoder = new Vp8FrameDecoder(binaryReader, header))
        {
            SetCurrent(decoder.DecodeFrame(header.GetOffset(), Current));

            if (header.PackModeAndKind() != 0)
            {
                // The position after the lossy payload is saved and restored around the alpha
                // read, so chunk parsing resumes in the right place.
                long position = stream.Position;
                stream.Position = alphaPosition;
                LosslessDecoder alphaDecoder = new LosslessDecoder(binaryReader, header);
                header.SetWidth(Current.GetWidth());
                header.SetIndex(Current.GetHeight());
                alphaDecoder.ReadPixels(Current);
                stream.Position = position;
            }

            if (!header.IsSelected())
            {
                header.SetWidth(Current.GetWidth());
                header.SetIndex(Current.GetHeight());
            }
            else
            {
                header.SetWidth(width);
                header.SetIndex(height);
            }
        }

        binaryReader.AlignToByte();
    }

    /// <summary>
    /// Parses VP8L info structure
    /// </summary>
    private void ParseLosslessInfoChunk()
    {
        if (!header.IsSelected())
        {
            Skip();
        }

        // The size is rounded up to even so that nextPosition already includes the padding byte.
        header.SetOffset(header.GetOffset() + (header.GetOffset() & 1));
        long nextPosition = stream.Position + header.GetOffset();

        LosslessDecoder decoder = new LosslessDecoder(stream, header);
        SetCurrent(decoder.DecodeFrame(Current));

        if (!header.IsSelected())
        {
            header.SetWidth(Current.GetWidth());
            header.SetIndex(Current.GetHeight());
        }

        // Seeks explicitly to the end of the chunk, because the lossless decoder may stop before
        // or after the declared payload end.
        stream.Position = nextPosition;
        binaryReader.AlignToByte();
    }

    /// <summary>
    /// Indicates that the stream carries the WebP form type
    /// </summary>
    /// <returns>true if header supports format, otherwise - false</returns>
    private bool ConformsToFormat()
    {
        return binaryReader.ReadUInt32Ordered(true) == WebpFourCC;
    }

    /// <summary>
    /// Calculates chunk padding 
    /// </summary>
    private void AdjustChunkPadding()
    {            
        long curPosition = stream.Position;
        
        // RIFF pads odd-length chunks with one byte. For example, position 101 becomes 102.
        if (curPosition % 2 == 1)
        {
            Stream s = stream;

            s.Position = curPosition + 1;
        }
    }
}
