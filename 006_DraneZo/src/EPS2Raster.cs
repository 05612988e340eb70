/*
 * Turns the operands of the PostScript image and imagemask operators into a GDI+ bitmap and draws
 * it on the current scope. TryLoadImage accepts either a dictionary or five separate operands,
 * builds an ImageFrame2 and leaves it on the value stack. Process then fills pixels from the
 * frame's data sources. When a source is a procedure, Process pushes it and returns false, and the
 * position fields let a later call carry on from the same sample. For type 3 images, a second
 * frame in NextFrame supplies one alpha bit per pixel. The file also holds a size-prefixed binary
 * record with a name, GUID, flags and version, and a keyed attribute store.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// PostScript image operator.
/// </summary>
[Serializable]
internal class ImageFrame2 : ItemProvider2
{
    /// <summary>
    /// Comes from the imagemask flag. When set, each pixel becomes one bit in maskBits and the
    /// final bitmap is 1 bpp indexed.
    /// </summary>
    protected internal bool IsPacked;
    protected internal int Width;
    protected internal int height;
    protected internal Matrix transform;
    /// <summary>
    /// Only one of this array and dataSources is filled by the constructor, depending on the type
    /// of the first source. Process may later store procedure results into dataSources.
    /// </summary>
    protected internal ArrayNode[] dataProcedures;
    protected internal IStreamSource[] dataSources;
    /// <summary>
    /// When true, component i reads its bytes from source i. Otherwise every component shares
    /// source 0.
    /// </summary>
    protected internal bool multipleDataSources;
    protected internal int bitsPerComponent;
    protected internal ArrayNode decodeArray;
    protected internal bool IsOptimized;
    protected internal bool addAlphachannel;
    /// <summary>
    /// Mask frame attached by ReadImage for type 3 images. Process reads only its first data source
    /// and its decode pair.
    /// </summary>
    protected internal ImageFrame2 NextFrame;
    protected internal Bitmap bitmap;
    protected internal int bitsPerPixel;
    protected internal int bytesPerRow;
    protected internal int componentCount;
    protected internal float[] componentValues;
    /// <summary>
    /// These three fields, together with awaitingData, persist across Process calls, so decoding
    /// resumes at the exact pixel and component after a procedure has been run.
    /// </summary>
    protected internal int bitmapPositionX;
    protected internal int bitmapPositionY;
    protected internal int componentIndex;
    protected internal bool awaitingData;
    protected internal byte[] maskBits;

    private SymbolItem observer;

    protected internal readonly int bitsPerByte = 8;

    /// <summary>
    /// Holds red, green and blue, plus alpha in slot 3 when the constructor enlarges it to four
    /// entries.
    /// </summary>
    protected internal int[] ColorBuffer = new int[3];

    public ImageFrame2(SerializationInfo info, StreamingContext context)
    {
    }

    protected internal ImageFrame2()
    {
    }

    protected internal ImageFrame2(
        bool isPacked,
        int width,
        int height,
        int bitsPerComponent,
        ArrayNode matrix,
        ProtocolMessage[] sources,
        ArrayNode decode,
        bool isOptimized,
        bool unpaddedRows,
        bool addAlphachannel = false)
    {
        this.addAlphachannel = addAlphachannel;
        this.IsPacked = isPacked;
        this.Width = width;
        this.height = height;

        // Only these bit depths are accepted. Any other value throws ArgumentException, which both
        // callers turn into an operator error.
        switch (bitsPerComponent)
        {
            case 1:
            case 2:
            case 4:
            case 8:
                break;
            default:
                throw new ArgumentException();
        }
        this.bitsPerComponent = bitsPerComponent;

        // The matrix must supply at least six numbers, taken in the a b c d tx ty order of the
        // GDI+ Matrix constructor.
        float[] matrixValues = matrix.ToFloatArray();
        this.transform = new Matrix(
            matrixValues[0],
            matrixValues[1],
            matrixValues[2],
            matrixValues[3],
            matrixValues[4],
            matrixValues[5]);

        this.multipleDataSources = sources.Length > 1;

        this.dataProcedures = new ArrayNode[sources.Length];
        this.dataSources = new IStreamSource[sources.Length];
        // The first element decides how every source is treated. Procedures go to dataProcedures
        // and streams go to dataSources.
        if (sources[0] is ArrayNode)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                dataProcedures[i] = (ArrayNode)sources[i];
            }
        }
        else if (sources[0] is IStreamSource)
        {
            for (int j = 0; j < sources.Length; j++)
            {
                dataSources[j] = (IStreamSource)sources[j];
            }
        }
        else
        {
            throw new ArgumentException();
        }
        decodeArray = decode;
        // The decode array holds one low/high pair per component. For example, [0 1 0 1 0 1] gives
        // three components.
        componentCount = decodeArray.Count() / 2;
        componentValues = new float[componentCount];
        IsOptimized = isOptimized;

        // A 32-bit ARGB bitmap is used only when alpha is requested, which happens for type 3
        // images. Otherwise the bitmap is 24-bit RGB.
        if (addAlphachannel)
        {
            bitmap = new Bitmap(
                this.Width,
                this.height,
                PixelFormat.Format32bppArgb);
            ColorBuffer = new int[4];
        }
        else
        {
            bitmap = new Bitmap(
                this.Width,
                this.height,
                PixelFormat.Format24bppRgb);
        }

        this.bitsPerPixel = this.bitsPerComponent * this.componentCount;
        // Rounds up to whole bytes. For example, width 10 with 3 components at 8 bits is 240 bits,
        // which gives 30 bytes.
        this.bytesPerRow = (int)Math.Ceiling(this.Width * this.bitsPerPixel / (double)this.bitsPerByte);

        // When a pixel is smaller than a byte, the row is instead sized as one bit per pixel,
        // rounded up. For example, width 10 gives 2 bytes, which is padded to 4 unless
        // unpaddedRows is set.
        if (this.bitsPerPixel < this.bitsPerByte)
        {
            this.bytesPerRow = this.Width / 8;
            if ((this.Width % 8) > 0)
            {
                this.bytesPerRow++;
            }

            if (!unpaddedRows && this.bytesPerRow % 4 > 0)
            {
                // Rounds up to the next multiple of 4. For example, 2 gives 4*0 + 4 - 2 = 2 bytes
                // of padding.
                int padding = 4 * (this.bytesPerRow / 4) + 4 - this.bytesPerRow;
                this.bytesPerRow += padding;
            }

            if (IsPacked)
            {
                // Every mask bit starts set. Process then sets or clears each bit as it decodes
                // pixels.
                this.maskBits = Enumerable.Repeat((byte)255, this.bytesPerRow * this.bitmap.Height).ToArray();
            }
        }

        this.awaitingData = false;

        this.bitmapPositionX = this.bitmapPositionY = this.componentIndex = 0;
    }

    public override string GetKindName()
    {
        return StringDecoder2.DecodeString(1580222632);
    }

    /// <summary>
    /// Returns false after the top value stack entry has been replaced by the new frame. Returns
    /// true after an error has been reported through ProtocolMessage.Fail2.
    /// </summary>
    public virtual bool TryLoadImage(ExecutionContext context, bool imageMask)
    {
        if (context.CheckOperandTypes(typeof(ConfigTable)))
        {
            ConfigTable dictionary = context.PopConfigTable();
            try
            {
                ImageFrame2 frame = null;
                // Only image types 1 and 3 are accepted.
                int imageType = dictionary.GetInt(StringDecoder2.DecodeString(1580222644));

                if (imageType == 1 || imageType == 3)
                {
                    try
                    {
                        if (imageType == 1)
                        {
                            frame = ReadImage(dictionary, imageMask, null, false, context);
                        }
                        else
                        {
                            // For type 3, the image data comes from a child dictionary read with
                            // imageMask off and alpha on, so the bitmap is ARGB.
                            frame = ReadImage(dictionary.GetChildTable(StringDecoder2.DecodeString(1580223300)), false, null, true, context);
                        }
                    }
                    catch (Exception ex)
                    {
                        // ReadImage throws with this same message when a mask dictionary breaks
                        // its rules. That case is reported as LabelProvider12, and any other
                        // exception is wrapped and rethrown.
                        if (ex.Message.Equals(StringDecoder2.DecodeString(1580223317)))
                        {
                            ProtocolMessage.Fail2(context, new LabelProvider12());
                            return true;
                        }
                        throw new Exception(StringDecoder2.DecodeString(1580218833), ex);
                    }

                    if (imageType == 3)
                    {
                        // Only interleave value 3 is handled. In that case the mask dictionary
                        // becomes NextFrame of the frame just read, and any other value is
                        // reported as TypeTokenTwo.
                        int interleaveType = dictionary.GetInt(StringDecoder2.DecodeString(1580223332));
                        if (interleaveType == 3)
                        {
                            ConfigTable maskDictionary = dictionary.GetChildTable(StringDecoder2.DecodeString(1580223347));
                            try
                            {
                                frame = ReadImage(maskDictionary, false, frame, false, context);
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message.Equals(StringDecoder2.DecodeString(1580223317)))
                                {
                                    ProtocolMessage.Fail2(context, new LabelProvider12());
                                    return true;
                                }
                                throw new Exception(StringDecoder2.DecodeString(1580218833), ex);
                            }
                        }
                        else
                        {
                            if (DocumentProcessor.GetGlobalFlag())
                            {
                                Console.WriteLine(StringDecoder2.DecodeString(1580223232));
                            }
                            ProtocolMessage.Fail2(context, new TypeTokenTwo());
                            return true;
                        }
                    }

                    // Replaces the top value stack entry with the finished frame.
                    context.GetValueStackView().Pop();
                    ((ObjectArrayList)context.GetValueStackView()).Append(frame);
                    return false;
                }
                else
                {
                    if (DocumentProcessor.GetGlobalFlag())
                    {
                        Console.Write(StringDecoder2.DecodeString(1580223452));
                    }
                    ProtocolMessage.Fail2(context, new TypeTokenTwo());
                    return true;
                }
            }
            catch (NullReferenceException)
            {
                ProtocolMessage.Fail2(context, new TypeTokenTwo());
                return true;
            }
            catch (ArgumentException)
            {
                ProtocolMessage.Fail2(context, new TypeTokenTwo());
                return true;
            }
        }
        else if (context.CheckOperandTypes(typeof(IntegerValue6), typeof(IntegerValue6), typeof(ProtocolMessage), typeof(ArrayNode), typeof(ProtocolMessage)))
        {
            ProtocolMessage[] sources = new ProtocolMessage[1];
            // Operands are taken from the top down: source, matrix, bits or polarity, height,
            // width.
            sources[0] = context.PopTyped();
            ArrayNode matrix = context.PeekAnb();

            int bits;
            ArrayNode decode;
            if (imageMask)
            {
                bits = 1;
                // For imagemask, the third operand is a boolean polarity. True gives decode [1 0],
                // which inverts every sample.
                if (context.PeekTmr().GetEnabled())
                {
                    decode = new ArrayNode(new double[] { 1d, 0d }, context.GetAllocationMode());
                }
                else
                {
                    decode = new ArrayNode(new double[] { 0d, 1d }, context.GetAllocationMode());
                }
            }
            else
            {
                bits = context.PeekSsp().GetIntValue();
                decode = new ArrayNode(new double[] { 0d, 1d }, context.GetAllocationMode());
            }

            int imageHeight = context.PeekSsp().GetIntValue();
            int imageWidth = context.PeekSsp().GetIntValue();

            try
            {
                ImageFrame2 image = new ImageFrame2(imageMask, imageWidth, imageHeight, bits, matrix, sources, decode, false, IsQttItem(context));
                context.GetValueStackView().Pop();
                ((ObjectArrayList)context.GetValueStackView()).Append(image);
            }
            catch (ArgumentException)
            {
                // A bad bit depth (ArgumentException) or an operand of the wrong type
                // (InvalidCastException) is reported as NameOnlyHandler.
                ProtocolMessage.Fail2(context, new NameOnlyHandler());
                return true;
            }
            catch (InvalidCastException)
            {
                ProtocolMessage.Fail2(context, new NameOnlyHandler());
                return true;
            }
            return false;
        }
        else
        {
            ProtocolMessage.Fail2(context, new NameOnlyHandler());
            return true;
        }
    }

    /// <summary>
    /// Reads one image dictionary. With no parent, it returns a new frame. With a parent, the new
    /// frame is stored as the parent's NextFrame without alpha, and the parent is returned.
    /// </summary>
    protected ImageFrame2 ReadImage(ConfigTable dictionary, bool imageMask, ImageFrame2 parent, bool addAlpha, ExecutionContext context)
    {
        ProtocolMessage[] sources;

        int width = dictionary.GetInt(StringDecoder2.DecodeString(1580725513));
        int height = dictionary.GetInt(StringDecoder2.DecodeString(1580722793));
        ArrayNode matrix = dictionary.GetNode(StringDecoder2.DecodeString(1580223370));
        ProtocolMessage multipleSources = dictionary.GetElement(StringDecoder2.DecodeString(1580223380));

        // When the multiple-sources flag is true, the data entry must be an array holding one
        // source per component. Masks may not use this form.
        if (multipleSources != null && ((SerializableFlag)multipleSources).GetEnabled())
        {
            if (imageMask)
            {
                throw new Exception(StringDecoder2.DecodeString(1580223317));
            }
            sources = dictionary.GetNode(StringDecoder2.DecodeString(1580234227)).ToElementArray();
        }
        else
        {
            sources = new ProtocolMessage[1];
            sources[0] = dictionary.GetElement(StringDecoder2.DecodeString(1580234227));
        }

        int bitsPerComponent = dictionary.GetInt(StringDecoder2.DecodeString(1580231550));
        // A mask must have exactly 1 bit per component. Otherwise the message that TryLoadImage
        // recognizes is thrown.
        if (imageMask && bitsPerComponent != 1)
        {
            throw new Exception(StringDecoder2.DecodeString(1580223317));
        }

        ArrayNode decode = dictionary.GetNode(StringDecoder2.DecodeString(1580232604));
        SerializableFlag interpolate = (SerializableFlag)dictionary.GetElement(StringDecoder2.DecodeString(1580223422));
        // A missing interpolate entry leaves isOptimized false.
        bool isOptimized = interpolate != null ? interpolate.GetEnabled() : false;

        ImageFrame2 result;
        if (parent == null)
        {
            result = new ImageFrame2(imageMask, width, height, bitsPerComponent, matrix, sources, decode, isOptimized, IsQttItem(context), addAlpha);
        }
        else
        {
            parent.NextFrame = new ImageFrame2(imageMask, width, height, bitsPerComponent, matrix, sources, decode, isOptimized, IsQttItem(context));
            result = parent;
        }
        return result;
    }

    public SymbolItem GetObserver()
    {
        return observer;
    }

    public void SetObserver(SymbolItem value)
    {
        observer = value;
    }

    /// <summary>
    /// Decodes samples into the bitmap starting from the saved position. Returns false to suspend
    /// after pushing a data procedure, and true once the image is drawn or an error has been
    /// reported.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        bool isIndexed = context.GetCurrentScope().GetColorSpaceName().Equals(StringDecoder2.DecodeString(1580292668));
        bool endOfData = false;
        int sourceIndex = multipleDataSources ? componentIndex : 0;

        // Resuming after a procedure ran: its string result on the stack becomes the data source,
        // and an empty string marks end of data.
        if (dataProcedures[sourceIndex] != null && awaitingData)
        {
            if (!context.CheckOperandTypes(typeof(TextSegment2)))
            {
                ProtocolMessage.Fail2(context, new NameOnlyHandler());
            }
            TextSegment2 segment = context.PeekAbei();
            if (segment.Size() <= 0)
            {
                endOfData = true;
            }
            dataSources[sourceIndex] = segment;
        }
        // Compressed sources are replaced with in-memory streams before any byte is read.
        PrepareSource(dataSources, sourceIndex);

        IEnumerator<bool> maskBitEnumerator = null;
        int maskRowPadding = 0;
        if (NextFrame != null)
        {
            maskBitEnumerator = new BitReader6(NextFrame.dataSources[0].GetStream()).GetEnumerator();
            // The mask rows are bit-packed and padded to whole bytes. For example, width 10 gives
            // 2 bytes, so the last 6 bits of each row are skipped.
            int maskBytesPerRow = Width / 8;
            if (Width % 8 > 0)
            {
                maskBytesPerRow++;
            }
            maskRowPadding = maskBytesPerRow * 8 - Width;
        }

        int value = -1;
        // One last-read offset is kept per source, for up to four sources. Starting at -1 makes
        // offset 0 trigger a read.
        int[] lastByteOffsets = new int[4];
        ResetOffsets(lastByteOffsets);

        try
        {
            while (bitmapPositionY < height && !endOfData)
            {
                while (bitmapPositionX < Width && !endOfData)
                {
                    while (componentIndex < componentCount && !endOfData)
                    {
                        // Locates the sample. For example, with 3 components at 4 bits, x = 1 and
                        // component 2 give bitOffset 20, byte 2 of the row, and shift 8 - 4 - 4 =
                        // 0, which selects the low nibble.
                        int bitOffset = bitmapPositionX * bitsPerPixel + componentIndex * bitsPerComponent;
                        int byteOffset = bitmapPositionY * bytesPerRow + bitOffset / bitsPerByte;
                        int shift = bitsPerByte - (bitOffset & bitsPerByte - 1) - bitsPerComponent;
                        sourceIndex = multipleDataSources ? componentIndex : 0;

                        // A new byte is fetched only when the offset moves past the previous one,
                        // so sub-byte samples packed into one byte reuse value.
                        if (byteOffset > lastByteOffsets[sourceIndex])
                        {
                            lastByteOffsets[sourceIndex] = byteOffset;
                            if (dataProcedures[sourceIndex] != null)
                            {
                                // A negative length means the procedure's data is used up. In that
                                // case a clone of the procedure is pushed and the method returns,
                                // and the next call picks the string result up at the resume step
                                // above.
                                value = dataSources[sourceIndex] != null ? dataSources[sourceIndex].GetLength() : -1;
                                if (value < 0)
                                {
                                    awaitingData = true;
                                    ArrayNode procedure = (ArrayNode)dataProcedures[sourceIndex].Clone();
                                    // A non-executable payload is not run. Its string element is
                                    // pushed directly as the data.
                                    if (procedure is PayloadNode2 && !procedure.IsExecutable())
                                    {
                                        PayloadNode2 payload = (PayloadNode2)procedure;
                                        if (payload.ItemCount > 1)
                                        {
                                            ProtocolMessage.Fail2(context, new ExportJobDescriptor());
                                        }
                                        ProtocolMessage item = procedure.Elements[procedure.Offset];
                                        if (item is TextSegment2)
                                        {
                                            ((ObjectArrayList)context.GetValueStackView()).Append(item);
                                        }
                                        else
                                        {
                                            ProtocolMessage.Fail2(context, new ExportJobDescriptor());
                                        }
                                    }
                                    else
                                    {
                                        ((ObjectArrayList)context.GetValueStackView()).Append(procedure);
                                    }
                                    return false;
                                }
                                awaitingData = false;
                            }
                            else
                            {
                                // For a plain stream, a negative value ends the data. A
                                // TextSegment2 is the exception: it is closed and read again.
                                value = dataSources[sourceIndex].GetLength();
                                if (value < 0)
                                {
                                    if (dataSources[sourceIndex] is TextSegment2)
                                    {
                                        dataSources[sourceIndex].Close2();
                                        value = dataSources[sourceIndex].GetLength();
                                    }
                                    else
                                    {
                                        endOfData = true;
                                    }
                                }
                            }
                        }

                        // Extracts the sample. For example, value 0xB4 with shift 4 and 4 bits
                        // gives 0xB = 11.
                        int sample = value >> shift & (1 << bitsPerComponent) - 1;
                        float low = ((NumericValue3)decodeArray.GetElement(componentIndex * 2)).ToSingle();
                        float high = ((NumericValue3)decodeArray.GetElement(componentIndex * 2 + 1)).ToSingle();
                        // Maps the sample linearly into the decode range. For example, 11 with [0
                        // 1] at 4 bits gives 11/15, about 0.733.
                        componentValues[componentIndex] = low + sample * (high - low) / ((1 << bitsPerComponent) - 1);
                        componentIndex++;
                    }

                    if (IsPacked)
                    {
                        // A zero sample clears alpha, which sets the pixel's bit in maskBits. Bits
                        // are stored most significant first, using x >> 3 for the byte and 128 >>
                        // (x & 7) for the bit.
                        float alpha = componentValues[0] == 0f ? 1f : 0f;
                        int maskIndex = bitmapPositionY * bytesPerRow + (bitmapPositionX >> 3);
                        byte bit = (byte)(128 >> (bitmapPositionX & 7));
                        if (alpha == 0f)
                        {
                            maskBits[maskIndex] |= bit;
                        }
                        else
                        {
                            maskBits[maskIndex] &= (byte)(bit ^ 255);
                        }
                    }
                    else
                    {
                        float[] color;
                        // The component count selects the colour conversion: 1 is indexed or gray,
                        // 3 and 4 use their device spaces, and any other count is reported as an
                        // error.
                        switch (componentCount)
                        {
                            case 1:
                                if (isIndexed)
                                {
                                    if (context.GetCurrentScope().GetColorSpace().HasComponents())
                                    {
                                        // The decoded value is truncated to an int and used as the
                                        // palette index.
                                        color = ((ColorRamp)context.GetCurrentScope().GetColorSpace()).GetFloatComponents((int)componentValues[0], context);
                                    }
                                    else
                                    {
                                        color = ColorMath2.ColorToFloats(((ColorRamp)context.GetCurrentScope().GetColorSpace()).GetColor((int)componentValues[0]));
                                    }
                                }
                                else
                                {
                                    color = ColorMath2.ToDeviceComponents(componentValues, StringDecoder2.DecodeString(1580633118));
                                }
                                break;
                            case 3:
                                color = ColorMath2.ToDeviceComponents(componentValues, StringDecoder2.DecodeString(1580633129));
                                break;
                            case 4:
                                color = ColorMath2.ToDeviceComponents(componentValues, StringDecoder2.DecodeString(1580633103));
                                break;
                            default:
                                ProtocolMessage.Fail2(context, new LabelProvider12());
                                return true;
                        }

                        float alpha = 1f;
                        if (NextFrame != null)
                        {
                            alpha = ReadMaskAlpha(maskBitEnumerator);
                        }
                        // Scales 0 to 1 into 0 to 255 by truncation. For example, 0.733 gives 186.
                        ColorBuffer[0] = (int)(color[0] * 255f);
                        ColorBuffer[1] = (int)(color[1] * 255f);
                        ColorBuffer[2] = (int)(color[2] * 255f);
                        if (NextFrame != null)
                        {
                            ColorBuffer[3] = (int)(alpha * 255f);
                            // Alpha is written only when a mask frame exists.
                            bitmap.SetPixel(bitmapPositionX, bitmapPositionY, Color.FromArgb(ColorBuffer[3], ColorBuffer[0], ColorBuffer[1], ColorBuffer[2]));
                        }
                        else
                        {
                            bitmap.SetPixel(bitmapPositionX, bitmapPositionY, Color.FromArgb(ColorBuffer[0], ColorBuffer[1], ColorBuffer[2]));
                        }
                    }

                    componentIndex = 0;
                    bitmapPositionX++;
                }

                if (NextFrame != null)
                {
                    // Discards the padding bits at the end of each mask row so the next row starts
                    // on a byte boundary.
                    for (int i = 0; i < maskRowPadding; i++)
                    {
                        maskBitEnumerator.MoveNext();
                    }
                }
                bitmapPositionX = 0;
                // Resetting the offsets guarantees that the first sample of the next row reads a
                // fresh byte.
                ResetOffsets(lastByteOffsets);
                bitmapPositionY++;
            }

            if (IsPacked)
            {
                // For masks, the RGB bitmap is swapped for a 1 bpp bitmap, and maskBits is copied
                // into it one row at a time. Each row starts at the bitmap's stride offset and
                // copies bytesPerRow bytes.
                bitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
                for (int line = 0; line < bitmap.Height; line++)
                {
                    Marshal.Copy(maskBits, line * bytesPerRow, new IntPtr((long)data.Scan0 + (long)(line * data.Stride)), bytesPerRow);
                }
                bitmap.UnlockBits(data);
            }

            if (dataSources[0] is SignableDocumentStream)
            {
                StreamBase stream = (StreamBase)dataSources[0].GetStream();
                // A pending trailer on the stream is read and consumed after the image data. If
                // reading fails with ReadException2, the trailer is skipped instead.
                if (stream.HasPendingTrailer())
                {
                    stream.SetReadMode(3);
                    try
                    {
                        dataSources[0].GetStream().ReadByte();
                        if (dataSources[0].GetStream() is StreamBase)
                        {
                            ((StreamBase)dataSources[0].GetStream()).ConsumeTrailer();
                        }
                    }
                    catch (ReadException2)
                    {
                        stream.SkipTrailer();
                    }
                }
                if (dataSources[0].GetStream() is IFlagHolder)
                {
                    dataSources[0].GetStream().Flush();
                }
            }

            // With an observer set, the bitmap and transform are stored on it and drawn as a glyph
            // image under its character code and label. Otherwise the bitmap is drawn directly
            // with the transform.
            if (observer != null)
            {
                observer.SetImage(bitmap);
                observer.SetTransform(transform);
                context.GetCurrentScope().DrawGlyphImage(observer.GetCharCode(), observer.GetLabel(), bitmap, transform);
            }
            else
            {
                context.GetCurrentScope().DrawImage(bitmap, transform);
            }
        }
        catch (IOException)
        {
            // I/O failures are reported as DescribedItem3, and cast failures as NameOnlyHandler.
            // Both paths still return true.
            ProtocolMessage.Fail2(context, new DescribedItem3());
        }
        catch (InvalidCastException)
        {
            ProtocolMessage.Fail2(context, new NameOnlyHandler());
        }
        return true;
    }

    private static void ResetOffsets(int[] offsets)
    {
        for (int i = 0; i < offsets.Length; i++)
        {
            offsets[i] = -1;
        }
    }

    /// <summary>
    /// Replaces sources[index] in place with a SignableDocumentStream over memory, so later reads
    /// and calls see the replacement. When the decode array has exactly 6 entries, the decoded
    /// bytes are used. Otherwise the raw bytes go through Decompressor2.
    /// </summary>
    private void PrepareSource(IStreamSource[] sources, int index)
    {
        if (sources[index] != null)
        {
            if (sources[index].GetStream() is IByteSource)
            {
                if (decodeArray.Count() != 6)
                {
                    byte[] raw = ((IByteSource)sources[index].GetStream()).GetRawBytes();
                    MemoryStream input = new MemoryStream(raw);
                    MemoryStream output = new MemoryStream();
                    Decompressor2 decompressor = new Decompressor2();
                    decompressor.Decompress(input, output);
                    output.Position = 0L;
                    sources[index] = new SignableDocumentStream(new ByteStreamWrapper(output), true);
                }
                else
                {
                    byte[] decoded = ((IByteSource)sources[index].GetStream()).GetDecodedBytes();
                    sources[index] = new SignableDocumentStream(new ByteStreamWrapper(decoded), true);
                }
            }
            else if (sources[index].GetStream() is ResourceDecoder)
            {
                byte[] bytes = ((ResourceDecoder)sources[index].GetStream()).ReadDecompressedBytes();
                sources[index] = new SignableDocumentStream(new ByteStreamWrapper(bytes), true);
            }
        }
    }

    /// <summary>
    /// Consumes one mask bit and throws when the bits run out. A set bit starts as 0 and a clear
    /// bit as 1, and the result is then mapped through the mask's decode pair. With [0 1], a set
    /// bit gives alpha 0 and a clear bit gives alpha 1.
    /// </summary>
    private float ReadMaskAlpha(IEnumerator<bool> maskBitEnumerator)
    {
        float alpha = 1f;
        if (!maskBitEnumerator.MoveNext())
        {
            throw new Exception(StringDecoder2.DecodeString(1580223048));
        }
        if (maskBitEnumerator.Current)
        {
            alpha = 0f;
        }

        float low = ((NumericValue3)NextFrame.decodeArray.GetElement(0)).ToSingle();
        float high = ((NumericValue3)NextFrame.decodeArray.GetElement(1)).ToSingle();
        alpha = low + alpha * (high - low);
        return alpha;
    }
}

internal sealed class LabelProvider9
{
    private string label;

    public string GetEmptyLabel()
    {
        return string.Empty;
    }

    protected string GetLabel()
    {
        return label;
    }

    public int GetPriority()
    {
        return 0;
    }
}

/// <summary>
/// Record layout: a UInt32 size, a UTF-16 name ending in a terminator, a 16-byte format GUID,
/// UInt32 flags and a UInt32 version. The size counts the bytes after the size field.
/// </summary>
internal sealed class VersionedRecord2 : BinaryRecord10
{
    private uint structureSize;
    private string name;
    private uint flags;
    private uint version;
    /// <summary>
    /// A record read back must carry this exact GUID.
    /// </summary>
    private Guid formatId = new Guid(4102117497u, 7483, 18559, 175, 44, 130, 93, 196, 133, 39, 99);

    public VersionedRecord2()
    {
    }

    public uint GetVersion()
    {
        return version;
    }

    public void SetVersion(uint value)
    {
        version = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// cursor counts the bytes consumed after the size field. Reading stops as soon as the size is
    /// reached. For example, size 24 with a 3-character name plus terminator uses 8 bytes, then 16
    /// for the GUID, which leaves flags and version unread.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        structureSize = reader.ReadUInt32();

        StringBuilder stringBuilder = new StringBuilder();
        int cursor = 0;
        string character;

        while (true)
        {
            character = Encoding.Unicode.GetString(reader.ReadBytes(2));

            cursor += 2;
            // The terminator is compared against the decoded 2-byte unit and is not added to the
            // name.
            if (character == StringDecoder2.DecodeString(1580726296) || cursor >= structureSize)
            {
                break;
            }
            stringBuilder.Append(character);
        }
        SetName(stringBuilder.ToString());

        if (cursor >= structureSize)
        {
            return;
        }
        Guid id = new Guid(reader.ReadBytes(16));

        if (!id.Equals(formatId))
        {
            // Any other GUID causes an ArgumentException.
            throw new ArgumentException();
        }

        cursor += 16;

        if (cursor >= structureSize)
        {
            return;
        }

        flags = reader.ReadUInt32();

        cursor += 4;
        if (cursor >= structureSize)
        {
            return;
        }

        version = reader.ReadUInt32();
    }

    protected override void WriteContent(BinaryWriter output)
    {
        // The body is built in memory first so its length can be written before it as the size
        // prefix.
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter(memoryStream);

        // The terminator is appended to the name field itself, and only if it is not already
        // there, so repeated writes do not add it twice.
        if (!name.EndsWith(StringDecoder2.DecodeString(1580726296)))
        {
            name = name + StringDecoder2.DecodeString(1580726296);
        }
        binaryWriter.Write(Encoding.Unicode.GetBytes(name));

        binaryWriter.Write(formatId.ToByteArray());

        binaryWriter.Write(flags);
        binaryWriter.Write(version);
        binaryWriter.Flush();
        byte[] buffer = memoryStream.ToArray();
        structureSize = (uint)buffer.Length;
        output.Write(structureSize);
        output.Write(buffer);
    }
}

/// <summary>
/// Holds one AlignmentBase per OptionKey alongside a RenderFlags2 value fixed at construction.
/// Setting an existing key overwrites its value.
/// </summary>
internal class ResourceMap : IAttributeStore
{
    private RenderFlags2 flags;
    private DefaultValueDictionary<OptionKey, AlignmentBase> attributes;

    public ResourceMap(RenderFlags2 flags)
    {
        this.flags = flags;
        attributes = new DefaultValueDictionary<OptionKey, AlignmentBase>();
    }

    public RenderFlags2 GetAttributeNames()
    {
        return flags;
    }

    public void SetAttribute(OptionKey key, AlignmentBase value)
    {
        attributes[key] = value;
    }

    public bool HasAttribute(OptionKey key)
    {
        return attributes.ContainsKey(key);
    }

    public AlignmentBase GetAttribute(OptionKey key)
    {
        return attributes[key];
    }
}
