/*
 * Layers off-screen 32-bit ARGB bitmaps over a base bitmap and blends them back using GDI+ and
 * per-pixel arithmetic. BeginLayer pushes a source and a frame backed by a pooled or new bitmap
 * the size of the base. GetGraphicsFor hands out either the top frame's Graphics or, for
 * non-Normal modes inside a region or while blending is enabled, a shared blend buffer.
 * AddRectToFrame and BeginRegion record dirty rectangles per frame; EndLayer or EndRegion then
 * calls CompositeLayers, which wraps every frame in a LockedLayer and passes clamped pixel bounds
 * to a scanline renderer. Begin and end calls must nest in LIFO order, and bitmaps from popped
 * layers return to pools that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

internal sealed partial class LayerCompositor : IDisposable
{
    /// <summary>
    /// Source of the rendering settings, transform and clip that CreateGraphics copies into every
    /// layer and blend Graphics, and ApplyClip also sets its clip directly. Dispose disposes it, so
    /// the compositor owns the Graphics passed to its constructor.
    /// </summary>
    private readonly Graphics baseGraphics;
    /// <summary>
    /// Its width, height and resolution size every layer and blend bitmap, and its width and height
    /// clamp the pixel loops in BlendLayerPixels and CompositeLayers. Because it is readonly,
    /// pooled bitmaps keep matching its size when reused.
    /// </summary>
    private readonly Bitmap baseBitmap;
    /// <summary>
    /// Colour for the next ClearGraphics call. ClearGraphics resets it to Transparent after one
    /// use, so a colour set by BeginLayerWithColor reaches only the bitmap rented for that layer.
    /// EnsureBlendCleared also reads it but does not reset it.
    /// </summary>
    private Color clearColor;
    /// <summary>
    /// Shared blend buffer pair, created together on first need by EnsureBlendBuffer and kept until
    /// Dispose; every layer drawing in a blend mode goes to this one bitmap.
    /// </summary>
    private Graphics blendGraphics;
    private Bitmap blendBitmap;
    /// <summary>
    /// True between BeginRegion and EndRegion; while it is set, UsesBlendBuffer routes any mode
    /// other than Normal to the blend buffer.
    /// </summary>
    private bool regionActive;
    /// <summary>
    /// False means the blend buffer still holds old pixels and must be cleared before drawing.
    /// EnsureBlendCleared sets it, BeginRegion takes it from its prepared argument, and EndRegion
    /// composites the buffer only while it is true. EndRegion leaves it set, so the next clear
    /// waits for a BeginRegion with prepared false.
    /// </summary>
    private bool blendBufferReady;
    /// <summary>
    /// Kept equal to the last entry of frames by the constructor, BeginLayer and PopLayer. Its
    /// Graphics receives drawing when the blend buffer is not in use, and ClearGraphics copies its
    /// clip.
    /// </summary>
    private LayerFrame currentFrame;
    /// <summary>
    /// Frame whose bitmap CompositeLayers locks as a mask for MaskedScanlineRenderer;
    /// SetLayerSource and ReplaceLayer replace it.
    /// </summary>
    private LayerFrame pendingFrame;
    /// <summary>
    /// While true, GetPendingFrame returns null, so CompositeLayers renders without the pending
    /// mask even when one is stored.
    /// </summary>
    private bool pendingFrameEnabled;
    private bool blendEnabled;
    /// <summary>
    /// Clip assigned by SetClipRegion. clipApplied false means it has not yet been pushed to the
    /// Graphics objects; ApplyClip does that on the next GetGraphicsFor.
    /// </summary>
    private Region clipRegion;
    private bool clipApplied;
    /// <summary>
    /// With the DirtyRects bit set, AddRectToFrame, BeginRegion and EndRegion do nothing; with the
    /// Layers bit set, BeginLayer and PopLayer do nothing. The Layers bit must therefore hold the
    /// same value for a BeginLayer and its EndLayer, or layerSources and frames fall out of step.
    /// </summary>
    private SuspendFlags suspendFlags;
    /// <summary>
    /// Pixels per point along each axis, from the base bitmap's resolution divided by 72; for
    /// example, 144 dpi gives 2. They stay zero unless the GraphicsUnit constructor runs, and
    /// ScaleRect then turns every rectangle into (0, 0, 0, 0).
    /// </summary>
    private float scaleX;
    private float scaleY;
    /// <summary>
    /// Sources begun and not yet ended, newest on top. PopLayer checks the caller's source against
    /// the top entry, and CompositeLayers sizes its locked-layer array as this count plus one for
    /// the base frame.
    /// </summary>
    private Stack<ILayerSource> layerSources = new Stack<ILayerSource>();
    /// <summary>
    /// Index 0 holds the base frame created by the constructor, which has no source. Later entries
    /// are layer frames in the order they were begun, each with its own dirty rectangles.
    /// </summary>
    private List<LayerFrame> frames = new List<LayerFrame>();
    /// <summary>
    /// Rectangle of the current region after scaling and inflation. Empty means no region, so
    /// EnsureBlendCleared clears the whole buffer and EndRegion composites the whole bitmap.
    /// </summary>
    private RectangleF regionRect = RectangleF.Empty;
    /// <summary>
    /// Page unit given to every Graphics that CreateGraphics makes; it stays Display unless the
    /// three-argument constructor sets it.
    /// </summary>
    private GraphicsUnit pageUnit = GraphicsUnit.Display;
    /// <summary>
    /// Starts as all zeros, so the first UnionDirtyRect includes the origin: a union with (10, 10,
    /// 5, 5) gives (0, 0, 15, 15).
    /// </summary>
    private RectangleF dirtyRect = default(RectangleF);
    /// <summary>
    /// Exposed for callers to push and pop visibility entries; IsCurrentVisible reads only the top
    /// entry.
    /// </summary>
    private Stack<bool> visibilityStack = new Stack<bool>();
    /// <summary>
    /// Bitmaps released by PopLayer through ReturnBitmap; RentBitmap reuses them for layers begun
    /// without the pending pool.
    /// </summary>
    private Stack<Bitmap> bitmapPool = new Stack<Bitmap>();
    /// <summary>
    /// Bitmaps that FlushPendingFrame takes from pending frames. RentBitmap draws from here when
    /// BeginLayer is called with usePendingPool, as BeginLayerWithColor does.
    /// </summary>
    private Stack<Bitmap> pendingBitmapPool = new Stack<Bitmap>();

    /// <summary>
    /// The given pair becomes the base frame at index 0 of frames and the current frame. No source
    /// is pushed for it, so layerSources starts empty.
    /// </summary>
    public LayerCompositor(Bitmap bitmap, Graphics graphics)
    {
        baseBitmap = bitmap;
        baseGraphics = graphics;
        frames.Add(new LayerFrame(bitmap, graphics));
        currentFrame = GetTopFrame();
        clearColor = Color.Transparent;
    }

    /// <summary>
    /// Runs after the two-argument constructor and then derives the per-axis scale factors; a 96
    /// dpi axis gives 96 / 72 ≈ 1.333. With a null bitmap the factors stay zero.
    /// </summary>
    public LayerCompositor(Bitmap bitmap, Graphics graphics, GraphicsUnit unit) : this(bitmap, graphics)
    {
        pageUnit = unit;
        if (baseBitmap != null)
        {
            scaleX = baseBitmap.HorizontalResolution / 72f;
            scaleY = baseBitmap.VerticalResolution / 72f;
        }
    }

    public RectangleF GetDirtyRect()
    {
        return dirtyRect;
    }

    public void SetDirtyRect(RectangleF rect)
    {
        dirtyRect = rect;
    }

    public SuspendFlags GetSuspendFlags()
    {
        return suspendFlags;
    }

    public void SetSuspendFlags(SuspendFlags flags)
    {
        suspendFlags = flags;
    }

    public Stack<bool> GetVisibilityStack()
    {
        return visibilityStack;
    }

    /// <summary>
    /// Returns false on an empty stack instead of throwing, so with no entries pushed the current
    /// state reads as not visible.
    /// </summary>
    public bool IsCurrentVisible()
    {
        if (visibilityStack.Count == 0)
        {
            return false;
        }
        return visibilityStack.Peek();
    }

    /// <summary>
    /// Returns null while EnablePendingFrame is in effect, which hides the stored frame from
    /// CompositeLayers without discarding it. DisablePendingFrame makes it visible again.
    /// </summary>
    public LayerFrame GetPendingFrame()
    {
        if (pendingFrameEnabled)
        {
            return null;
        }
        return pendingFrame;
    }

    public void SetPendingFrame(LayerFrame frame)
    {
        pendingFrame = frame;
    }

    /// <summary>
    /// Only the pending frame's bitmap goes to pendingBitmapPool for later rent. pendingFrame
    /// itself stays set, and SetLayerSource and ReplaceLayer overwrite it right after calling this.
    /// </summary>
    public void FlushPendingFrame()
    {
        if (pendingFrame != null)
        {
            pendingBitmapPool.Push(pendingFrame.bitmap);
        }
    }

    public bool GetBlendEnabled()
    {
        return blendEnabled;
    }

    public void SetBlendEnabled(bool value)
    {
        blendEnabled = value;
    }

    /// <summary>
    /// ApplyClip picks the same target as the branches below, so when it applies a new clip, its
    /// Graphics is returned at once. Otherwise the blend buffer is created and cleared on demand,
    /// or the current frame's Graphics is returned.
    /// </summary>
    public Graphics GetGraphicsFor(BlendMode2 mode)
    {
        Graphics graphics = null;
        ApplyClip(ref graphics, mode);
        if (graphics != null)
        {
            return graphics;
        }
        if (UsesBlendBuffer(mode))
        {
            EnsureBlendBuffer();
            EnsureBlendCleared();
            return blendGraphics;
        }
        return currentFrame.graphics;
    }

    /// <summary>
    /// Does not create the blend buffer, so in a blend mode it returns null until GetGraphicsFor
    /// has created the buffer.
    /// </summary>
    public Bitmap GetBitmapFor(BlendMode2 mode)
    {
        if (UsesBlendBuffer(mode))
        {
            return blendBitmap;
        }
        return currentFrame.bitmap;
    }

    public Bitmap GetBaseBitmap()
    {
        return baseBitmap;
    }

    public Graphics GetBaseGraphics()
    {
        return baseGraphics;
    }

    /// <summary>
    /// RectangleF.Union covers both inputs including an empty rectangle's position; see the
    /// dirtyRect field for the effect of its zero start.
    /// </summary>
    public void UnionDirtyRect(RectangleF rect)
    {
        dirtyRect = RectangleF.Union(dirtyRect, rect);
    }

    /// <summary>
    /// Multiplies position and size by the per-axis factors; at factors of 2 and 2, (10, 20, 30,
    /// 40) becomes (20, 40, 60, 80).
    /// </summary>
    internal void ScaleRect(ref RectangleF rect)
    {
        rect = new RectangleF(rect.X * scaleX, rect.Y * scaleY, rect.Width * scaleX, rect.Height * scaleY);
    }

    /// <summary>
    /// Records a dirty rectangle on the top frame only, so only that layer's composite covers it.
    /// Inflation adds 5 on every side, turning (10, 10, 20, 20) into (5, 5, 30, 30). Scaling runs
    /// first, so the margin is 5 pixels rather than 5 scaled units.
    /// </summary>
    public void AddRectToFrame(RectangleF rect, bool inflate, bool scale)
    {
        if ((GetSuspendFlags() & SuspendFlags.DirtyRects) == 0)
        {
            if (scale)
            {
                ScaleRect(ref rect);
            }
            if (inflate)
            {
                rect.Inflate(5f, 5f);
            }
            LayerFrame frame = frames[frames.Count - 1];
            frame.dirtyRects.Add(rect);
        }
    }

    /// <summary>
    /// The rectangle is added to every frame, base included, so each enclosing layer's composite
    /// covers the region when that layer is popped. A prepared value of true marks the blend buffer
    /// as needing no clear for this region.
    /// </summary>
    public void BeginRegion(RectangleF rect, bool inflate, bool scale, bool prepared)
    {
        if ((GetSuspendFlags() & SuspendFlags.DirtyRects) == 0)
        {
            if (scale)
            {
                ScaleRect(ref rect);
            }
            if (inflate)
            {
                rect.Inflate(5f, 5f);
            }
            regionRect = rect;
            regionActive = true;
            blendBufferReady = prepared;
            for (int index = frames.Count - 1; index >= 0; index--)
            {
                LayerFrame frame = frames[index];
                frame.dirtyRects.Add(rect);
            }
        }
    }

    /// <summary>
    /// Composites the blend buffer into the top frame only when this mode used the buffer and the
    /// buffer was marked ready. regionRect is already scaled and inflated, and an Empty one falls
    /// back to the whole bitmap. The region state is reset even when nothing was composited.
    /// </summary>
    public void EndRegion(BlendOptions options)
    {
        if ((GetSuspendFlags() & SuspendFlags.DirtyRects) == 0)
        {
            if (UsesBlendBuffer(options.Mode) && blendBufferReady && blendBitmap != null)
            {
                CompositeLayers(false, options, blendBitmap, regionRect != RectangleF.Empty ? regionRect : new RectangleF(0f, 0f, (float)baseBitmap.Width, (float)baseBitmap.Height));
            }
            regionActive = false;
            regionRect = RectangleF.Empty;
        }
    }

    /// <summary>
    /// Ignores null and the Region instance already stored, compared by reference, so changing the
    /// stored object in place does not trigger a reapply. Any other region is held until ApplyClip
    /// runs on the next GetGraphicsFor.
    /// </summary>
    public void SetClipRegion(Region region)
    {
        if (region == null || (object)clipRegion == (object)region)
        {
            return;
        }
        clipRegion = region;
        clipApplied = false;
    }

    /// <summary>
    /// Copies one full stride from the row's address, Scan0 plus row times Stride. For a
    /// 100-pixel-wide 32-bit ARGB bitmap the stride is 400, so row 3 starts 1200 bytes in. The
    /// buffer must hold at least Stride bytes, and the row must lie inside the locked area.
    /// </summary>
    [SecuritySafeCritical]
    public static void CopyScanLineToBuffer(BitmapData data, byte[] buffer, int row)
    {
        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + row * data.Stride), buffer, 0, data.Stride);
    }

    /// <summary>
    /// Mirror of CopyScanLineToBuffer. It writes a whole stride back, so bytes outside the columns
    /// a caller changed are rewritten with the values that were read.
    /// </summary>
    [SecuritySafeCritical]
    public static void CopyBufferToScanLine(byte[] buffer, BitmapData data, int row)
    {
        Marshal.Copy(buffer, 0, new IntPtr(data.Scan0.ToInt64() + row * data.Stride), data.Stride);
    }

    /// <summary>
    /// Returns the same buffer it filled, so the call can be used inside an expression.
    /// </summary>
    public static byte[] ReadScanLine(BitmapData data, byte[] buffer, int row)
    {
        CopyScanLineToBuffer(data, buffer, row);
        return buffer;
    }

    /// <summary>
    /// Releases the pending frame's Graphics, both bitmap pools, the blend buffer, and the base
    /// bitmap and Graphics passed to the constructor.
    /// </summary>
    public void Dispose()
    {
        if (pendingFrame != null && pendingFrame.graphics != null)
        {
            pendingFrame.graphics.Dispose();
        }
        foreach (Bitmap pooled in bitmapPool)
        {
            pooled.Dispose();
        }
        foreach (Bitmap pooled in pendingBitmapPool)
        {
            pooled.Dispose();
        }
        if (blendGraphics != null)
        {
            blendGraphics.Dispose();
        }
        if (blendBitmap != null)
        {
            blendBitmap.Dispose();
        }
        if (baseGraphics != null)
        {
            baseGraphics.Dispose();
        }
        if (baseBitmap != null)
        {
            baseBitmap.Dispose();
        }
    }

    /// <summary>
    /// Wraps the layer's own bitmap, not a rented one, in a new frame with a fresh Graphics and
    /// makes it the pending frame; a null layer clears it. The cast throws InvalidCastException for
    /// any ILayerSource that is not a LayerSource. With flush, the previous pending frame's bitmap
    /// is pooled first.
    /// </summary>
    public void SetLayerSource(ILayerSource layer, bool flush)
    {
        LayerFrame frame = null;
        if (layer != null)
        {
            LayerSource source = (LayerSource)layer;
            frame = new LayerFrame(source);
            frame.graphics = CreateGraphics(frame.bitmap);
        }
        if (flush)
        {
            FlushPendingFrame();
        }
        pendingFrame = frame;
    }

    /// <summary>
    /// The colour must be set before BeginLayer, because ClearGraphics reads it while clearing the
    /// rented bitmap and then resets it to Transparent. The bitmap comes from the pending pool.
    /// </summary>
    public void BeginLayerWithColor(ILayerSource layer, Color color)
    {
        clearColor = color;
        BeginLayer(layer, true);
    }

    /// <summary>
    /// Pops the layer with keep set, so nothing is composited and its frame survives with its
    /// bitmap and Graphics; that frame then becomes the pending mask frame. If layers are
    /// suspended, PopLayer returns null and the pending frame is cleared.
    /// </summary>
    public void ReplaceLayer(ILayerSource layer, BlendOptions options, bool flush)
    {
        LayerFrame frame = PopLayer(layer, options, true);
        if (flush)
        {
            FlushPendingFrame();
        }
        pendingFrame = frame;
        clearColor = Color.Transparent;
    }

    /// <summary>
    /// Pushes the source before building its frame and rents a cleared bitmap. AllocateFrameBitmap
    /// hands that bitmap to the source, and the new frame becomes current, so later GetGraphicsFor
    /// calls in non-blend modes draw into it.
    /// </summary>
    public void BeginLayer(ILayerSource layer, bool usePendingPool)
    {
        if ((GetSuspendFlags() & SuspendFlags.Layers) == 0)
        {
            LayerSource source = (LayerSource)layer;
            layerSources.Push(source);
            LayerFrame frame = new LayerFrame(source);
            AllocateFrameBitmap(frame, usePendingPool);
            frames.Add(frame);
            currentFrame = GetTopFrame();
        }
    }

    /// <summary>
    /// Pops with keep unset, so the layer is composited into its parent and its bitmap is returned
    /// to bitmapPool.
    /// </summary>
    public void EndLayer(ILayerSource layer, BlendOptions options)
    {
        PopLayer(layer, options, false);
    }

    public void EnablePendingFrame()
    {
        pendingFrameEnabled = true;
    }

    public void DisablePendingFrame()
    {
        pendingFrameEnabled = false;
    }

    /// <summary>
    /// Does anything only while a new clip is pending. The bounds come from the Graphics that will
    /// be returned, so they are in that Graphics's units.
    /// </summary>
    private void ApplyClip(ref Graphics graphics, BlendMode2 mode)
    {
        if (!clipApplied && clipRegion != null)
        {
            RectangleF bounds;
            if (UsesBlendBuffer(mode))
            {
                EnsureBlendBuffer();
                EnsureBlendCleared();
                bounds = clipRegion.GetBounds(blendGraphics);
                graphics = blendGraphics;
            }
            else
            {
                bounds = clipRegion.GetBounds(currentFrame.graphics);
                graphics = currentFrame.graphics;
            }
            // Bounds over 1e7 in either direction are treated as no clip. The clip is reset on
            // every Graphics and the region is marked applied.
            if (bounds.Width > 1e+07f || bounds.Height > 1e+07f)
            {
                baseGraphics.ResetClip();
                if (blendGraphics != null)
                {
                    blendGraphics.ResetClip();
                }
                foreach (LayerFrame layerFrame in frames)
                {
                    layerFrame.graphics.ResetClip();
                }
                clipApplied = true;
                return;
            }
            // The clip also goes on the base Graphics, so layers begun later inherit it through
            // CreateGraphics, which copies the base clip.
            baseGraphics.Clip = clipRegion;
            if (blendGraphics != null)
            {
                blendGraphics.Clip = clipRegion;
            }
            foreach (LayerFrame frame in frames)
            {
                frame.graphics.Clip = clipRegion;
            }
            clipApplied = true;
        }
    }

    /// <summary>
    /// frames keeps the base frame at index 0, so the last index is valid. After a pop, it points
    /// to the parent of the removed layer.
    /// </summary>
    private LayerFrame GetTopFrame()
    {
        return frames[frames.Count - 1];
    }

    /// <summary>
    /// Replaces the source's bitmap with the rented one, so source.GetBitmap() in PopLayer later
    /// yields the surface this layer drew on.
    /// </summary>
    private void AllocateFrameBitmap(LayerFrame frame, bool usePendingPool)
    {
        Bitmap bitmap;
        Graphics graphics;
        RentBitmap(out bitmap, out graphics, usePendingPool);
        frame.bitmap = bitmap;
        frame.source.SetBitmap(bitmap);
        frame.graphics = graphics;
    }

    /// <summary>
    /// Clears once per ready cycle: the whole buffer when there is no region, otherwise only the
    /// region grown by 5 on every side. For example, a region of (10, 10, 20, 20) clears (5, 5, 30,
    /// 30). The previous clip is restored afterwards.
    /// </summary>
    private void EnsureBlendCleared()
    {
        if (!blendBufferReady)
        {
            if (regionRect == RectangleF.Empty)
            {
                blendGraphics.Clear(clearColor);
            }
            else
            {
                Region savedClip = blendGraphics.Clip;
                blendGraphics.Clip = new Region(new RectangleF(regionRect.X - 5f, regionRect.Y - 5f, regionRect.Width + 10f, regionRect.Height + 10f));
                blendGraphics.Clear(clearColor);
                blendGraphics.Clip = savedClip;
            }
            blendBufferReady = true;
        }
    }

    /// <summary>
    /// new Region() is infinite, so the clear covers the whole bitmap despite the clip copied from
    /// the base. The current frame's clip is then applied; during BeginLayer that is still the
    /// parent's frame, because the new frame is added afterwards. The clear colour then drops back
    /// to Transparent.
    /// </summary>
    private void ClearGraphics(Graphics graphics)
    {
        graphics.Clip = new Region();
        graphics.Clear(clearColor);
        graphics.Clip = currentFrame.graphics.Clip;
        clearColor = Color.Transparent;
    }

    /// <summary>
    /// Creates the buffer and its Graphics together on the first call; later calls keep the same
    /// pair, which matches the base size because that bitmap cannot be replaced.
    /// </summary>
    private void EnsureBlendBuffer()
    {
        if (blendBitmap == null)
        {
            blendBitmap = CreateBitmap();
            blendGraphics = CreateGraphics(blendBitmap);
        }
    }

    /// <summary>
    /// Pops a pooled bitmap when the chosen pool has one, otherwise allocates one matching the
    /// base. Either way it gets a new Graphics and is cleared, so no pixels from an earlier layer
    /// remain.
    /// </summary>
    private void RentBitmap(out Bitmap bitmap, out Graphics graphics, bool usePendingPool)
    {
        Stack<Bitmap> pool = usePendingPool ? pendingBitmapPool : bitmapPool;
        if (pool.Count != 0)
        {
            bitmap = pool.Pop();
            graphics = CreateGraphics(bitmap);
            ClearGraphics(graphics);
            return;
        }
        bitmap = new Bitmap(baseBitmap.Width, baseBitmap.Height, PixelFormat.Format32bppArgb);
        bitmap.SetResolution(baseBitmap.HorizontalResolution, baseBitmap.VerticalResolution);
        graphics = CreateGraphics(bitmap);
        ClearGraphics(graphics);
    }

    /// <summary>
    /// Same size, 32-bit ARGB format and resolution as the base, so pixel offsets line up across
    /// layers during compositing.
    /// </summary>
    private Bitmap CreateBitmap()
    {
        Bitmap bitmap = new Bitmap(baseBitmap.Width, baseBitmap.Height, PixelFormat.Format32bppArgb);
        bitmap.SetResolution(baseBitmap.HorizontalResolution, baseBitmap.VerticalResolution);
        return bitmap;
    }

    /// <summary>
    /// Copies the base's quality settings, transform and clip so that a layer renders the same way
    /// as the base. Compositing mode is forced to SourceOver whatever the base uses.
    /// </summary>
    private Graphics CreateGraphics(Bitmap bitmap)
    {
        Graphics graphics = Graphics.FromImage(bitmap);
        graphics.InterpolationMode = baseGraphics.InterpolationMode;
        graphics.CompositingQuality = baseGraphics.CompositingQuality;
        graphics.SmoothingMode = baseGraphics.SmoothingMode;
        graphics.TextRenderingHint = baseGraphics.TextRenderingHint;
        graphics.CompositingMode = CompositingMode.SourceOver;
        graphics.PageUnit = pageUnit;
        graphics.Transform = baseGraphics.Transform;
        graphics.Clip = baseGraphics.Clip;
        return graphics;
    }

    /// <summary>
    /// An active region with a mode other than Normal selects the buffer; otherwise blendEnabled
    /// decides. For example, an active region in Normal with blending off draws straight into the
    /// current frame.
    /// </summary>
    private bool UsesBlendBuffer(BlendMode2 mode)
    {
        if (regionActive && mode != BlendMode2.Normal)
        {
            return true;
        }
        return blendEnabled;
    }

    /// <summary>
    /// Rewrites only the alpha byte of each blend-buffer pixel inside rect, using the frame's
    /// bitmap as a mask; colour bytes are untouched, and the blend buffer must already exist.
    /// Bounds are floored and ceiled, clamped to the last pixel and looped inclusively. A scaled
    /// rect of (10.2, 5.7, 20, 10) therefore covers columns 10 to 31 and rows 5 to 16.
    /// </summary>
    internal void BlendLayerPixels(LayerFrame frame, BlendOptions options, RectangleF rect)
    {
        if (frame == null)
        {
            return;
        }
        ScaleRect(ref rect);
        BitmapData targetData = null;
        BitmapData maskData = null;
        int left = Math.Max((int)Math.Floor((double)rect.Left), 0);
        int top = Math.Max((int)Math.Floor((double)rect.Top), 0);
        int right = Math.Min((int)Math.Ceiling((double)rect.Right), baseBitmap.Width - 1);
        int bottom = Math.Min((int)Math.Ceiling((double)rect.Bottom), baseBitmap.Height - 1);
        Bitmap target = blendBitmap;
        // A span of zero width or height returns early, so a single-column or single-row area is
        // skipped, as is one clamped entirely off the bitmap.
        if (bottom - top <= 0 || right - left <= 0)
        {
            return;
        }
        try
        {
            // Both bitmaps are locked whole because CopyScanLineToBuffer offsets rows from Scan0
            // by absolute row index; locking only rect would shift every row.
            targetData = target.LockBits(new Rectangle(0, 0, target.Width, target.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            maskData = frame.bitmap.LockBits(new Rectangle(0, 0, frame.bitmap.Width, frame.bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] targetRow = new byte[targetData.Stride];
            // Settings are read once per call; without them, the masked alpha is used as it is.
            bool hasSettings = frame.source.GetBlendSettings() != null;
            bool forceOpaque = hasSettings && frame.source.GetBlendSettings().ForceOpaque();
            byte[] maskRow = new byte[maskData.Stride];
            for (int row = top; row <= bottom; row++)
            {
                CopyScanLineToBuffer(targetData, targetRow, row);
                CopyScanLineToBuffer(maskData, maskRow, row);
                for (int column = left; column <= right; column++)
                {
                    // Four bytes per pixel in B, G, R, A order, so offset + 3 is the alpha and
                    // offset is the blue byte used as the mask value.
                    int offset = column * 4;
                    // A fully transparent mask pixel makes the target pixel fully transparent,
                    // whatever the settings.
                    if (maskRow[offset + 3] == 0)
                    {
                        targetRow[offset + 3] = 0;
                    }
                    else
                    {
                        byte targetAlpha = targetRow[offset + 3];
                        // The mask's blue byte times the target alpha, over 255: 128 and 200 give
                        // 25600 / 255 = 100.
                        byte alpha = (byte)(maskRow[offset] * targetAlpha / 255);
                        if (hasSettings)
                        {
                            if (forceOpaque)
                            {
                                targetRow[offset + 3] = 255;
                            }
                            else
                            {
                                // BlendChannel repeats the opaque check and can replace this
                                // product with a luminance-based value.
                                targetRow[offset + 3] = BlendChannel(frame.source, maskRow, offset, alpha, targetAlpha);
                            }
                        }
                        else
                        {
                            targetRow[offset + 3] = alpha;
                        }
                    }
                }
                // The whole stride is written back, and columns outside left to right keep the
                // bytes just read.
                CopyBufferToScanLine(targetRow, targetData, row);
            }
        }
        finally
        {
            if (targetData != null)
            {
                target.UnlockBits(targetData);
            }
            if (maskData != null)
            {
                frame.bitmap.UnlockBits(maskData);
            }
        }
    }

    /// <summary>
    /// isolated is true when called from PopLayer and false from EndRegion. source supplies the
    /// pixels, the top frame is locked for writing and receives them, and every frame below is
    /// offered read-only to the renderer.
    /// </summary>
    private void CompositeLayers(bool isolated, BlendOptions options, Bitmap source, RectangleF rect)
    {
        int pixelSize = 4;
        // One slot for the base frame plus one per open source. After PopLayer has removed the
        // popped source and its frame, this equals frames.Count when every open source has one
        // frame.
        LockedLayer[] layers = new LockedLayer[layerSources.Count + 1];
        BitmapData sourceData = null;
        BitmapData maskData = null;
        LayerFrame pending = GetPendingFrame();
        bool hasPending = pending != null;
        // Same floor, ceiling and clamp as BlendLayerPixels, but the rectangle is used as given,
        // without scaling.
        int left = Math.Max((int)Math.Floor((double)rect.Left), 0);
        int top = Math.Max((int)Math.Floor((double)rect.Top), 0);
        int right = Math.Min((int)Math.Ceiling((double)rect.Right), baseBitmap.Width - 1);
        int bottom = Math.Min((int)Math.Ceiling((double)rect.Bottom), baseBitmap.Height - 1);
        if (bottom - top <= 0 || right - left <= 0)
        {
            return;
        }
        try
        {
            Rectangle bounds = new Rectangle(0, 0, source.Width, source.Height);
            PixelFormat format = PixelFormat.Format32bppArgb;
            for (int index = 0; index < frames.Count - 1; index++)
            {
                // LockedLayer locks nothing at construction; each bitmap is locked on its first
                // LockData, and the finally block unlocks only those that were locked.
                layers[index] = new LockedLayer(frames[index], bounds, ImageLockMode.ReadOnly, format);
            }
            LockedLayer topLayer = new LockedLayer(frames[frames.Count - 1], bounds, ImageLockMode.ReadWrite, format);
            layers[frames.Count - 1] = topLayer;
            sourceData = source.LockBits(bounds, ImageLockMode.ReadOnly, format);
            if (hasPending)
            {
                maskData = pending.bitmap.LockBits(bounds, ImageLockMode.ReadOnly, format);
            }
            LayerSource topSource = topLayer.Frame.source;
            // A top source that is both knocked out and isolated is composited in Normal mode.
            // options is a struct passed by value, so the caller's mode is unchanged.
            if (topSource != null && topSource.IsKnockedOut() && topSource.IsIsolated())
            {
                options.Mode = BlendMode2.Normal;
            }
            LayerBlender blender = null;
            // With a visible pending frame, its bitmap is locked as a mask and the masked renderer
            // is used; otherwise the plain renderer runs.
            if (hasPending)
            {
                blender = new MaskedScanlineRenderer(options, topLayer, layers, isolated, pixelSize, sourceData, maskData, pending);
            }
            else
            {
                blender = new ScanlineRenderer(options, topLayer, layers, isolated, pixelSize, sourceData);
            }
            blender.Render(top, bottom, left, right);
        }
        finally
        {
            foreach (LockedLayer layer in layers)
            {
                layer.Unlock();
            }
            if (sourceData != null)
            {
                source.UnlockBits(sourceData);
            }
            if (maskData != null)
            {
                pending.bitmap.UnlockBits(maskData);
            }
        }
    }

    /// <summary>
    /// Expects non-null settings and checks them in order. Disabled alpha returns the masked alpha,
    /// force-opaque returns 255, and no luminance returns the masked alpha. Otherwise the mask
    /// pixel's R, G, B luminance goes through the transfer function, whose result is taken as a
    /// fraction: 0.5 becomes (byte)127.5 = 127. Without a transfer function, the luminance is
    /// scaled against the target alpha.
    /// </summary>
    internal static byte BlendChannel(LayerSource source, byte[] mask, int offset, byte alpha, byte targetAlpha)
    {
        if (!source.GetBlendSettings().EnableAlpha())
        {
            return alpha;
        }
        if (source.GetBlendSettings().ForceOpaque())
        {
            return 255;
        }
        if (!source.GetBlendSettings().UseLuminance())
        {
            return alpha;
        }
        byte luminance = Luminance(mask[offset + 2], mask[offset + 1], mask[offset]);
        if (source.GetBlendSettings().TransferFunction() != null)
        {
            double value = source.GetBlendSettings().TransferFunction().Invoke((double)luminance);
            return (byte)(value * 255d);
        }
        return LayerBlender.ScaleChannel(luminance, targetAlpha);
    }

    /// <summary>
    /// Weighted sum of value by alpha and background by its complement, at most 255 × 255 = 65025,
    /// passed to LayerBlender.Normalize. An alpha of 255 keeps only value in the sum, and an alpha
    /// of 0 keeps only background.
    /// </summary>
    internal static byte MixChannel(byte value, byte alpha, byte background)
    {
        return LayerBlender.Normalize(value * alpha + background * (255 - alpha));
    }

    /// <summary>
    /// Returns null at once when layers are suspended. Otherwise the source stack is popped before
    /// the comparison, so when the top source differs from layer, that source is already gone and
    /// an ArgumentException is thrown with frames unchanged.
    /// </summary>
    private LayerFrame PopLayer(ILayerSource layer, BlendOptions options, bool keep)
    {
        if ((GetSuspendFlags() & SuspendFlags.Layers) != 0)
        {
            return null;
        }
        LayerFrame frame = null;
        LayerSource source = (LayerSource)layer;
        RectangleF bounds = RectangleF.Empty;
        ILayerSource top = layerSources.Pop();
        if (!top.Equals(layer))
        {
            throw new ArgumentException(StringTable5.Lookup(-844180597));
        }
        // Searches from the top by reference, so the newest frame for this source is taken.
        for (int index = frames.Count - 1; index >= 0; index--)
        {
            LayerFrame candidate = frames[index];
            if ((object)candidate.source == (object)layer)
            {
                frame = candidate;
                frames.Remove(frame);
                break;
            }
        }
        // Without keep, the frame's dirty rectangles are unioned; (0, 0, 10, 10) and (20, 5, 10,
        // 10) give (0, 0, 30, 15). The layer's bitmap is then composited over that area into the
        // frame now on top, its parent. A layer with no dirty rectangles is not composited.
        if (!keep)
        {
            try
            {
                if (source.GetBitmap() != null)
                {
                    if (frame != null && frame.dirtyRects.Count > 0)
                    {
                        bounds = frame.dirtyRects[0];
                        if (frame.dirtyRects.Count > 1)
                        {
                            for (int index = 1; index < frame.dirtyRects.Count; index++)
                            {
                                bounds = RectangleF.Union(bounds, frame.dirtyRects[index]);
                            }
                        }
                    }
                    if (bounds != RectangleF.Empty)
                    {
                        CompositeLayers(true, options, source.GetBitmap(), bounds);
                    }
                }
            }
            finally
            {
                // The frame's Graphics is disposed and its bitmap pooled even when compositing
                // throws, so the bitmap stays available for reuse.
                if (frame != null)
                {
                    if (frame.graphics != null)
                    {
                        frame.graphics.Dispose();
                    }
                    ReturnBitmap(frame.bitmap);
                }
            }
            // The released frame is not returned; callers get a frame back only with keep.
            frame = null;
        }
        // currentFrame moves to the new top, which the next non-blend GetGraphicsFor draws into.
        currentFrame = GetTopFrame();
        return frame;
    }

    /// <summary>
    /// Pooled for RentBitmap when usePendingPool is false; PopLayer has already disposed the
    /// bitmap's Graphics.
    /// </summary>
    private void ReturnBitmap(Bitmap bitmap)
    {
        bitmapPool.Push(bitmap);
    }

    /// <summary>
    /// Each colour channel is scaled by the destination alpha. Like every row function here, it
    /// writes result[0] to result[2] in B, G, R order and leaves result[3] to the caller.
    /// </summary>
    internal static void RowOpacity(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = LayerBlender.ScaleChannel(src[srcIndex + channel], dstAlpha);
        }
    }

    /// <summary>
    /// Channel-wise product of source and destination through LayerBlender.ScaleChannel; neither
    /// alpha is consulted.
    /// </summary>
    internal static void MultiplyRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = LayerBlender.ScaleChannel(src[srcIndex + channel], dst[dstIndex + channel]);
        }
    }

    /// <summary>
    /// The product of the two alphas minus the product of each channel's distance to its own alpha,
    /// passed through ClampToByte. Each channel is expected not to exceed its alpha, as with
    /// premultiplied data, since the byte casts of the distances wrap otherwise.
    /// </summary>
    internal static void ScreenRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        byte alpha = LayerBlender.ScaleChannel(srcAlpha, dstAlpha);
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = LayerBlender.ClampToByte(alpha - LayerBlender.ScaleChannel((byte)(srcAlpha - src[srcIndex + channel]), (byte)(dstAlpha - dst[dstIndex + channel])));
        }
    }

    /// <summary>
    /// Each side is scaled by the other's alpha before subtracting, and Math.Abs keeps the
    /// difference non-negative.
    /// </summary>
    internal static void DifferenceRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = (byte)Math.Abs(LayerBlender.ScaleChannel(src[srcIndex + channel], dstAlpha) - LayerBlender.ScaleChannel(dst[dstIndex + channel], srcAlpha));
        }
    }

    /// <summary>
    /// Branches on whether the destination channel is below half its alpha. With alpha 255, a value
    /// of 100 (2 × 100 &lt; 255) takes the doubled product, while 200 takes the second branch.
    /// </summary>
    internal static void OverlayRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        byte alpha = LayerBlender.ScaleChannel(srcAlpha, dstAlpha);
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            if (2 * dstValue < dstAlpha)
            {
                result[channel] = (byte)(2 * LayerBlender.ScaleChannel(srcValue, dstValue));
            }
            else
            {
                result[channel] = (byte)(2 * LayerBlender.ScaleChannel(dstAlpha, srcValue) + 2 * LayerBlender.ScaleChannel(srcAlpha, dstValue) - 2 * LayerBlender.ScaleChannel(dstValue, srcValue) - alpha);
            }
        }
    }

    /// <summary>
    /// A zero source channel yields 0, which avoids division by zero, and a negative result is
    /// floored at 0.
    /// </summary>
    internal static void ColorBurnRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        byte alpha = LayerBlender.ScaleChannel(srcAlpha, dstAlpha);
        int srcAlphaSquared = srcAlpha * srcAlpha;
        for (int channel = 0; channel < 3; channel++)
        {
            byte srcValue = src[srcIndex + channel];
            int value = srcValue == 0 ? 0 : alpha - srcAlphaSquared * (dstAlpha - dst[dstIndex + channel]) / (255 * srcValue);
            result[channel] = (byte)(value > 0 ? value : 0);
        }
    }

    /// <summary>
    /// A zero destination channel gives 0. The saturation test holds whenever srcValue equals
    /// srcAlpha, because its right side becomes 0, so the division only runs when srcAlpha -
    /// srcValue is positive.
    /// </summary>
    internal static void ColorDodgeRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        int alphaProduct = dstAlpha * srcAlpha;
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            byte value;
            if (dstValue == 0)
            {
                value = 0;
            }
            else
            {
                int scaled = dstValue * srcAlpha;
                if (scaled >= alphaProduct - srcValue * dstAlpha)
                {
                    value = LayerBlender.ScaleChannel(dstAlpha, srcAlpha);
                }
                else
                {
                    value = LayerBlender.Normalize(scaled * srcAlpha / (srcAlpha - srcValue));
                }
            }
            result[channel] = value;
        }
    }

    /// <summary>
    /// Minimum of the cross-scaled channels, each side multiplied by the other's alpha.
    /// </summary>
    internal static void DarkenRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = Math.Min(LayerBlender.ScaleChannel(src[srcIndex + channel], dstAlpha), LayerBlender.ScaleChannel(dst[dstIndex + channel], srcAlpha));
        }
    }

    /// <summary>
    /// Maximum of the cross-scaled channels, each side multiplied by the other's alpha.
    /// </summary>
    internal static void LightenRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = Math.Max(LayerBlender.ScaleChannel(src[srcIndex + channel], dstAlpha), LayerBlender.ScaleChannel(dst[dstIndex + channel], srcAlpha));
        }
    }

    /// <summary>
    /// Per channel, s × Da + d × Sa − 2 × s × d, passed to Normalize.
    /// </summary>
    internal static void ExclusionRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            byte srcValue = src[srcIndex + channel];
            byte dstValue = dst[dstIndex + channel];
            result[channel] = LayerBlender.Normalize(srcValue * dstAlpha + dstValue * srcAlpha - 2 * srcValue * dstValue);
        }
    }

    /// <summary>
    /// Both channels are first converted against their alphas with LookupAlpha, as
    /// UnpremultiplyColor does. They are then blended on the 0 to 255 scale, with 65025 = 255
    /// squared, and the result is scaled back by both alphas.
    /// </summary>
    internal static void SoftLightRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = LayerBlender.LookupAlpha(dstAlpha, dst[dstIndex + channel]);
            byte srcValue = LayerBlender.LookupAlpha(srcAlpha, src[srcIndex + channel]);
            byte value;
            if (srcValue < 128)
            {
                value = (byte)(dstValue - (255 - 2 * srcValue) * dstValue * (255 - dstValue) / 65025);
            }
            else
            {
                int curve;
                // Below 64, a cubic polynomial replaces the square root: a destination of 32 gives
                // 87, close to √(255 × 32) ≈ 90.
                if (dstValue < 64)
                {
                    curve = ((16 * dstValue - 3060) * dstValue / 255 + 1020) * dstValue / 255;
                }
                else
                {
                    // At 128, the curve is (int)√32640 = 180.
                    curve = (int)Math.Sqrt(255d * dstValue);
                }
                value = (byte)(dstValue + (2 * srcValue - 255) * (curve - dstValue) / 255);
            }
            result[channel] = LayerBlender.ScaleChannel(LayerBlender.ScaleChannel(value, dstAlpha), srcAlpha);
        }
    }

    /// <summary>
    /// Overlay with the roles swapped: the source channel compared with half its alpha chooses the
    /// branch.
    /// </summary>
    internal static void HardLightRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte dstAlpha = dst[dstIndex + 3];
        byte alpha = LayerBlender.ScaleChannel(srcAlpha, dstAlpha);
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            if (2 * srcValue < srcAlpha)
            {
                result[channel] = (byte)(2 * LayerBlender.ScaleChannel(srcValue, dstValue));
            }
            else
            {
                result[channel] = (byte)(2 * LayerBlender.ScaleChannel(srcAlpha, dstValue) + 2 * LayerBlender.ScaleChannel(dstAlpha, srcValue) - 2 * LayerBlender.ScaleChannel(dstValue, srcValue) - alpha);
            }
        }
    }

    /// <summary>
    /// The source colour takes the destination's luminance. Both pixels are unpremultiplied first,
    /// and the result is scaled by both alphas.
    /// </summary>
    internal static void HueRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte srcRed, srcGreen, srcBlue;
        UnpremultiplyColor(src, srcIndex, srcAlpha, out srcRed, out srcGreen, out srcBlue);
        byte dstAlpha = dst[dstIndex + 3];
        byte dstRed, dstGreen, dstBlue;
        UnpremultiplyColor(dst, dstIndex, dstAlpha, out dstRed, out dstGreen, out dstBlue);
        SetLuminance(srcRed, srcGreen, srcBlue, Luminance(dstRed, dstGreen, dstBlue), result);
        PremultiplyResult(result, srcAlpha, dstAlpha);
    }

    /// <summary>
    /// The source colour takes the destination's saturation and then its luminance.
    /// </summary>
    internal static void SaturationRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte srcRed, srcGreen, srcBlue;
        UnpremultiplyColor(src, srcIndex, srcAlpha, out srcRed, out srcGreen, out srcBlue);
        byte dstAlpha = dst[dstIndex + 3];
        byte dstRed, dstGreen, dstBlue;
        UnpremultiplyColor(dst, dstIndex, dstAlpha, out dstRed, out dstGreen, out dstBlue);
        byte[] rgb = new byte[] { srcRed, srcGreen, srcBlue };
        SetSaturation(rgb, Saturation(dstRed, dstGreen, dstBlue));
        SetLuminance(rgb[0], rgb[1], rgb[2], Luminance(dstRed, dstGreen, dstBlue), result);
        PremultiplyResult(result, srcAlpha, dstAlpha);
    }

    /// <summary>
    /// Luminance is captured before SetSaturation rewrites rgb, so the destination keeps its own
    /// luminance while taking the source's saturation.
    /// </summary>
    internal static void ColorRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte srcRed, srcGreen, srcBlue;
        UnpremultiplyColor(src, srcIndex, srcAlpha, out srcRed, out srcGreen, out srcBlue);
        byte dstAlpha = dst[dstIndex + 3];
        byte dstRed, dstGreen, dstBlue;
        UnpremultiplyColor(dst, dstIndex, dstAlpha, out dstRed, out dstGreen, out dstBlue);
        byte[] rgb = new byte[] { dstRed, dstGreen, dstBlue };
        byte luminance = Luminance(rgb[0], rgb[1], rgb[2]);
        SetSaturation(rgb, Saturation(srcRed, srcGreen, srcBlue));
        SetLuminance(rgb[0], rgb[1], rgb[2], luminance, result);
        PremultiplyResult(result, srcAlpha, dstAlpha);
    }

    /// <summary>
    /// Destination colour with the source's luminance, rescaled by both alphas.
    /// </summary>
    internal static void LuminosityRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        byte srcRed, srcGreen, srcBlue;
        UnpremultiplyColor(src, srcIndex, srcAlpha, out srcRed, out srcGreen, out srcBlue);
        byte dstAlpha = dst[dstIndex + 3];
        byte dstRed, dstGreen, dstBlue;
        UnpremultiplyColor(dst, dstIndex, dstAlpha, out dstRed, out dstGreen, out dstBlue);
        SetLuminance(dstRed, dstGreen, dstBlue, Luminance(srcRed, srcGreen, srcBlue), result);
        PremultiplyResult(result, srcAlpha, dstAlpha);
    }

    /// <summary>
    /// Reads R, G and B from offsets 2, 1 and 0 of a B, G, R, A pixel.
    /// </summary>
    private static void UnpremultiplyColor(byte[] pixels, int index, byte alpha, out byte red, out byte green, out byte blue)
    {
        red = LayerBlender.LookupAlpha(alpha, pixels[index + 2]);
        green = LayerBlender.LookupAlpha(alpha, pixels[index + 1]);
        blue = LayerBlender.LookupAlpha(alpha, pixels[index]);
    }

    /// <summary>
    /// Scales each result channel by the source alpha and then by the destination alpha.
    /// </summary>
    private static void PremultiplyResult(byte[] result, byte srcAlpha, byte dstAlpha)
    {
        result[0] = LayerBlender.ScaleChannel(dstAlpha, LayerBlender.ScaleChannel(srcAlpha, result[0]));
        result[1] = LayerBlender.ScaleChannel(dstAlpha, LayerBlender.ScaleChannel(srcAlpha, result[1]));
        result[2] = LayerBlender.ScaleChannel(dstAlpha, LayerBlender.ScaleChannel(srcAlpha, result[2]));
    }

    /// <summary>
    /// Source over destination by source alpha; the destination's alpha is not used.
    /// </summary>
    internal static void NormalRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        for (int channel = 0; channel < 3; channel++)
        {
            result[channel] = MixChannel(src[srcIndex + channel], src[srcIndex + 3], dst[dstIndex + channel]);
        }
    }

    /// <summary>
    /// The &gt;&gt; 8 divides by 256, so 255 × 255 gives 254 rather than 255.
    /// </summary>
    internal static void MultiplyMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = (byte)(dstValue * src[srcIndex + channel] >> 8);
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// Shift binds looser than + and −, so this computes (256d + 256s − d × s) &gt;&gt; 8; white on
    /// white gives 65535 &gt;&gt; 8 = 255.
    /// </summary>
    internal static void ScreenMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = (byte)((dstValue << 8) + (src[srcIndex + channel] << 8) - dstValue * src[srcIndex + channel] >> 8);
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    internal static void DifferenceMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = (byte)(dstValue < src[srcIndex + channel] ? src[srcIndex + channel] - dstValue : dstValue - src[srcIndex + channel]);
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// Below 128, the doubled product is used; otherwise (256s + 256(2d − 255) − s(2d − 255))
    /// &gt;&gt; 8. For example, d = 128 and s = 100 give 25756 &gt;&gt; 8 = 100.
    /// </summary>
    internal static void OverlayMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = (byte)(dstValue < 128 ? src[srcIndex + channel] * 2 * dstValue >> 8 : (src[srcIndex + channel] << 8) + (2 * dstValue - 255 << 8) - src[srcIndex + channel] * (2 * dstValue - 255) >> 8);
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// The divisor s + 1 is at least 1. d = 128 and s = 255 give 255 − 32512 / 256 = 128, and a
    /// black source on black floors at 0.
    /// </summary>
    internal static void ColorBurnMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            byte value = (byte)Math.Max(0, 255 - (255 - dstValue << 8) / (srcValue + 1));
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// The second branch catches s = 255, so 255 − s in the division is at least 1: d = 100 and s =
    /// 100 give 25500 / 155 = 164.
    /// </summary>
    internal static void ColorDodgeMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte srcAlpha = src[srcIndex + 3];
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            byte value;
            if (dstValue == 0)
            {
                value = 0;
            }
            else if (dstValue >= 255 - srcValue)
            {
                value = 255;
            }
            else
            {
                value = (byte)(dstValue * 255 / (255 - srcValue));
            }
            result[channel] = MixChannel(value, srcAlpha, dstValue);
        }
    }

    /// <summary>
    /// Picks the smaller channel, then mixes by source alpha.
    /// </summary>
    internal static void DarkenMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = dstValue < src[srcIndex + channel] ? dstValue : src[srcIndex + channel];
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// Picks the larger channel, then mixes by source alpha.
    /// </summary>
    internal static void LightenMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = dstValue > src[srcIndex + channel] ? dstValue : src[srcIndex + channel];
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// d + s − 2 × ScaleChannel(s, d), computed in int before the byte cast.
    /// </summary>
    internal static void ExclusionMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte srcValue = src[srcIndex + channel];
            byte value = (byte)(dstValue + srcValue - 2 * LayerBlender.ScaleChannel(srcValue, dstValue));
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// Same curve as SoftLightRow on raw channels, without alpha conversion, and then mixed by
    /// source alpha.
    /// </summary>
    internal static void SoftLightMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        for (int channel = 0; channel < 3; channel++)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value;
            if (src[srcIndex + channel] < 128)
            {
                value = (byte)(dstValue - (255 - 2 * src[srcIndex + channel]) * dstValue * (255 - dstValue) / 65025);
            }
            else
            {
                int curve;
                if (dstValue < 64)
                {
                    curve = ((16 * dstValue - 3060) * dstValue / 255 + 1020) * dstValue / 255;
                }
                else
                {
                    curve = (int)Math.Sqrt(255d * dstValue);
                }
                value = (byte)(dstValue + (2 * src[srcIndex + channel] - 255) * (curve - dstValue) / 255);
            }
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
        }
    }

    /// <summary>
    /// At 128 and above, the complement form is used: s = 255 and d = 100 give 255 − (155 × 1
    /// &gt;&gt; 8) = 255, while s = 0 gives 0.
    /// </summary>
    internal static void HardLightMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        int channel = 0;
        while (channel < 3)
        {
            byte dstValue = dst[dstIndex + channel];
            byte value = (byte)(src[srcIndex + channel] < 128 ? dstValue * (src[srcIndex + channel] * 2) >> 8 : 255 - ((255 - dstValue) * (511 - src[srcIndex + channel] * 2) >> 8));
            value = MixChannel(value, src[srcIndex + 3], dst[dstIndex + channel]);
            result[channel] = value;
            channel++;
        }
    }

    /// <summary>
    /// Takes the source colour in R, G, B order and gives it the destination's saturation and
    /// luminance. The result comes back in B, G, R, so each entry is mixed with the matching
    /// destination byte.
    /// </summary>
    internal static void HueMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte[] rgb = new byte[3];
        rgb[0] = src[srcIndex + 2];
        rgb[1] = src[srcIndex + 1];
        rgb[2] = src[srcIndex];
        SetSaturation(rgb, Saturation(dst[dstIndex + 2], dst[dstIndex + 1], dst[dstIndex]));
        SetLuminance(rgb[0], rgb[1], rgb[2], Luminance(dst[dstIndex + 2], dst[dstIndex + 1], dst[dstIndex]), result);
        result[0] = MixChannel(result[0], src[srcIndex + 3], dst[dstIndex]);
        result[1] = MixChannel(result[1], src[srcIndex + 3], dst[dstIndex + 1]);
        result[2] = MixChannel(result[2], src[srcIndex + 3], dst[dstIndex + 2]);
    }

    /// <summary>
    /// Destination colour with the source's saturation; the destination's luminance is captured
    /// before SetSaturation changes rgb.
    /// </summary>
    internal static void SaturationMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        byte[] rgb = new byte[3];
        rgb[0] = dst[dstIndex + 2];
        rgb[1] = dst[dstIndex + 1];
        rgb[2] = dst[dstIndex];
        byte luminance = Luminance(rgb[0], rgb[1], rgb[2]);
        SetSaturation(rgb, Saturation(src[srcIndex + 2], src[srcIndex + 1], src[srcIndex]));
        SetLuminance(rgb[0], rgb[1], rgb[2], luminance, result);
        result[0] = MixChannel(result[0], src[srcIndex + 3], dst[dstIndex]);
        result[1] = MixChannel(result[1], src[srcIndex + 3], dst[dstIndex + 1]);
        result[2] = MixChannel(result[2], src[srcIndex + 3], dst[dstIndex + 2]);
    }

    /// <summary>
    /// Source colour moved to the destination's luminance, with no saturation step.
    /// </summary>
    internal static void ColorMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        SetLuminance(src[srcIndex + 2], src[srcIndex + 1], src[srcIndex], Luminance(dst[dstIndex + 2], dst[dstIndex + 1], dst[dstIndex]), result);
        result[0] = MixChannel(result[0], src[srcIndex + 3], dst[dstIndex]);
        result[1] = MixChannel(result[1], src[srcIndex + 3], dst[dstIndex + 1]);
        result[2] = MixChannel(result[2], src[srcIndex + 3], dst[dstIndex + 2]);
    }

    /// <summary>
    /// Destination colour moved to the source's luminance, then mixed by source alpha.
    /// </summary>
    internal static void LuminosityMixedRow(byte[] src, int srcIndex, byte[] dst, int dstIndex, byte[] result)
    {
        SetLuminance(dst[dstIndex + 2], dst[dstIndex + 1], dst[dstIndex], Luminance(src[srcIndex + 2], src[srcIndex + 1], src[srcIndex]), result);
        result[0] = MixChannel(result[0], src[srcIndex + 3], dst[dstIndex]);
        result[1] = MixChannel(result[1], src[srcIndex + 3], dst[dstIndex + 1]);
        result[2] = MixChannel(result[2], src[srcIndex + 3], dst[dstIndex + 2]);
    }

    /// <summary>
    /// The weights 77, 150 and 28 sum to 255, so a grey of value v sums to 255v before Normalize.
    /// </summary>
    private static byte Luminance(int red, int green, int blue)
    {
        return LayerBlender.Normalize(77 * red + 150 * green + 28 * blue);
    }

    /// <summary>
    /// Shifts all three channels by the same delta in int, so values can leave 0 to 255 until
    /// ClipColor brings them back.
    /// </summary>
    private static void SetLuminance(byte red, byte green, byte blue, byte luminance, byte[] result)
    {
        int delta = luminance - Luminance(red, green, blue);
        ClipColor(red + delta, green + delta, blue + delta, result);
    }

    /// <summary>
    /// Writes red to result[2] and blue to result[0]. A channel below 0 or above 255 makes all
    /// three move toward the luminance; in-range values are copied as they are.
    /// </summary>
    private static void ClipColor(int red, int green, int blue, byte[] result)
    {
        byte luminance = Luminance(red, green, blue);
        int min = Math.Min(Math.Min(red, green), blue);
        int max = Math.Max(Math.Max(red, green), blue);
        if (min < 0)
        {
            result[2] = (byte)(luminance + (red - luminance) * luminance / (luminance - min));
            result[1] = (byte)(luminance + (green - luminance) * luminance / (luminance - min));
            result[0] = (byte)(luminance + (blue - luminance) * luminance / (luminance - min));
            return;
        }
        if (max > 255)
        {
            result[2] = (byte)(luminance + (red - luminance) * (255 - luminance) / (max - luminance));
            result[1] = (byte)(luminance + (green - luminance) * (255 - luminance) / (max - luminance));
            result[0] = (byte)(luminance + (blue - luminance) * (255 - luminance) / (max - luminance));
            return;
        }
        result[2] = (byte)red;
        result[1] = (byte)green;
        result[0] = (byte)blue;
    }

    /// <summary>
    /// Spread between the largest and smallest channel: (200, 50, 100) gives 150.
    /// </summary>
    private static byte Saturation(byte red, byte green, byte blue)
    {
        return (byte)(Math.Max(Math.Max(red, green), blue) - Math.Min(Math.Min(red, green), blue));
    }

    /// <summary>
    /// Sets the smallest channel to 0, the largest to the target and the middle one proportionally.
    /// For (200, 50, 100) at 60, the middle becomes (100 − 50) × 60 / 150 = 20, giving (60, 0, 20).
    /// A grey input becomes all zeros.
    /// </summary>
    private static void SetSaturation(byte[] rgb, byte saturation)
    {
        int minIndex = IndexOfMin(rgb);
        int maxIndex = IndexOfMax(rgb);
        // The three indices sum to 3, so subtracting min and max leaves the middle one. Min and
        // max always differ because IndexOfMax starts at 2 and IndexOfMin at 0, and each moves
        // only on a strict comparison.
        int midIndex = 3 - (minIndex + maxIndex);
        if (rgb[maxIndex] > rgb[minIndex])
        {
            rgb[midIndex] = (byte)((rgb[midIndex] - rgb[minIndex]) * saturation / (rgb[maxIndex] - rgb[minIndex]));
            rgb[maxIndex] = saturation;
        }
        else
        {
            rgb[midIndex] = 0;
            rgb[maxIndex] = 0;
        }
        rgb[minIndex] = 0;
    }

    /// <summary>
    /// Ties keep the higher index.
    /// </summary>
    private static int IndexOfMax(byte[] rgb)
    {
        int index = 2;
        if (rgb[1] > rgb[index])
        {
            index = 1;
        }
        if (rgb[0] > rgb[index])
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// Ties keep the lower index.
    /// </summary>
    private static int IndexOfMin(byte[] rgb)
    {
        int index = 0;
        if (rgb[1] < rgb[index])
        {
            index = 1;
        }
        if (rgb[2] < rgb[index])
        {
            index = 2;
        }
        return index;
    }

    /// <summary>
    /// Carries a layer's bitmap and flags. BeginLayer replaces the bitmap through the internal
    /// SetBitmap, while the other setters are private, so only the constructor sets them.
    /// </summary>
    public sealed class LayerSource : ILayerSource
    {
        private BlendSettings blendSettings;
        private Bitmap bitmap;
        private bool isolated;
        private bool knockedOut;

        public LayerSource(Bitmap bitmap, bool isolated, bool knockedOut, BlendSettings settings)
        {
            SetBitmap(bitmap);
            SetKnockedOut(knockedOut);
            SetIsolated(isolated);
            SetBlendSettings(settings);
        }

        public BlendSettings GetBlendSettings()
        {
            return blendSettings;
        }

        private void SetBlendSettings(BlendSettings settings)
        {
            blendSettings = settings;
        }

        public Bitmap GetBitmap()
        {
            return bitmap;
        }

        internal void SetBitmap(Bitmap value)
        {
            bitmap = value;
        }

        public bool IsIsolated()
        {
            return isolated;
        }

        private void SetIsolated(bool value)
        {
            isolated = value;
        }

        public bool IsKnockedOut()
        {
            return knockedOut;
        }

        private void SetKnockedOut(bool value)
        {
            knockedOut = value;
        }
    }

    /// <summary>
    /// Read by BlendChannel in its fixed order of checks, and by BlendLayerPixels for the
    /// force-opaque case.
    /// </summary>
    public sealed class BlendSettings
    {
        private Func<double, double> transferFunction;
        private bool enableAlpha;
        private bool forceOpaque;
        private bool useLuminance;
        private Color tint;

        public Func<double, double> TransferFunction()
        {
            return transferFunction;
        }

        public void SetTransferFunction(Func<double, double> value)
        {
            transferFunction = value;
        }

        public bool EnableAlpha()
        {
            return enableAlpha;
        }

        public void SetEnableAlpha(bool value)
        {
            enableAlpha = value;
        }

        public bool ForceOpaque()
        {
            return forceOpaque;
        }

        public void SetForceOpaque(bool value)
        {
            forceOpaque = value;
        }

        public bool UseLuminance()
        {
            return useLuminance;
        }

        public void SetUseLuminance(bool value)
        {
            useLuminance = value;
        }

        public Color Tint()
        {
            return tint;
        }

        public void SetTint(Color value)
        {
            tint = value;
        }

        /// <summary>
        /// Copies every field; the transfer function delegate is shared by reference, not
        /// duplicated.
        /// </summary>
        public BlendSettings Clone()
        {
            BlendSettings copy = new BlendSettings();
            copy.SetTransferFunction(TransferFunction());
            copy.SetEnableAlpha(EnableAlpha());
            copy.SetForceOpaque(ForceOpaque());
            copy.SetUseLuminance(UseLuminance());
            copy.SetTint(Tint());
            return copy;
        }
    }

    /// <summary>
    /// Wraps one frame's bitmap for row-by-row access, locking it on first use and caching a single
    /// row buffer.
    /// </summary>
    internal sealed class LockedLayer
    {
        private Rectangle rect;
        private BitmapData data;
        private ImageLockMode lockMode;
        private int currentRow;
        private PixelFormat pixelFormat;
        private byte[] rowBuffer;
        public LayerFrame Frame;

        public LockedLayer(LayerFrame frame, Rectangle rect, ImageLockMode lockMode, PixelFormat pixelFormat)
        {
            Frame = frame;
            this.rect = rect;
            this.lockMode = lockMode;
            this.pixelFormat = pixelFormat;
        }

        /// <summary>
        /// Locks with the mode and format given at construction on the first call, then returns the
        /// cached data; it returns null when the frame has no bitmap.
        /// </summary>
        public BitmapData LockData()
        {
            if (data == null && Frame.bitmap != null)
            {
                data = Frame.bitmap.LockBits(rect, lockMode, pixelFormat);
            }
            return data;
        }

        public int GetCurrentRow()
        {
            return currentRow;
        }

        /// <summary>
        /// Reloads the buffer only on first use or when the row changes. Edits must therefore be
        /// written with WriteRowBuffer before moving to another row, or they are overwritten;
        /// revisiting the same row keeps the buffer as it is.
        /// </summary>
        public void SetCurrentRow(int row)
        {
            bool bufferCreated = false;
            if (rowBuffer == null)
            {
                rowBuffer = new byte[LockData().Stride];
                bufferCreated = true;
            }
            if (bufferCreated || currentRow != row)
            {
                LayerCompositor.CopyScanLineToBuffer(LockData(), rowBuffer, row);
            }
            currentRow = row;
        }

        public byte[] GetRowBuffer()
        {
            return rowBuffer;
        }

        /// <summary>
        /// Unlocks only if locked and clears the data, so repeated calls and never-locked layers do
        /// nothing.
        /// </summary>
        public void Unlock()
        {
            if (data != null)
            {
                Frame.bitmap.UnlockBits(data);
                data = null;
            }
        }

        /// <summary>
        /// Writes the whole stride back to the given row, which should be the row last loaded into
        /// the buffer.
        /// </summary>
        public void WriteRowBuffer(int row)
        {
            LayerCompositor.CopyBufferToScanLine(rowBuffer, LockData(), row);
        }

        /// <summary>
        /// Copies all four bytes into the row buffer only; the bitmap changes when WriteRowBuffer
        /// runs.
        /// </summary>
        public void WritePixel(int offset, byte[] pixel)
        {
            rowBuffer[offset + 3] = pixel[3];
            rowBuffer[offset + 2] = pixel[2];
            rowBuffer[offset + 1] = pixel[1];
            rowBuffer[offset] = pixel[0];
        }
    }

    /// <summary>
    /// One layer's drawing surface: its bitmap, its Graphics, and the dirty rectangles that
    /// PopLayer unions into the composite area.
    /// </summary>
    public sealed class LayerFrame
    {
        internal LayerSource source;
        internal Bitmap bitmap;
        internal Graphics graphics;
        internal List<RectangleF> dirtyRects;

        private LayerFrame()
        {
            dirtyRects = new List<RectangleF>();
        }

        public LayerFrame(Bitmap bitmap, Graphics graphics) : this()
        {
            this.bitmap = bitmap;
            this.graphics = graphics;
        }

        /// <summary>
        /// Takes the source's bitmap at construction; BeginLayer then replaces it with a rented
        /// one.
        /// </summary>
        public LayerFrame(LayerSource source) : this()
        {
            this.source = source;
            bitmap = source.GetBitmap();
        }
    }

    public enum BlendMode2 : int
    {
        Normal = 0,
        Multiply = 1,
        Screen = 2,
        Overlay = 3,
        Darken = 4,
        Lighten = 5,
        ColorDodge = 6,
        ColorBurn = 7,
        HardLight = 8,
        SoftLight = 9,
        Difference = 10,
        Exclusion = 11,
        Hue = 12,
        Saturation = 13,
        Color = 14,
        Luminosity = 15,
    }

    /// <summary>
    /// A struct, so CompositeLayers can override Mode without affecting its caller.
    /// </summary>
    public struct BlendOptions
    {
        public PlacementKind Layer;
        public BlendMode2 Mode;
        public float Opacity;
    }

    /// <summary>
    /// BeginLayer, SetLayerSource and PopLayer cast to LayerSource, so any other implementation
    /// throws InvalidCastException there.
    /// </summary>
    public interface ILayerSource
    {
        bool IsIsolated();
        bool IsKnockedOut();
    }
}
