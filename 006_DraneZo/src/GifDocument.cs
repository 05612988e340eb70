/*
 * Models a GIF image as a screen descriptor, an optional document color table and an ordered list
 * of blocks (frames, timing blocks, application blocks, terminators) that are written out in list
 * order. The two constructors attach each child element with akus(this). The private one also
 * reads a comment payload out of a matching application block, and WriteContent rebuilds that
 * block from ajqt before writing. Editing methods take the dvem lock, bracket their work with
 * dvfb/dvfc, and reset elementsCache whenever the block list changes. Color operations rewrite
 * palettes rather than pixel indices: a frame with its own table gets its own result, and frames
 * without one share the document table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class GifDocument : ImageContainerBase, IPixelSource, IRenderable, IParentNode
{
    /// <summary>
    /// Receives palette entries by ref so a filter can swap in a whole new array; colorTable is the
    /// table the entries were read from.
    /// </summary>
    private delegate void PixelFilter(ref int[] pixels, ColorTable colorTable);

    /// <summary>
    /// Holds the screen width and height, the packed color flags and the indexes read by the
    /// Get/Set accessors below; SetDimensions and OnColorTableChanged write into it.
    /// </summary>
    private ImageDescriptor descriptor;
    /// <summary>
    /// List order is file order: WriteContent emits blocks exactly in this sequence, so inserts and
    /// removals change the output layout.
    /// </summary>
    private List<IGifBlock> blocks;
    /// <summary>
    /// Frame that visibility, opacity, clip region, root container and the ParentForwarder calls
    /// delegate to; RemoveItem and ClearAll null it when that frame leaves the list.
    /// </summary>
    private GifFrame parent;
    /// <summary>
    /// When true, WriteContent writes byte 59 (0x3B, the GIF trailer) after the last block.
    /// </summary>
    private bool writeTrailer;
    /// <summary>
    /// Lazily built view of the GifElement entries in blocks; null means rebuild on the next
    /// GetElements call, so every change to blocks must null it.
    /// </summary>
    private GifElement[] elementsCache;

    /// <summary>
    /// Builds a document around one frame. The document table is chosen as follows: a supplied
    /// colorTable is used with its entry count; otherwise, if the frame has no table, a default
    /// from ColorTableFactory.cnps becomes the document table; otherwise the descriptor is packed
    /// with count 0 and the table flag off, and colorTable stays null. For example, a 16-entry
    /// table gives cnfm(16, true, sortFlag, colorResolution), and the built descriptor must report
    /// cnfk() == 16.
    /// </summary>
    public GifDocument(GifFrame imagePlacement, ColorTable colorTable, bool sortFlag, byte colorResolution, byte backgroundIndex, byte aspectRatio, bool writeTrailer)
    {
        this.blocks = new List<IGifBlock>();
        if (imagePlacement == null)
        {
            throw new ArgumentNullException("imagePlacement");
        }
        // A frame whose aktm() is already set is rejected, so one frame cannot be attached to two
        // documents.
        if (imagePlacement.aktm() != null)
        {
            throw new ArgumentException("The XImagePlacement instance is already added to an XImagePlacementCollection.", "imagePlacement");
        }
        ColorTable frameTable = imagePlacement.aktn();
        int colorCount = 0;
        byte packedFields;
        if (colorTable != null)
        {
            colorCount = colorTable.bqgr();
            packedFields = ImageDescriptor.cnfm(colorCount, true, sortFlag, colorResolution);
        }
        else if (frameTable == null)
        {
            frameTable = ColorTableFactory.cnps();
            int defaultCount = frameTable.bqgr();
            packedFields = ImageDescriptor.cnfm(defaultCount, true, false, 0);
            colorCount = defaultCount;
            colorTable = frameTable;
        }
        else
        {
            packedFields = ImageDescriptor.cnfm(0, false, false, 0);
        }
        ImageDescriptor screenDescriptor = new ImageDescriptor((ushort)imagePlacement.adiz(), (ushort)imagePlacement.adjb(), packedFields, backgroundIndex, aspectRatio);
        // Only checked when a document table exists (colorCount > 0); if the count packed by cnfm
        // does not read back as the same value from cnfk, construction fails before any state is
        // stored.
        if (screenDescriptor.cnfk() != colorCount && colorCount > 0)
        {
            throw new ImageStateException("Image in the collection has a bits per component value incompatible with this value.");
        }
        // The descriptor is stored before akto runs so that table updates find it in place.
        this.descriptor = screenDescriptor;
        this.blocks.Add(imagePlacement);
        // The frame is marked with akus(this) before it becomes the parent, which is the ownership
        // SetParent and RemoveItem later check through aktm().
        imagePlacement.akus(this);
        this.parent = imagePlacement;
        this.writeTrailer = writeTrailer;
        this.akto(colorTable);
        // Registers a forwarder so visibility, transform, layout and render requests are passed on
        // to the parent frame.
        this.ajsf(new GifDocument.ParentForwarder(this));
    }

    /// <summary>
    /// Rebuilds a document from parsed parts (see Create). Each GifElement is claimed with
    /// akus(this). An application block whose dctf() and three-byte dctd() match the keyed strings
    /// has its dcth() data decoded into the ajqt comment. Any exception during that decode is
    /// caught and ignored, leaving ajqt as it was.
    /// </summary>
    private GifDocument(ImageDescriptor descriptor, IGifBlock[] items, ColorTable colorTable, bool writeTrailer, GifFrame parent)
      : base(colorTable)
    {
        this.blocks = new List<IGifBlock>();
        this.descriptor = descriptor;
        foreach (IGifBlock item in items)
        {
            GifElement element = item as GifElement;
            if (element != null)
            {
                element.akus(this);
            }
            GifApplicationBlock applicationBlock = item as GifApplicationBlock;
            if (applicationBlock != null)
            {
                try
                {
                    byte[] authCode = applicationBlock.dctd();
                    // Only the first three bytes of the ASCII key are compared against the block's
                    // three-byte code.
                    byte[] buffer = Encoding.ASCII.GetBytes(MapKeyResolver.abnc(1271329508));
                    if (applicationBlock.dctf() == MapKeyResolver.abnc(1271329514) && authCode != null && authCode.Length == 3 && authCode[0] == buffer[0] && authCode[1] == buffer[1] && authCode[2] == buffer[2])
                    {
                        LzwDecoder decoder = new LzwDecoder(Encoding.UTF8);
                        MemoryStream memoryStream = new MemoryStream(applicationBlock.dcth());
                        try
                        {
                            // The LZW-decoded stream is read by DeflateReader, and the azpu()
                            // result becomes the document comment.
                            DeflateReader reader = new DeflateReader(decoder.ehni(memoryStream, applicationBlock.dcth().Length - 257));
                            this.ajqt = reader.azpu();
                        }
                        finally
                        {
                            ((IDisposable)memoryStream).Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        // All items, application blocks included, are kept in their parsed order; elementsCache is
        // still null here, so no reset is needed.
        this.blocks.AddRange(items);
        this.writeTrailer = writeTrailer;
        this.parent = parent;
        this.ajsf(new GifDocument.ParentForwarder(this));
    }

    public override ImageFormat Format()
    {
        return ImageFormat.Gif;
    }

    /// <summary>
    /// The same ajqt value drives UpdateCommentBlocks at write time, so a change here shows up in
    /// the next written file.
    /// </summary>
    public override TextPayload GetComment()
    {
        return this.ajqt;
    }

    /// <summary>
    /// Setting null means the next write drops any matching comment block and adds none.
    /// </summary>
    public override void SetComment(TextPayload value)
    {
        this.ajqt = value;
    }

    public bool GetWriteTrailer()
    {
        return this.writeTrailer;
    }

    public void SetWriteTrailer(bool value)
    {
        this.writeTrailer = value;
    }

    public bool HasLocalColorTable()
    {
        return this.descriptor.cnfg();
    }

    public void SetLocalColorTable(bool value)
    {
        this.descriptor.cnfh(value);
    }

    public byte GetColorDepth()
    {
        return this.descriptor.cnfi();
    }

    public void SetColorDepth(byte value)
    {
        this.descriptor.cnfj(value);
    }

    /// <summary>
    /// Counts only the GifElement entries returned by GetElements, not every block in the list.
    /// </summary>
    public override int GetChildCount()
    {
        if (this.GetElements() == null)
        {
            return 0;
        }
        return this.GetElements().Length;
    }

    /// <summary>
    /// Scans GetChildren once and caches the filtered array; later calls return the same array
    /// instance until a block-list change clears the cache.
    /// </summary>
    public override GifElement[] GetElements()
    {
        if (null != this.elementsCache)
        {
            return this.elementsCache;
        }
        List<GifElement> list = new List<GifElement>();
        foreach (IGifBlock item in this.GetChildren())
        {
            if (item is GifElement)
            {
                list.Add((GifElement)item);
            }
        }
        this.elementsCache = list.ToArray();
        return this.elementsCache;
    }

    /// <summary>
    /// The root container is the parent frame, so it is null after ClearAll or after the parent is
    /// removed.
    /// </summary>
    public override GifElement GetRootContainer()
    {
        return this.GetParent();
    }

    /// <summary>
    /// Returns a fresh array from ToChildArray, so callers can iterate it while the block list
    /// itself changes.
    /// </summary>
    public IGifBlock[] GetChildren()
    {
        return this.ToChildArray();
    }

    public GifFrame GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// Accepts null or a frame whose aktm() is this document; any other frame throws and parent
    /// stays unchanged.
    /// </summary>
    public void SetParent(GifFrame frame)
    {
        if (frame != null && (frame.aktm() == null || frame.aktm() != this))
        {
            throw new ImageStateException("Image placement cannot be set to XImagePlacementCollection that is not its parent");
        }
        this.parent = frame;
    }

    /// <summary>
    /// Falls back to ColorPalette.cdww() unless a document table exists and cneu() is a valid index
    /// into it. With a 4-entry table, cneu() == 3 returns amho(3), while cneu() == 4 returns the
    /// fallback.
    /// </summary>
    public override ColorPalette GetColorTable()
    {
        ColorPalette result = ColorPalette.cdww();
        if (this.aktn() != null && this.descriptor.cneu() < this.aktn().bqgr())
        {
            result = this.aktn().amho(this.descriptor.cneu());
        }
        return result;
    }

    /// <summary>
    /// Stores the table index that bqgv reports for value, truncated to a byte; it does nothing
    /// when there is no document table.
    /// </summary>
    public override void SetColorTable(ColorPalette value)
    {
        if (this.aktn() != null)
        {
            this.descriptor.cnev((byte)this.aktn().bqgv(value));
        }
    }

    public byte GetFrameIndex()
    {
        return this.descriptor.cneu();
    }

    public void SetFrameIndex(byte value)
    {
        this.descriptor.cnev(value);
    }

    public byte GetDisposalMethod()
    {
        return this.descriptor.cnfc();
    }

    public void SetDisposalMethod(byte value)
    {
        this.descriptor.cnfd(value);
    }

    /// <summary>
    /// Returns false when there is no parent; otherwise it reports the parent's visibility.
    /// </summary>
    public override bool IsVisible()
    {
        if (this.parent == null)
        {
            return false;
        }
        return this.parent.IsVisible();
    }

    /// <summary>
    /// Forwards to the parent frame, which must be set.
    /// </summary>
    public override void SetVisible(bool value)
    {
        this.parent.SetVisible(value);
    }

    public override ColorPalette GetClipRegion()
    {
        return this.parent.GetClipRegion();
    }

    /// <summary>
    /// An in-range entry equal to ColorPalette.cdww() is reported as no color table, because this
    /// compares values and not whether a table exists.
    /// </summary>
    public override bool HasColorTable()
    {
        return this.GetColorTable() != ColorPalette.cdww();
    }

    /// <summary>
    /// Uses the base value when detached, otherwise the parent frame's opacity.
    /// </summary>
    public override float GetOpacity()
    {
        if (this.parent == null)
        {
            return base.GetOpacity();
        }
        return this.parent.GetOpacity();
    }

    /// <summary>
    /// A document has no brush: the getter returns null and the setter always throws.
    /// </summary>
    public override Brush GetBrush()
    {
        return null;
    }

    public override void SetBrush(Brush value)
    {
        throw new NotSupportedException("This operation is not supported for XImage");
    }

    /// <summary>
    /// True as soon as any child frame reports a nested group; otherwise the base result decides.
    /// </summary>
    internal override bool ContainsNestedGroup()
    {
        IGifBlock[] array = this.GetChildren();
        foreach (IGifBlock obj in array)
        {
            GifFrame frame = obj as GifFrame;
            if (frame != null && frame.ContainsNestedGroup())
            {
                return true;
            }
        }
        return base.ContainsNestedGroup();
    }

    internal IGifBlock[] ToChildArray()
    {
        return this.blocks.ToArray();
    }

    /// <summary>
    /// Detached documents are never nested; otherwise the parent frame decides through its
    /// IParentNode implementation.
    /// </summary>
    public bool IsNestedInGroup()
    {
        GifFrame frame = this.GetParent();
        if (frame != null)
        {
            IParentNode node = frame;
            return node.IsNestedInGroup();
        }
        return false;
    }

    /// <summary>
    /// Goes through AddChild, so the new frame is added under the lock and claimed with akus(this).
    /// </summary>
    public void AddBitmap(Bitmap image)
    {
        if (image == null)
        {
            throw new ArgumentNullException("image");
        }
        this.AddChild(new GifFrame(image));
    }

    /// <summary>
    /// Scales every frame's size and offset by the ratio of the new to the current document size,
    /// truncating each result. For example, going from 100 to 50 wide, a frame 33 wide at offset 10
    /// becomes 16 wide at offset 5. The document size is then set to the requested values.
    /// </summary>
    public override void ResizeWithFilter(int newWidth, int newHeight, ResizeFilter interpolationMode)
    {
        this.choz();
        double scaleWidth = (double)newWidth / this.adiz();
        double scaleHeight = (double)newHeight / this.adjb();
        GifElement[] array = this.GetElements();
        foreach (GifElement element in array)
        {
            GifFrame frame = element as GifFrame;
            if (frame != null)
            {
                frame.akuj((int)(frame.adiz() * scaleWidth), (int)(frame.adjb() * scaleHeight), interpolationMode);
                frame.bpyy((ushort)(frame.bpyx() * scaleWidth));
                frame.bpza((ushort)(frame.bpyz() * scaleHeight));
            }
        }
        this.SetDimensions(newWidth, newHeight);
    }

    /// <summary>
    /// Under the dvem lock, each frame first receives the page and the acts() bounds through bpzt
    /// and is then rendered. Afterwards the document size is reset from the root container, so a
    /// parent frame must exist.
    /// </summary>
    public override void Render(Painter pageDimensions)
    {
        lock (this.dvem)
        {
            // ShouldBypassLock decides the flag passed to both dvfb and dvfc, so the two calls
            // always match.
            bool bypassLock = this.ShouldBypassLock(GifElement.ElementFlag.Render);
            try
            {
                this.dvfb(bypassLock);
                this.choz();
                CanvasState imagesBounds = this.acts();
                GifElement[] array = this.GetElements();
                foreach (GifElement element in array)
                {
                    GifFrame frame = element as GifFrame;
                    if (frame != null)
                    {
                        frame.bpzt(pageDimensions, imagesBounds);
                        frame.Render(pageDimensions);
                    }
                }
                this.SetDimensions(this.GetRootContainer().adiz(), this.GetRootContainer().adjb());
            }
            finally
            {
                this.dvfc(bypassLock);
            }
        }
    }

    public override void InitializeChild(RenderTarget yCropLocation, int height, ColorTable defDeviceColorSpace)
    {
        base.InitializeChild(yCropLocation, height, defDeviceColorSpace);
    }

    /// <summary>
    /// Crops to imageRect, which must be non-empty, have no negative component and lie inside
    /// aktl(). Frames are visited last to first. A frame that overlaps the rectangle is cropped to
    /// the overlap in its own coordinates and shifted by the crop origin. A frame that does not
    /// overlap is removed together with its bpzg() timing block, and that block's amic() value is
    /// added to the nearest earlier frame's block. Any failure is rethrown wrapped as
    /// ImageProcessingException.
    /// </summary>
    public override void ApplyClipRegion(Bounds imageRect)
    {
        lock (this.dvem)
        {
            bool bypassLock = this.ShouldBypassLock(GifElement.ElementFlag.Crop);
            try
            {
                this.dvfb(bypassLock);
                this.choz();
                if (imageRect.bfgf() || imageRect.bffp() < 0 || imageRect.bffr() < 0 || imageRect.bfft() < 0 || imageRect.bffv() < 0)
                {
                    throw new ArgumentException("Incorrect image rectangle", "imageRect");
                }
                Bounds imagesRect = this.aktl();
                if (!imagesRect.bfgp(imageRect))
                {
                    throw new ArgumentException("Image rectangle must be inside image area rectangle", "imageRect");
                }
                GifElement[] array = this.GetElements();
                bool removed = false;
                if (array.Length == 0)
                {
                    // With no elements the method returns before the document size is updated; the
                    // finally still runs dvfc.
                    return;
                }
                ushort offsetX = (ushort)imageRect.bffx();
                ushort offsetY = (ushort)imageRect.bffz();
                for (int i = array.Length - 1; i >= 0; i--)
                {
                    GifFrame frame = array[i] as GifFrame;
                    if (frame != null)
                    {
                        try
                        {
                            Bounds intersection = Bounds.bfgm(imageRect, new Bounds(frame.bpyx(), frame.bpyz(), frame.adiz(), frame.adjb()));
                            if (!intersection.bfgf())
                            {
                                // Moves the overlap from document coordinates into the frame's own
                                // coordinates before the frame crops itself.
                                intersection.bfgr(-frame.bpyx(), -frame.bpyz());
                                frame.ApplyClipRegion(intersection);
                                // Offsets are shifted left/up by the crop origin and clamped at
                                // zero: offset 30 with crop x 10 becomes 20, and offset 5 becomes
                                // 0.
                                if (frame.bpyx() > offsetX)
                                {
                                    frame.bpyy((ushort)(frame.bpyx() - offsetX));
                                }
                                else
                                {
                                    frame.bpyy(0);
                                }
                                if (frame.bpyz() > offsetY)
                                {
                                    frame.bpza((ushort)(frame.bpyz() - offsetY));
                                }
                                else
                                {
                                    frame.bpza(0);
                                }
                            }
                            else
                            {
                                TimingBlock imageArea = frame.bpzg();
                                ushort widthToMove = imageArea.amic();
                                // The frame and its timing block both leave the list; RemoveItem
                                // checks ownership of each and clears elementsCache.
                                this.RemoveItem(frame);
                                this.RemoveItem(imageArea);
                                removed = true;
                                GifFrame previousFrame = null;
                                // Searches the original array snapshot, which is unaffected by the
                                // removals, for the closest GifFrame before index i.
                                for (int j = i - 1; j >= 0; j--)
                                {
                                    previousFrame = array[j] as GifFrame;
                                    if (previousFrame != null)
                                    {
                                        break;
                                    }
                                }
                                if (previousFrame != null)
                                {
                                    TimingBlock previousArea = previousFrame.bpzg();
                                    // Carries the removed block's amic() value over to the
                                    // previous frame's block, truncated to ushort.
                                    previousArea.amid((ushort)(previousArea.amic() + widthToMove));
                                }
                            }
                        }
                        catch (Exception inner)
                        {
                            // The message names the index in the element array of the frame being
                            // processed.
                            throw new ImageProcessingException("Exception has occured while cropping image placement " + i.ToString(), inner);
                        }
                    }
                }
                if (removed)
                {
                    this.elementsCache = null;
                }
                // The document size becomes the crop rectangle's width and height.
                this.SetDimensions(imageRect.bfft(), imageRect.bffv());
            }
            catch (Exception inner2)
            {
                throw new ImageProcessingException("Image crop error. See inner exception for details.", inner2);
            }
            finally
            {
                this.dvfc(bypassLock);
            }
        }
    }

    public override void SetSpeed(float degrees)
    {
        base.SetSpeed(degrees);
    }

    public override void ApplyEffect(Bounds cropRect, EffectOptions color)
    {
        base.ApplyEffect(cropRect, color);
    }

    public override void ResizeWithSampler(int newWidth, int newHeight, ResizeSampler inter)
    {
        base.ResizeWithSampler(newWidth, newHeight, inter);
    }

    /// <summary>
    /// base.Rotate runs before dvfb. Only the document table is transformed, via PixelMath.bugf
    /// with newRotation, and reinstalled as a PixelBuffer; frames' own tables are left as they are.
    /// </summary>
    public override void Rotate(int newRotation)
    {
        lock (this.dvem)
        {
            base.Rotate(newRotation);
            try
            {
                this.dvfb(true);
                this.choz();
                if (this.aktn() != null)
                {
                    int[] decodeArray = this.aktn().bqgs();
                    PixelMath.bugf(decodeArray, newRotation);
                    this.akto(new PixelBuffer(decodeArray));
                }
            }
            finally
            {
                this.dvfc(true);
            }
        }
    }

    /// <summary>
    /// Transforms each frame's palette with PixelMath.bugg, using the frame's table or else the
    /// document table. A frame with its own table gets the new table, and its pixels are remapped
    /// entry by entry through PixelSink.cgbq. Among frames without a table, only the first replaces
    /// the document table and has its pixels remapped; later ones are left as they are.
    /// </summary>
    public override void Scale(float newDegree)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb(true);
                this.choz();
                // Counts visited frames so a failure message can say which frame failed.
                int nameCounter = 0;
                bool defColorSpaceCreated = false;
                foreach (IGifBlock item in this.blocks)
                {
                    GifFrame imagePlacement = item as GifFrame;
                    if (imagePlacement != null)
                    {
                        try
                        {
                            PixelSink image = new PixelSink((Bitmap)imagePlacement);
                            try
                            {
                                ColorTable colorSpace = imagePlacement.aktn() != null ? imagePlacement.aktn() : this.aktn();
                                int[] decodeArray = colorSpace.bqgs();
                                PixelMath.bugg(decodeArray, newDegree);
                                PixelBuffer newColorSpace = new PixelBuffer(decodeArray);
                                if (imagePlacement.aktn() != null)
                                {
                                    imagePlacement.akto(newColorSpace);
                                    // The lambda captures the old and new tables of this
                                    // iteration; cgbq applies RemapColors to the sink's pixels.
                                    image.cgbq((region, pixels) => GifDocument.RemapColors(colorSpace, newColorSpace, pixels));
                                }
                                else if (!defColorSpaceCreated)
                                {
                                    this.akto(newColorSpace);
                                    image.cgbq((region, pixels) => GifDocument.RemapColors(colorSpace, newColorSpace, pixels));
                                    defColorSpaceCreated = true;
                                }
                            }
                            finally
                            {
                                ((IDisposable)image).Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new ImageProcessingException("Image inversion error, image number: " + nameCounter.ToString(), ex);
                        }
                        nameCounter++;
                    }
                }
            }
            finally
            {
                this.dvfc(true);
            }
        }
    }

    /// <summary>
    /// Follows the same steps as Scale, but the palette transform is PixelMath.buge with the r, g
    /// and b arguments.
    /// </summary>
    public override void ColorAdjust(float r, float g, float b)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb(true);
                this.choz();
                int nameCounter = 0;
                bool defColorSpaceCreated = false;
                foreach (IGifBlock item in this.blocks)
                {
                    GifFrame imagePlacement = item as GifFrame;
                    if (imagePlacement != null)
                    {
                        try
                        {
                            PixelSink image = new PixelSink((Bitmap)imagePlacement);
                            try
                            {
                                ColorTable colorSpace = imagePlacement.aktn() != null ? imagePlacement.aktn() : this.aktn();
                                int[] decodeArray = colorSpace.bqgs();
                                PixelMath.buge(decodeArray, r, g, b);
                                PixelBuffer newColorSpace = new PixelBuffer(decodeArray);
                                if (imagePlacement.aktn() != null)
                                {
                                    imagePlacement.akto(newColorSpace);
                                    image.cgbq((region, pixels) => GifDocument.RemapColors(colorSpace, newColorSpace, pixels));
                                }
                                else if (!defColorSpaceCreated)
                                {
                                    this.akto(newColorSpace);
                                    image.cgbq((region, pixels) => GifDocument.RemapColors(colorSpace, newColorSpace, pixels));
                                    defColorSpaceCreated = true;
                                }
                            }
                            finally
                            {
                                ((IDisposable)image).Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new ImageProcessingException("Image inversion error, image number: " + nameCounter.ToString(), ex);
                        }
                        nameCounter++;
                    }
                }
            }
            finally
            {
                this.dvfc(true);
            }
        }
    }

    /// <summary>
    /// Converts every affected palette to gray with ApplyLumaGrayscale; the error message prefix
    /// comes from MapKeyResolver.
    /// </summary>
    public override void ApplyGrayscale()
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.ApplyPixelFilter(GifDocument.ApplyLumaGrayscale, MapKeyResolver.abnc(1271286317));
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    /// <summary>
    /// The lambda captures threshold so the instance method fits the PixelFilter shape; it changes
    /// the array in place and never replaces it.
    /// </summary>
    public override void ApplyThreshold(byte threshold)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.ApplyPixelFilter((ref int[] pixels, ColorTable colorTable) => this.ApplyLumaThreshold(pixels, threshold), "Reducing bits per pixel error, image number: ");
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    /// <summary>
    /// Same pass as ApplyThreshold, but each palette's threshold is computed from its own entries.
    /// </summary>
    public override void ApplyAutoThreshold()
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.ApplyPixelFilter(this.AutoThresholdFilter, "Image grayscaling error, image number: ");
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    /// <summary>
    /// Runs a BlurOperation over aktl() with value through Renderer.dixa. CorrectColors is
    /// registered as its callback through gkoi, and the operation is disposed even when rendering
    /// throws.
    /// </summary>
    public override void ApplyFilter(double value)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb(true);
                BlurOperation operation = new BlurOperation((Bitmap)this, this.aktl(), value);
                try
                {
                    operation.gkoi(new FilterCallback(this.CorrectColors));
                    Renderer.dixa(this, this.aktl(), operation);
                }
                finally
                {
                    ((IDisposable)operation).Dispose();
                }
            }
            finally
            {
                this.dvfc(true);
            }
        }
    }

    /// <summary>
    /// The public entry points below wrap the internal list edits in the dvem lock and a dvfb/dvfc
    /// pair.
    /// </summary>
    public void RemoveTransparentBlocks()
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.CollectTransparentBlocks();
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    public void ClearChildren()
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.ClearAll();
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    public void InsertChild(int index, IGifBlock item)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.InsertItem(index, item);
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    public void AddChild(IGifBlock item)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.AddItem(item);
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    public void RemoveChild(IGifBlock item)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.RemoveItem(item);
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    /// <summary>
    /// Unlike ResizeWithFilter, this rounds to nearest and leaves frame offsets alone: with scale
    /// 0.5, a width of 33 becomes (int)(16.5 + 0.5) = 17. The descriptor size is set directly
    /// afterwards.
    /// </summary>
    public void ResizeChildren(int newWidth, int newHeight, ResizeFilter interpolationMode)
    {
        lock (this.dvem)
        {
            try
            {
                this.dvfb();
                this.choz();
                double scaleWidth = (double)newWidth / this.adiz();
                double scaleHeight = (double)newHeight / this.adjb();
                foreach (IGifBlock item in this.blocks)
                {
                    GifFrame frame = item as GifFrame;
                    if (frame != null)
                    {
                        int width = (int)(scaleWidth * frame.adiz() + 0.5);
                        int height = (int)(scaleHeight * frame.adjb() + 0.5);
                        frame.akuj(width, height, interpolationMode);
                    }
                }
                this.descriptor.cnez((ushort)newWidth);
                this.descriptor.cnfb((ushort)newHeight);
            }
            finally
            {
                this.dvfc();
            }
        }
    }

    /// <summary>
    /// For each TimingBlock, later TimingBlocks found before the next GifFrame or ImageTerminator
    /// are marked for removal, so only the first of a run survives. For example, [T, T, T, F] keeps
    /// index 0 and drops 1 and 2. Other block types in between are kept. A run not closed by a
    /// frame or terminator is kept, and the scan stops there.
    /// </summary>
    internal void CollectTransparentBlocks()
    {
        this.choz();
        this.elementsCache = null;
        List<int> list = new List<int>();
        for (int i = 0; i < this.blocks.Count; i++)
        {
            if (this.blocks[i] is TimingBlock)
            {
                List<int> pending = new List<int>();
                int next;
                for (next = i + 1; next < this.blocks.Count; next++)
                {
                    IGifBlock block = this.blocks[next];
                    if (block is TimingBlock)
                    {
                        pending.Add(next);
                    }
                    else if (block is GifFrame || block is ImageTerminator)
                    {
                        list.AddRange(pending);
                        // Resumes scanning after the closing frame or terminator; the loop
                        // increment moves past it.
                        i = next;
                        break;
                    }
                }
                if (next == this.blocks.Count)
                {
                    break;
                }
            }
        }
        // Removes in descending index order so earlier indices stay valid; removed elements are
        // released with akus(null).
        for (int num = list.Count - 1; num >= 0; num--)
        {
            int index = list[num];
            GifElement element = this.blocks[index] as GifElement;
            if (element != null)
            {
                element.akus(null);
            }
            this.blocks.RemoveAt(index);
        }
    }

    /// <summary>
    /// Also clears parent, so IsVisible then returns false and GetRootContainer returns null.
    /// </summary>
    internal void ClearAll()
    {
        this.choz();
        this.blocks.Clear();
        this.elementsCache = null;
        this.parent = null;
    }

    /// <summary>
    /// Rejects null and elements owned by another document; an element already owned by this one
    /// passes, and List.Insert then adds a second entry for it.
    /// </summary>
    internal void InsertItem(int index, IGifBlock item)
    {
        this.choz();
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }
        GifElement element = item as GifElement;
        if (element != null && element.aktm() != null && element.aktm() != this)
        {
            throw new ArgumentOutOfRangeException("item", "Specified XBaseImage has wrong parent.");
        }
        this.blocks.Insert(index, item);
        this.elementsCache = null;
        if (element != null)
        {
            element.akus(this);
        }
    }

    /// <summary>
    /// Same rules as InsertItem, but the item is appended at the end of the list.
    /// </summary>
    private void AddItem(IGifBlock item)
    {
        this.choz();
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }
        GifElement element = item as GifElement;
        if (element != null && element.aktm() != null && element.aktm() != this)
        {
            throw new ArgumentOutOfRangeException("item", "Specified XBaseImage has wrong parent.");
        }
        this.blocks.Add(item);
        this.elementsCache = null;
        if (element != null)
        {
            element.akus(this);
        }
    }

    /// <summary>
    /// A GifElement must be owned by this document or the call throws; a non-element is removed
    /// without checks. List.Remove drops only the first occurrence, and clearing parent applies
    /// when the removed item was the parent frame.
    /// </summary>
    private void RemoveItem(IGifBlock item)
    {
        this.choz();
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }
        GifElement element = item as GifElement;
        if (element != null && element.aktm() != this)
        {
            throw new ArgumentOutOfRangeException("item", "Specified XBaseImage has wrong parent.");
        }
        this.blocks.Remove(item);
        this.elementsCache = null;
        if (element != null)
        {
            element.akus(null);
        }
        if (object.ReferenceEquals(this.parent, item))
        {
            this.parent = null;
        }
    }

    /// <summary>
    /// Drops every application block matching the keyed identifier and code, then appends a fresh
    /// one at the end holding ajqt's btww() text encoded as UTF-8. Because WriteContent calls this,
    /// writing changes the block list, but repeated writes still leave only one such block.
    /// </summary>
    private void UpdateCommentBlocks()
    {
        List<IGifBlock> list = new List<IGifBlock>();
        byte[] bytes = Encoding.ASCII.GetBytes(MapKeyResolver.abnc(1271329508));
        foreach (IGifBlock item in this.blocks)
        {
            GifApplicationBlock applicationBlock = item as GifApplicationBlock;
            if (applicationBlock != null)
            {
                byte[] authCode = applicationBlock.dctd();
                if (applicationBlock.dctf() == MapKeyResolver.abnc(1271329514) && authCode.Length == 3 && authCode[0] == bytes[0] && authCode[1] == bytes[1] && authCode[2] == bytes[2])
                {
                    list.Add(applicationBlock);
                }
            }
        }
        foreach (IGifBlock item2 in list)
        {
            this.RemoveItem(item2);
        }
        if (this.ajqt != null)
        {
            string text = this.ajqt.btww();
            byte[] data = Encoding.UTF8.GetBytes(text);
            GifApplicationBlock commentBlock = new GifApplicationBlock();
            commentBlock.dctg(MapKeyResolver.abnc(1271329514));
            commentBlock.dcte(bytes);
            commentBlock.dcti(data);
            this.AddItem(commentBlock);
        }
    }

    /// <summary>
    /// Computes BT.709 luma from the red, green and blue bytes and sets all three channels to 255
    /// above the threshold and to 0 otherwise, keeping the alpha byte. For example, 0xFF808080
    /// gives luma 128; with threshold 127 it becomes 0xFFFFFFFF.
    /// </summary>
    private void ApplyLumaThreshold(int[] pixels, byte threshold)
    {
        for (int i = 0; i < pixels.Length; i++)
        {
            int pixel = pixels[i];
            byte luma = (byte)(0.2126 * (pixel >> 16 & 255) + 0.7152 * (pixel >> 8 & 255) + 0.0722 * (pixel & 255));
            if (luma > threshold)
            {
                luma = 255;
            }
            else
            {
                luma = 0;
            }
            pixels[i] = (pixel & -16777216) | (luma << 16) | (luma << 8) | luma;
        }
    }

    /// <summary>
    /// Applies filter to palettes, not pixel indices. A frame with its own table gets its filtered
    /// table back. The first frame without one filters and replaces the document table, and later
    /// frames without one are skipped. Failures are wrapped with message and the count of frames
    /// handled so far.
    /// </summary>
    private void ApplyPixelFilter(PixelFilter filter, string message)
    {
        if (filter == null)
        {
            return;
        }
        this.choz();
        int num = 0;
        bool flag = false;
        foreach (IGifBlock item in this.blocks)
        {
            GifFrame imagePlacement = item as GifFrame;
            if (imagePlacement != null && (imagePlacement.aktn() != null || !flag))
            {
                try
                {
                    int[] decodeArray;
                    ColorTable colorSpace;
                    if (imagePlacement.aktn() != null)
                    {
                        decodeArray = imagePlacement.aktn().bqgs();
                        colorSpace = imagePlacement.aktn();
                    }
                    else
                    {
                        decodeArray = this.aktn().bqgs();
                        colorSpace = this.aktn();
                    }
                    filter(ref decodeArray, colorSpace);
                    if (imagePlacement.aktn() != null)
                    {
                        imagePlacement.akto(new PixelBuffer(decodeArray));
                    }
                    else
                    {
                        this.akto(new PixelBuffer(decodeArray));
                        flag = true;
                    }
                }
                catch (Exception innerException)
                {
                    throw new ImageProcessingException(message + "image number: " + num.ToString(), innerException);
                }
                num++;
            }
        }
    }

    /// <summary>
    /// Rotate, Resize and ColorAdjust always bypass; other flags defer to the base class.
    /// </summary>
    protected override bool ShouldBypassLock(GifElement.ElementFlag flag)
    {
        if (flag == GifElement.ElementFlag.Rotate || flag == GifElement.ElementFlag.Resize || flag == GifElement.ElementFlag.ColorAdjust)
        {
            return true;
        }
        return base.ShouldBypassLock(flag);
    }

    /// <summary>
    /// Writes in this order: the descriptor, the document table if any, then every block after the
    /// comment block is refreshed, then the optional trailer, then akkc(amjd()). The writer goes to
    /// the pool's aiph in the inner finally and is disposed in the outer one, so both run even if
    /// writing throws.
    /// </summary>
    protected override void WriteContent(Stream stream)
    {
        this.choz();
        this.ajue();
        GifWriter writer = new GifWriter(stream);
        try
        {
            try
            {
                this.descriptor.cnfo(writer);
                if (this.aktn() != null)
                {
                    ColorTableWriter.fwmw(writer, this.aktn());
                }
                this.UpdateCommentBlocks();
                foreach (IGifBlock item in this.blocks)
                {
                    item.addj(writer.bysm());
                }
                if (this.writeTrailer)
                {
                    writer.domt(59);
                }
                writer.akkc(writer.amjd());
            }
            finally
            {
                ((ObjectPool)ObjectPool.aipd()).aiph(writer);
            }
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
    }

    /// <summary>
    /// Takes the new size from the parent frame after base scaling, so a parent must be set.
    /// </summary>
    public override void UpdateScale(float x, bool relative, ColorPalette unit)
    {
        base.UpdateScale(x, relative, unit);
        this.SetDimensions(this.parent.adiz(), this.parent.adjb());
    }

    /// <summary>
    /// Values are cast to ushort, so sizes above 65535 wrap; for example, 70000 becomes 4464.
    /// </summary>
    protected override void SetDimensions(int newWidth, int newHeight)
    {
        this.descriptor.cnez((ushort)newWidth);
        this.descriptor.cnfb((ushort)newHeight);
    }

    /// <summary>
    /// Only tables with 2, 4, 8, 16, 32, 64, 128 or 256 entries are accepted, for example 3 or 512
    /// throw; a null table is allowed.
    /// </summary>
    protected override void ValidateColorDepth(ColorTable oldTable, ColorTable newTable)
    {
        if (newTable != null && newTable.bqgr() != 2 && newTable.bqgr() != 4 && newTable.bqgr() != 8 && newTable.bqgr() != 16 && newTable.bqgr() != 32 && newTable.bqgr() != 64 && newTable.bqgr() != 128 && newTable.bqgr() != 256)
        {
            throw new ImageStateException("You can set the value of the decode array equal to 1 / (2 ^ x) only, where x is less than 9.");
        }
        base.ValidateColorDepth(oldTable, newTable);
    }

    protected override void OnColorTableChanged(ColorTable oldTable, ColorTable newTable)
    {
        // The descriptor takes its color fields from the new table before the base class handles
        // the change.
        this.descriptor.cnfn(newTable);
        base.OnColorTableChanged(oldTable, newTable);
    }

    internal static GifDocument Create(ImageDescriptor descriptor, IGifBlock[] items, ColorTable colorTable, bool writeTrailer, GifFrame parent)
    {
        return new GifDocument(descriptor, items, colorTable, writeTrailer, parent);
    }

    /// <summary>
    /// Replaces each pixel with the target entry at the index that bqgv finds for it in the source
    /// table; for example, a pixel matching source entry 5 becomes target entry 5.
    /// </summary>
    private static void RemapColors(ColorTable sourceTable, ColorTable targetTable, int[] pixels)
    {
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = targetTable.bqgs()[sourceTable.bqgv(pixels[i])];
        }
    }

    /// <summary>
    /// PixelMath.bugh picks the threshold from this palette alone, wrapped as a one-row jagged
    /// array.
    /// </summary>
    private void AutoThresholdFilter(ref int[] pixels, ColorTable colorTable)
    {
        byte threshold = PixelMath.bugh(new int[][] { pixels });
        this.ApplyLumaThreshold(pixels, threshold);
    }

    private void CorrectColors()
    {
        this.ApplyPixelFilter(this.ColorCorrectionFilter, "Image color correction error, image number: ");
    }

    /// <summary>
    /// For a non-null table, swaps in a ColorTableFactory.cnpp table, passes it to ajsl with a
    /// default RenderTarget and aktk(), and returns its entries as the new palette; a null table
    /// leaves pixels as they were.
    /// </summary>
    private void ColorCorrectionFilter(ref int[] pixels, ColorTable colorTable)
    {
        if (colorTable != null)
        {
            colorTable = ColorTableFactory.cnpp();
            this.ajsl(default(RenderTarget), this.aktk(), colorTable);
            pixels = colorTable.bqgs();
        }
    }

    /// <summary>
    /// Same BT.709 luma as ApplyLumaThreshold, but the luma is written to all three channels
    /// unchanged; the alpha byte is kept.
    /// </summary>
    private static void ApplyLumaGrayscale(ref int[] pixels, ColorTable colorTable)
    {
        for (int i = 0; i < pixels.Length; i++)
        {
            int pixel = pixels[i];
            byte luma = (byte)(0.2126 * (pixel >> 16 & 255) + 0.7152 * (pixel >> 8 & 255) + 0.0722 * (pixel & 255));
            pixels[i] = (pixel & -16777216) | (luma << 16) | (luma << 8) | luma;
        }
    }

    /// <summary>
    /// Reads owner.parent on each call, so forwarding follows later SetParent or RemoveItem
    /// changes; only ForwardLayout turns a missing parent into an ImageStateException.
    /// </summary>
    private sealed class ParentForwarder : ElementHandler, IParentLink
    {
        private readonly GifDocument owner;

        public ParentForwarder(GifDocument owner)
        {
            this.owner = owner;
        }

        public bool IsParentVisible()
        {
            return this.owner.parent.IsParentVisible();
        }

        public Transform GetParentTransform()
        {
            return this.owner.parent.GetParentTransform();
        }

        public void ForwardLayout(Bounds bounds, LayoutOptions options)
        {
            if (this.owner.parent == null)
            {
                throw new ImageStateException("The method or operation is not implemented.");
            }
            this.owner.parent.ForwardLayout(bounds, options);
        }

        public void ForwardRender(Bounds bounds, Transform transform, RenderOptions options)
        {
            this.owner.parent.ForwardRender(bounds, transform, options);
        }
    }
}
