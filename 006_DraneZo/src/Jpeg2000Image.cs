        internal sealed partial class Jpeg2000Image : ImageBase
        {
            /// <summary>
            /// Builds the image from a file path. The StreamImageReader serves both as the frame
            /// host and as the source of the first frame's width and height, and Initialize records
            /// them. The null check comes after _source and _metadata are allocated, so both fields
            /// already exist when the exception is thrown.
            /// </summary>
            public Jpeg2000Image(string fileName, int outputBitsPerPixel)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                if (fileName == null)
                    throw new System.ArgumentNullException(StringTable.GetString(1422908342));

                StreamImageReader reader = new StreamImageReader(fileName);
                Initialize(reader, reader.GetFrame().GetWidth(), reader.GetFrame().GetHeight(), outputBitsPerPixel);
            }

            /// <summary>
            /// Same as the file-path constructor, except the reader wraps a caller-supplied stream.
            /// The frame's width and height set the image size, and outputBitsPerPixel goes into
            /// the metadata.
            /// </summary>
            public Jpeg2000Image(System.IO.Stream stream, int outputBitsPerPixel)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                if (stream == null)
                    throw new System.ArgumentNullException(StringTable.GetString(1422908291));

                StreamImageReader reader = new StreamImageReader(stream);
                Initialize(reader, reader.GetFrame().GetWidth(), reader.GetFrame().GetHeight(), outputBitsPerPixel);
            }

            /// <summary>
            /// Creates an image with dimensions only. No frame host is set and Initialize is not
            /// called. Only 24 bits per pixel is accepted; any other value throws
            /// ImageFormatException before the width and height are stored.
            /// </summary>
            public Jpeg2000Image(int imageWidth, int imageHeight, int bitsPerPixel)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                if (bitsPerPixel != 24)
                    throw new ImageFormatException(StringTable.GetString(1422908296));

                _width = imageWidth;
                _height = imageHeight;
                _metadata.SetBitsPerPixel(bitsPerPixel);
            }

            /// <summary>
            /// Wraps an existing image as the frame host and takes its width and height unchanged.
            /// Bits per pixel come from the argument, not from the wrapped image.
            /// </summary>
            public Jpeg2000Image(ImageBase2 image, int outputBitsPerPixel)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                if (image == null)
                    throw new System.ArgumentNullException(StringTable.GetString(1422908359));

                Initialize(image, image.GetWidth(), image.GetHeight(), outputBitsPerPixel);
            }

            /// <summary>
            /// Used through the first Create overload. Width and height are passed explicitly
            /// rather than read from the host. Tags and encoder settings are stored after
            /// Initialize, so they are added to metadata that already holds the bits per pixel.
            /// </summary>
            private Jpeg2000Image(int reducedWidth, int reducedHeight, IFrameHost loadedImage, int bitsPerPixel, string[] headers, EncoderSettings profile)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                Initialize(loadedImage, reducedWidth, reducedHeight, bitsPerPixel);
                _metadata.SetTags(headers);
                _metadata.SetParameters(profile);
            }

            private Jpeg2000Image(ImageSource colorspace, string[] headers, CompressionKind compression, EncoderSettings profile, PageContext decoders, IFrameHost loadedImage)
            {
                _source = new ImageSource();
                _metadata = new ImageMetadata();
                // Bits per pixel is the first component's precision times the component count. For
                // example, 3 components at 8-bit precision give 24, which GetPixelFormat maps to
                // Rgb24. Width and height are also taken from component 0.
                int outputBitsPerPixel = (int)(colorspace.GetComponents()[0].GetPrecision() * colorspace.GetComponentCount());
                int imageWidth = (int)colorspace.GetComponents()[0].GetWidth();
                int imageHeight = (int)colorspace.GetComponents()[0].GetHeight();
                _context = decoders;
                _metadata.SetTags(headers);
                _metadata.SetCompression(compression);
                // The source format is read from the decoder held by the supplied page context, so
                // decoders must carry a decoder here or this line fails.
                _metadata.SetSourceFormat(decoders.GetDecoder().GetSourceFormat());
                _metadata.SetParameters(profile);
                Initialize(loadedImage, imageWidth, imageHeight, outputBitsPerPixel);
            }

            public override EncoderSettings GetParameters()
            {
                return _metadata.GetParameters();
            }

            public override void SetParameters(EncoderSettings parameters)
            {
                _metadata.SetParameters(parameters);
            }

            public override ColorFormat GetFormat()
            {
                return ColorFormat.Jpeg2000;
            }

            /// <summary>
            /// Only 16, 24 and 32 have their own formats. Any other stored value, including 0 when
            /// nothing was set, falls back to Rgb24.
            /// </summary>
            public override ImageInfo GetPixelFormat()
            {
                switch (_metadata.GetBitsPerPixel())
                {
                    case 16:
                        return ImageInfo.Rgb16();
                    case 24:
                        return ImageInfo.Rgb24();
                    case 32:
                        return ImageInfo.Rgb32();
                    default:
                        return ImageInfo.Rgb24();
                }
            }

            public override int GetStride()
            {
                // The stride is width times whole bytes per pixel, with no row padding. For
                // example, width 100 at 24 bpp gives 100 * 3 = 300. Integer division means 12 bpp
                // would count as 1 byte per pixel.
                return _width * (_metadata.GetBitsPerPixel() / 8);
            }

            public override int GetWidth()
            {
                return _width;
            }

            public override int GetHeight()
            {
                return _height;
            }

            public override int GetBitsPerPixel()
            {
                return _metadata.GetBitsPerPixel();
            }

            public override double GetHorizontalResolution()
            {
                // When there is no metadata object, the resolution defaults to 72.
                if (_metadata != null)
                    return _metadata.GetHorizontalResolution();

                return 72d;
            }

            public override void SetHorizontalResolution(double value)
            {
                // Setting either resolution also sets HasResolution. WriteToStream passes that
                // flag to SetWriteResolution, so after this call the resolution is written on
                // save.
                _metadata.SetHasResolution(true);
                _metadata.SetHorizontalResolution(value);
            }

            public override double GetVerticalResolution()
            {
                if (_metadata != null)
                    return _metadata.GetVerticalResolution();

                return 72d;
            }

            public override void SetVerticalResolution(double value)
            {
                _metadata.SetHasResolution(true);
                _metadata.SetVerticalResolution(value);
            }

            public string[] GetTags()
            {
                return _metadata.GetTags();
            }

            public void SetTags(string[] tags)
            {
                _metadata.SetTags(tags);
            }

            public CompressionKind GetCompression()
            {
                return _metadata.GetCompression();
            }

            internal System.DateTime GetTimestamp()
            {
                // The timestamp is only stored and returned here; nothing in this class reads it.
                return _timestamp;
            }

            internal void SetTimestamp(System.DateTime value)
            {
                _timestamp = value;
            }

            internal ImageSource GetSource()
            {
                return _source;
            }

            internal void SetSource(ImageSource value)
            {
                _source = value;
            }

            internal PageContext GetContext()
            {
                return _context;
            }

            internal static Jpeg2000Image Create(int width, int height, IFrameHost loadedImage, int bitsPerPixel, string[] tags, EncoderSettings parameters)
            {
                return new Jpeg2000Image(width, height, loadedImage, bitsPerPixel, tags, parameters);
            }

            /// <summary>
            /// The argument order differs from the private constructor, which takes compression
            /// before parameters. Create swaps them when forwarding, so callers use this order.
            /// </summary>
            internal static Jpeg2000Image Create(ImageSource source, string[] tags, EncoderSettings parameters, CompressionKind compression, PageContext context, IFrameHost loadedImage)
            {
                return new Jpeg2000Image(source, tags, compression, parameters, context, loadedImage);
            }

            internal static void WriteToStream(ImageBase2 source, System.IO.Stream stream, ImageMetadata metadata, Bounds2 bounds)
            {
                // Builds the encoder settings from the metadata, converts the pixels inside bounds
                // into a three-component J2kImage, then encodes it with the codec chosen by the
                // compression kind. If the compression is neither Lossy nor Lossless, no image
                // data is written, but the component buffers are still released.
                J2kParameters j2k = J2kParameters.Create();
                J2kImage image = CreateJ2kImage(source, bounds);
                System.GC.Collect();
                // CreateJ2kImage always produces three components, so the multiple component
                // transform is enabled here.
                j2k.SetMultipleComponentTransform(image.GetComponentCount() >= 3 ? (byte)1 : (byte)0);
                j2k.SetComments(metadata.GetTags());
                j2k.SetWriteResolution(metadata.GetHasResolution());
                j2k.SetIrreversible(metadata.GetIrreversible());
                j2k.SetProgressionOrder(metadata.GetProgressionOrder());
                // When rates are present, the layer count is reset to zero and raised once per
                // rate. Three rates therefore give three layers, stored at indices 0 to 2. When
                // rates are null, the encoder keeps its default layers.
                if (metadata.GetRates() != null)
                {
                    j2k.SetLayerCount(0);
                    for (int i = 0; i < metadata.GetRates().Length; i++)
                    {
                        j2k.GetRates()[i] = metadata.GetRates()[i];
                        j2k.SetLayerCount(j2k.GetLayerCount() + 1);
                    }
                }
                try
                {
                // The memory scope spans Setup through EndCompress for either codec. It is
                // disposed before the finally block releases the component sample buffers.
                using (MemoryScope scope = source.GetMemoryOptions().CreateMemoryScope())
                {
                    switch (metadata.GetCompression())
                    {
                        // Lossy output is a raw J2k codestream. The calls must run in this order:
                        // Setup, StartCompress, Encode, EndCompress, all on the same handle.
                        case CompressionKind.Lossy:
                            CodecInfo lossyCodec = CodecFactory.Create(CodecFormat.J2k);
                            J2kEncoder.Setup(lossyCodec.GetJ2kHandle(), j2k, image);
                            J2kEncoder.StartCompress(lossyCodec.GetJ2kHandle(), image, stream, scope);
                            J2kEncoder.Encode(lossyCodec.GetJ2kHandle(), stream, source.GetMemoryOptions());
                            J2kEncoder.EndCompress(lossyCodec.GetJ2kHandle(), stream);
                            break;
                        // Lossless output uses the Jp2 codec. Setup, StartCompress and EndCompress
                        // go through the Jp2 handle, while the codestream itself is encoded
                        // through the J2k handle nested inside it.
                        case CompressionKind.Lossless:
                            CodecInfo losslessCodec = CodecFactory.Create(CodecFormat.Jp2);
                            Jp2Encoder.Setup(losslessCodec.GetJp2Handle(), j2k, image);
                            Jp2Encoder.StartCompress(losslessCodec.GetJp2Handle(), image, stream, scope);
                            J2kEncoder.Encode(losslessCodec.GetJp2Handle().GetJ2kHandle(), stream, source.GetMemoryOptions());
                            Jp2Encoder.EndCompress(losslessCodec.GetJp2Handle(), stream);
                            break;
                    }
                }
                }
                finally
                {
                // Component sample buffers are released once encoding finishes. This cleanup also
                // runs if the encoder throws.
                ImageComponent[] components = image.GetComponents();
                for (int i = 0; i < components.Length; i++)
                    components[i].GetData().Dispose();
                }

                // For lossy output only, the stored encoder parameters are written to the stream
                // after the codestream is finished.
                if (metadata.GetParameters() != null && metadata.GetCompression() == CompressionKind.Lossy)
                    new ParametersWriter(metadata.GetParameters()).Write(stream, true);
            }

            protected override void SetDimensions(int width, int height)
            {
                _width = width;
                _height = height;
            }

            protected override bool IsSaveOptionSupported(ErrorReporter.ContentKind kind)
            {
                // Saving to a memory stream or a file stream is explicitly allowed; every other
                // save option is decided by the base class.
                if (kind == ErrorReporter.ContentKind.BeforeImageMemoryStreamCtor || kind == ErrorReporter.ContentKind.BeforeImageFileStreamCtor)
                    return true;

                return base.IsSaveOptionSupported(kind);
            }

            protected override void SaveToStream(System.IO.Stream stream)
            {
                // Checks for disposal before any stream is wrapped. The whole image is saved with
                // its own metadata and full bounds, and the ImageData wrapper is disposed once
                // writing ends.
                ThrowIfDisposed();
                using (ImageData data = new ImageData(stream))
                {
                    WriteToStream(this, data.GetStream(), this._metadata, this.GetBounds());
                }
            }

            private static J2kImage CreateJ2kImage(ImageBase2 source, Bounds2 bounds)
            {
                // The output always has three unsigned 8-bit sRGB components, each sized to the
                // full bounds with no subsampling (dx and dy are 1), whatever the source's bits
                // per pixel.
                ColorSpaceKind colorSpace = ColorSpaceKind.Srgb;
                ComponentParameters[] parameters = new ComponentParameters[3];
                for (int i = 0; i < 3; i++)
                {
                    parameters[i] = new ComponentParameters();
                    parameters[i].SetPrecision((uint)(8));
                    parameters[i].SetBitDepth((uint)(8));
                    parameters[i].SetSigned((uint)(0));
                    parameters[i].SetDx(1);
                    parameters[i].SetDy(1);
                    parameters[i].SetWidth((uint)bounds.GetWidth());
                    parameters[i].SetHeight((uint)bounds.GetHeight());
                }

                J2kImage image;
                InterruptMonitor monitor = InterruptMonitor.GetCurrent();
                // The interrupt check runs before the component buffers are allocated, so throwing
                // here leaves nothing to release.
                if (monitor != null && monitor.IsInterrupted())
                    throw new OperationInterruptedException(StringTable.GetString(1422853437));

                image = J2kImage.Create((uint)(3), parameters, colorSpace, source.GetMemoryOptions());
                image.SetX0((uint)(0));
                image.SetY0((uint)(0));
                image.SetX1((uint)bounds.GetWidth());
                image.SetY1((uint)bounds.GetHeight());

                // Only the overlap of the requested bounds and the source bounds is copied.
                // Outside that overlap, the component buffers keep whatever J2kImage.Create put
                // there.
                Bounds2 rect = Bounds2.Intersect(bounds, source.GetBounds());
                if (rect.GetWidth() > 0 && rect.GetHeight() > 0)
                {
                    PointOffset offset = new PointOffset(source.GetBounds().GetX() - bounds.GetX(), source.GetBounds().GetY() - bounds.GetY());
                    // Pixels are read with the rect still in source coordinates. The shift by the
                    // offset must come after this read.
                    int[] srcBuffer = ReadPixels(source, rect);
                    // For example, with the source at (0,0) and bounds at (10,5), the overlap
                    // starts at (10,5). The offset is (-10,-5), so the copy starts at (0,0) in the
                    // output buffers.
                    rect.SetX(rect.GetX() + offset.GetX());
                    rect.SetY(rect.GetY() + offset.GetY());
                    // The component buffers are row-major with a row length equal to the bounds
                    // width. With a width of 100 and rect Y of 2, the first destination row starts
                    // at index 200.
                    int destIndex = rect.GetY() * bounds.GetWidth();
                    int srcIndex = 0;
                    System.Collections.Generic.IList<int> redBuffer = image.GetComponents()[0].GetData().GetValues();
                    System.Collections.Generic.IList<int> greenBuffer = image.GetComponents()[1].GetData().GetValues();
                    System.Collections.Generic.IList<int> blueBuffer = image.GetComponents()[2].GetData().GetValues();
                    for (int i = 0; i < rect.GetHeight(); i++)
                    {
                        if (monitor != null && monitor.IsInterrupted())
                        {
                            // CreateJ2kImage runs before the try in WriteToStream, so its finally
                            // cannot release these buffers. They must be disposed here before
                            // throwing.
                            foreach (ImageComponent component in image.GetComponents())
                                component.GetData().Dispose();
                            throw new OperationInterruptedException(StringTable.GetString(1422853437));
                        }

                        int pixelIndex = destIndex + rect.GetX();
                        for (int j = 0; j < rect.GetWidth(); j++)
                        {
                            // Each source int is packed ARGB, and the alpha byte is dropped. For
                            // example, 0xFF336699 gives r = 51, g = 102 and b = 153.
                            int 
                                argb = srcBuffer[srcIndex],
                                r = (argb >> 16) & 255,
                                g = (argb >> 8) & 255,
                                b2 = argb & 255;
                            redBuffer[pixelIndex] = r;
                            greenBuffer[pixelIndex] = g;
                            blueBuffer[pixelIndex] = b2;
                            srcIndex++;
                            pixelIndex++;
                        }
                        // The destination advances by the full bounds width so each row lands on
                        // the next output row. The source index runs on without gaps, because the
                        // read buffer holds exactly the rect's pixels.
                        destIndex += bounds.GetWidth();
                    }
                }

                return image;
            }

            private static int[] ReadPixels(ImageBase2 source, Bounds2 rect)
            {
                // Returns one ARGB int per pixel of rect. The copy loop consumes it as rect width
                // ints for each of rect height rows.
                return source.ReadArgb32Pixels(rect);
            }

            private void Initialize(IFrameHost host, int width, int height, int bitsPerPixel)
            {
                // The frame host is set first. The bits per pixel go into the metadata, where
                // GetBitsPerPixel, GetStride and GetPixelFormat read them.
                SetFrameHost(host);
                _width = width;
                _height = height;
                _metadata.SetBitsPerPixel(bitsPerPixel);
            }
        }
