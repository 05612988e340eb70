/*
 * Composites layered 32-bit ARGB drawing into a base bitmap. GetGraphics hands callers the top
 * layer's graphics or, while a non-Normal blend is pending, a shared work bitmap that is merged
 * pixel by pixel afterwards. BeginGroup pushes a group and adds a layer whose bitmap is rented
 * from one of two pools. EndGroup must receive the same group in reverse order; it removes that
 * layer and either blends its dirty area into the layer below through BlendRegion or hands it back
 * as the pending layer, which later acts as a mask. Dirty rectangles from AddRectToTopLayer and
 * AddRectToAllLayers bound that work, and the static Blend* methods compute one pixel's channels
 * from a source span and a destination pointer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed partial class LayerCompositor : IDisposable
{
	/// <summary>
	/// Selects the per-pixel blend used when a region is merged. BlendRegion forces Normal for an
	/// isolated knockout group, and UsesWorkBitmap treats every value except Normal as needing the
	/// work bitmap while a dirty blend is pending.
	/// </summary>
	public enum BlendMode2
	{
		Normal,
		Multiply,
		Screen,
		Overlay,
		Darken,
		Lighten,
		ColorDodge,
		ColorBurn,
		HardLight,
		SoftLight,
		Difference,
		Exclusion,
		Hue,
		Saturation,
		Color,
		Luminosity
	}

	/// <summary>
	/// Passed by value, so BlendRegion can change Mode on its own copy without affecting the
	/// caller's options.
	/// </summary>
	public struct BlendOptions
	{
		public SoftMask Mask;
		public BlendMode2 Mode;
		public float Opacity;
	}

	/// <summary>
	/// One drawing surface in the layer stack. The base layer has a bitmap and graphics but no
	/// group, while a group layer takes its bitmap from the GroupLayer and gets its graphics later.
	/// dirtyRects collects the areas drawn on this layer, which EndGroup unites to decide what to
	/// blend.
	/// </summary>
	public sealed class Layer2
	{
		internal GroupLayer group;
		internal Bitmap bitmap;
		internal Graphics graphics;
		internal List<RectangleF> dirtyRects;

		public Layer2(Bitmap bitmap, Graphics graphics)
			: this()
		{
			this.bitmap = bitmap;
			this.graphics = graphics;
		}

		public Layer2(GroupLayer group)
			: this()
		{
			this.group = group;
			// No Graphics is made here; SetPendingLayerFrom and AllocateLayerBitmap assign one
			// afterwards, and AllocateLayerBitmap also replaces this bitmap with a rented one.
			bitmap = group.GetBitmap();
		}

		/// <summary>
		/// Shared by both public constructors, so dirtyRects is never null.
		/// </summary>
		private Layer2()
		{
			dirtyRects = new List<RectangleF>();
		}
	}

	/// <summary>
	/// Lazily locked view of one layer's bitmap for row-by-row pointer access. Nothing is locked
	/// until GetLockData or SetRowIndex runs, and Unlock releases the lock only if one was taken,
	/// so it can be called on every entry in a finally block.
	/// </summary>
	internal sealed class LayerBitmapLock
	{
		private Rectangle rect;

		private BitmapData lockData;

		private ImageLockMode lockMode;

		private int rowOffset;

		private int rowIndex;

		private PixelFormat pixelFormat;

		private unsafe byte* scan0;

		public Layer2 layer;

		public LayerBitmapLock(Layer2 layer, Rectangle rect, ImageLockMode lockMode, PixelFormat pixelFormat)
		{
			this.layer = layer;
			this.rect = rect;
			this.lockMode = lockMode;
			this.pixelFormat = pixelFormat;
		}

		public unsafe BitmapData GetLockData()
		{
			// Locks once; later calls return the same BitmapData. With a null bitmap it stays
			// unlocked and returns null.
			if (lockData == null && layer.bitmap != null)
			{
				lockData = layer.bitmap.LockBits(rect, lockMode, pixelFormat);
				scan0 = (byte*)lockData.Scan0;
			}
			return lockData;
		}

		public int GetRowIndex()
		{
			return rowIndex;
		}

		public void SetRowIndex(int row)
		{
			rowIndex = row;
			// Stride is bytes per row, so row 3 with a stride of 400 gives an offset of 1200; this
			// call also triggers the lock on first use.
			rowOffset = rowIndex * GetLockData().Stride;
		}

		/// <summary>
		/// offset is a byte offset within the current row, x * 4 for 32-bit pixels; scan0 is set
		/// only once the bitmap is locked, so SetRowIndex must run first.
		/// </summary>
		public unsafe byte* GetPixelPointer(int offset)
		{
			return scan0 + rowOffset + offset;
		}

		public unsafe byte* GetRowPointer()
		{
			return scan0 + rowOffset;
		}

		public void Unlock()
		{
			if (lockData != null)
			{
				// Clearing lockData lets a later GetLockData lock the bitmap again.
				layer.bitmap.UnlockBits(lockData);
				lockData = null;
			}
		}

		public void Prefetch(int row)
		{
		}

		/// <summary>
		/// Copies pixel[0..3] in order to the row position; in Format32bppArgb memory order those
		/// bytes are blue, green, red and alpha, so pixel needs at least four elements.
		/// </summary>
		public unsafe void WritePixel(int offset, byte[] pixel)
		{
			byte* ptr = GetPixelPointer(offset);
			*ptr = pixel[0];
			ptr[1] = pixel[1];
			ptr[2] = pixel[2];
			ptr[3] = pixel[3];
		}
	}

	/// <summary>
	/// Group settings read by ComputeAlpha and CompositeLayer to decide each pixel's alpha.
	/// applyBlend, isOpaque and usesColorBlend are tested in that order, and curve, when set, maps
	/// luminance to a factor that is then scaled by 255.
	/// </summary>
	public sealed class BlendProfile
	{
		private Func<double, double> curve;

		private bool applyBlend;

		private bool isOpaque;

		private bool usesColorBlend;

		private Color tint;

		public Func<double, double> GetCurve()
		{
			return curve;
		}

		public void SetCurve(Func<double, double> value)
		{
			curve = value;
		}

		public bool GetApplyBlend()
		{
			return applyBlend;
		}

		public void SetApplyBlend(bool value)
		{
			applyBlend = value;
		}

		public bool GetIsOpaque()
		{
			return isOpaque;
		}

		public void SetIsOpaque(bool value)
		{
			isOpaque = value;
		}

		public bool GetUsesColorBlend()
		{
			return usesColorBlend;
		}

		public void SetUsesColorBlend(bool value)
		{
			usesColorBlend = value;
		}

		public Color GetTint()
		{
			return tint;
		}

		public void SetTint(Color value)
		{
			tint = value;
		}

		/// <summary>
		/// Field-by-field copy; the curve delegate reference is shared by both profiles rather than
		/// duplicated.
		/// </summary>
		public BlendProfile Clone()
		{
			BlendProfile copy = new BlendProfile();
			copy.SetCurve(GetCurve());
			copy.SetApplyBlend(GetApplyBlend());
			copy.SetIsOpaque(GetIsOpaque());
			copy.SetUsesColorBlend(GetUsesColorBlend());
			copy.SetTint(GetTint());
			return copy;
		}
	}

	/// <summary>
	/// Describes one group passed to BeginGroup and EndGroup. Its bitmap is replaced with a rented
	/// one when the group begins, so the GroupLayer and its Layer2 point at the same pixels, and
	/// IsIsolated together with IsKnockout makes BlendRegion blend in Normal mode.
	/// </summary>
	public sealed class GroupLayer : IBlendGroup
	{
		private BlendProfile settings;

		private Bitmap bitmap;

		private bool isKnockout;

		private bool isIsolated;

		public GroupLayer(Bitmap bitmap, bool knockout, bool isolated, BlendProfile settings)
		{
			SetBitmap(bitmap);
			SetIsIsolated(isolated);
			SetIsKnockout(knockout);
			SetSettings(settings);
		}

		public BlendProfile GetSettings()
		{
			return settings;
		}

		private void SetSettings(BlendProfile value)
		{
			settings = value;
		}

		public Bitmap GetBitmap()
		{
			return bitmap;
		}

		internal void SetBitmap(Bitmap value)
		{
			bitmap = value;
		}

		[SpecialName]
		public bool IsKnockout()
		{
			return isKnockout;
		}

		private void SetIsKnockout(bool value)
		{
			isKnockout = value;
		}

		[SpecialName]
		public bool IsIsolated()
		{
			return isIsolated;
		}

		private void SetIsIsolated(bool value)
		{
			isIsolated = value;
		}
	}

	/// <summary>
	/// Every method here that receives this interface casts it to GroupLayer, so any other
	/// implementation raises an InvalidCastException.
	/// </summary>
	public interface IBlendGroup
	{
		bool IsKnockout();

		bool IsIsolated();
	}

	/// <summary>
	/// Base layer's graphics; CreateGraphics copies its quality settings, transform and clip to
	/// every new surface, and ApplyClip resets or sets its clip.
	/// </summary>
	private readonly Graphics baseGraphics;

	/// <summary>
	/// Its size and resolution define every rented and work bitmap and the clamp limits in
	/// CompositeLayer and BlendRegion.
	/// </summary>
	private readonly Bitmap sourceBitmap;

	/// <summary>
	/// Color used by the next clear. ClearGraphics and EndGroupWithBlend reset it to Transparent,
	/// so a color from BeginClearedGroup applies to one newly rented bitmap.
	/// </summary>
	private Color clearColor;

	private Graphics workGraphics;

	/// <summary>
	/// Shared scratch bitmap, created on first need and then reused, that receives drawing for
	/// non-Normal blends until FlushDirtyBlend merges it.
	/// </summary>
	private Bitmap workBitmap;

	/// <summary>
	/// Set by AddRectToAllLayers and cleared by FlushDirtyBlend; while set, every mode except
	/// Normal routes drawing to the work bitmap.
	/// </summary>
	private bool hasDirtyBlend;

	/// <summary>
	/// False means the work bitmap still needs clearing before drawing; EnsureWorkCleared sets it,
	/// and FlushDirtyBlend blends only when it is true.
	/// </summary>
	private bool workPrepared;

	/// <summary>
	/// Cached last entry of layers, refreshed after each add or removal.
	/// </summary>
	private Layer2 topLayer;

	/// <summary>
	/// Open groups in begin order; EndGroup must pop the same group it is given. Its count plus one
	/// sizes the lock array in BlendRegion, which matches layers.Count while every BeginGroup has
	/// added a layer.
	/// </summary>
	private readonly Stack<IBlendGroup> groupStack = new Stack<IBlendGroup>();

	/// <summary>
	/// Index 0 is the base layer from the constructor; each BeginGroup appends one and EndGroup
	/// removes the matching one.
	/// </summary>
	private readonly List<Layer2> layers = new List<Layer2>();

	/// <summary>
	/// Area of the current blended operation; Empty means the whole bitmap for both clearing and
	/// flushing.
	/// </summary>
	private RectangleF dirtyBlendRect = RectangleF.Empty;

	private Bitmap spareBitmap;

	private Graphics spareGraphics;

	private RectangleF pendingRect = RectangleF.Empty;

	/// <summary>
	/// Group layer kept after EndGroupWithBlend or SetPendingLayerFrom; while compositing is not
	/// paused, BlendRegion uses it as a mask.
	/// </summary>
	private Layer2 pendingLayer;

	private bool compositingPaused;

	private bool bypassBlend;

	private Region clipRegion;

	private bool clipApplied;

	private CompositorFlags flags;

	private GraphicsUnit pageUnit = GraphicsUnit.Pixel;

	private RectangleF dirtyBounds;

	/// <summary>
	/// Handed out by GetIsolationStack for callers to push and pop; IsIsolated only peeks at it.
	/// </summary>
	private readonly Stack<bool> isolationStack = new Stack<bool>();

	/// <summary>
	/// Pixels per 1/72 inch, set only by the unit-taking constructor; after the two-argument
	/// constructor both factors remain 0.
	/// </summary>
	private float scaleX;

	private float scaleY;

	/// <summary>
	/// Bitmaps returned by EndGroup after blending, reused by BeginGroup when reusePending is
	/// false.
	/// </summary>
	private readonly Stack<Bitmap> bitmapPool = new Stack<Bitmap>();

	/// <summary>
	/// Bitmaps of committed pending layers, reused by BeginGroup when reusePending is true, as
	/// BeginClearedGroup requests.
	/// </summary>
	private readonly Stack<Bitmap> pendingBitmapPool = new Stack<Bitmap>();

	public LayerCompositor(Bitmap bitmap, Graphics graphics)
	{
		sourceBitmap = bitmap;
		baseGraphics = graphics;
		// The base layer wraps the caller's bitmap and graphics; Dispose later disposes both, so
		// the compositor takes ownership of them.
		layers.Add(new Layer2(bitmap, graphics));
		topLayer = GetTopLayer();
		clearColor = Color.Transparent;
	}

	public LayerCompositor(Bitmap bitmap, Graphics graphics, GraphicsUnit unit)
		: this(bitmap, graphics)
	{
		pageUnit = unit;
		if (sourceBitmap != null)
		{
			// Resolution divided by 72 converts 1/72-inch units to pixels: a 144 dpi bitmap gives
			// 2, a 96 dpi one about 1.333.
			scaleX = sourceBitmap.HorizontalResolution / 72f;
			scaleY = sourceBitmap.VerticalResolution / 72f;
		}
	}

	public RectangleF GetDirtyBounds()
	{
		return dirtyBounds;
	}

	public void SetDirtyBounds(RectangleF value)
	{
		dirtyBounds = value;
	}

	public CompositorFlags GetFlags()
	{
		return flags;
	}

	public void SetFlags(CompositorFlags value)
	{
		flags = value;
	}

	public Stack<bool> GetIsolationStack()
	{
		return isolationStack;
	}

	public bool IsIsolated()
	{
		// An empty stack reads as not isolated instead of throwing from Peek.
		if (isolationStack.Count == 0)
		{
			return false;
		}
		return isolationStack.Peek();
	}

	public Layer2 GetPendingLayer()
	{
		// Pausing hides the pending layer without clearing it, so BlendRegion takes the unmasked
		// path until ResumeCompositing.
		if (compositingPaused)
		{
			return null;
		}
		return pendingLayer;
	}

	public void SetPendingLayer(Layer2 layer)
	{
		pendingLayer = layer;
	}

	public void CommitPendingLayer()
	{
		if (pendingLayer != null)
		{
			// Only the bitmap is pooled; pendingLayer itself stays set, and the callers here
			// overwrite it right after.
			pendingBitmapPool.Push(pendingLayer.bitmap);
		}
	}

	public bool GetBypassBlend()
	{
		return bypassBlend;
	}

	public void SetBypassBlend(bool value)
	{
		bypassBlend = value;
	}

	public Graphics GetGraphics(BlendMode2 mode)
	{
		Graphics clipped = null;
		// On the first call after a new clip region, ApplyClip installs the clip on every surface
		// and hands back the one this mode draws to; later calls fall through to the same choice
		// below.
		ApplyClip(ref clipped, mode);
		if (clipped != null)
		{
			return clipped;
		}
		if (UsesWorkBitmap(mode))
		{
			EnsureWorkBitmap();
			// Clears the dirty area of the work bitmap only once per blended operation, before the
			// caller draws.
			EnsureWorkCleared();
			return workGraphics;
		}
		return topLayer.graphics;
	}

	public Graphics GetWorkGraphics()
	{
		return workGraphics;
	}

	public Bitmap GetBitmapForBlend(BlendMode2 mode)
	{
		// Uses the same rule as GetGraphics, so the bitmap returned here is the one that graphics
		// draws on.
		if (UsesWorkBitmap(mode))
		{
			return workBitmap;
		}
		return topLayer.bitmap;
	}

	public Bitmap GetSourceBitmap()
	{
		return sourceBitmap;
	}

	public Graphics GetBaseGraphics()
	{
		return baseGraphics;
	}

	public void ExpandDirtyBounds(RectangleF rect)
	{
		// RectangleF.Union spans the minimum and maximum of both rectangles, so starting from
		// Empty pulls the origin in: Empty with (10, 10, 5, 5) gives (0, 0, 15, 15).
		dirtyBounds = RectangleF.Union(dirtyBounds, rect);
	}

	internal void ScaleRect(ref RectangleF rect)
	{
		// Scales position and size alike; at factor 2, (1, 2, 3, 4) becomes (2, 4, 6, 8).
		rect = new RectangleF(rect.X * scaleX, rect.Y * scaleY, rect.Width * scaleX, rect.Height * scaleY);
	}

	public void AddRectToTopLayer(RectangleF rect, bool inflate, bool scale)
	{
		// With SkipDirtyTracking set nothing is recorded, so EndGroup later finds no dirty area
		// and blends nothing.
		if ((GetFlags() & CompositorFlags.SkipDirtyTracking) == 0)
		{
			if (scale)
			{
				ScaleRect(ref rect);
			}
			if (inflate)
			{
				// Inflation follows scaling, so the 5-unit margin is in pixels: (10, 10, 20, 20)
				// becomes (5, 5, 30, 30).
				rect.Inflate(5f, 5f);
			}
			// Only the top layer records the rectangle; EndGroup for that group unites these to
			// get its blend area.
			layers[layers.Count - 1].dirtyRects.Add(rect);
		}
	}

	public void AddRectToAllLayers(RectangleF rect, bool inflate, bool scale, bool prepared)
	{
		if ((GetFlags() & CompositorFlags.SkipDirtyTracking) == 0)
		{
			if (scale)
			{
				ScaleRect(ref rect);
			}
			if (inflate)
			{
				rect.Inflate(5f, 5f);
			}
			// The last call wins: dirtyBlendRect is replaced rather than united, and hasDirtyBlend
			// routes later non-Normal drawing to the work bitmap.
			dirtyBlendRect = rect;
			hasDirtyBlend = true;
			// Passing false makes the next GetGraphics clear the work bitmap around this
			// rectangle; true keeps its contents.
			workPrepared = prepared;
			// Every layer, base included, receives the rectangle so each enclosing group blends
			// this area when it ends.
			for (int index = layers.Count - 1; index >= 0; index--)
			{
				layers[index].dirtyRects.Add(rect);
			}
		}
	}

	public void FlushDirtyBlend(BlendOptions options)
	{
		if ((GetFlags() & CompositorFlags.SkipDirtyTracking) == 0)
		{
			// Blends only when drawing went to the work bitmap and it was prepared; otherwise
			// nothing is merged, but the pending state is still reset.
			if (UsesWorkBitmap(options.Mode) && workPrepared && workBitmap != null)
			{
				// An Empty dirty rectangle falls back to the full size of the base bitmap.
				BlendRegion(background: false, options, workBitmap, (dirtyBlendRect != RectangleF.Empty) ? dirtyBlendRect : new RectangleF(0f, 0f, sourceBitmap.Width, sourceBitmap.Height));
			}
			hasDirtyBlend = false;
			dirtyBlendRect = RectangleF.Empty;
		}
	}

	public void SetClipRegion(Region region)
	{
		// null is ignored, and so is the same Region instance by reference, so the clip is
		// re-applied only when a different region arrives.
		if (region != null && clipRegion != region)
		{
			clipRegion = region;
			clipApplied = false;
		}
	}

	[SecuritySafeCritical]
	public static void CopyScanLine(BitmapData data, byte[] row, int y)
	{
		// Copies exactly Stride bytes of row y, so row must be at least Stride long and the data
		// must still be locked.
		System.Runtime.InteropServices.Marshal.Copy(new IntPtr((long)data.Scan0 + (long)(y * data.Stride)), row, 0, data.Stride);
	}

	[SecuritySafeCritical]
	public static void CopyScanLine(byte[] row, BitmapData data, int y)
	{
		System.Runtime.InteropServices.Marshal.Copy(row, 0, new IntPtr((long)data.Scan0 + (long)(y * data.Stride)), data.Stride);
	}

	[SecuritySafeCritical]
	public unsafe static Span<byte> GetScanLineSpan(BitmapData data, int y)
	{
		// The span points straight into the locked bitmap memory and is valid only until
		// UnlockBits.
		return new Span<byte>((void*)(data.Scan0 + (long)y * (long)data.Stride), data.Stride);
	}

	public void Dispose()
	{
		if (workGraphics != null)
		{
			workGraphics.Dispose();
		}
		if (workBitmap != null)
		{
			workBitmap.Dispose();
		}
		if (baseGraphics != null)
		{
			baseGraphics.Dispose();
		}
		if (sourceBitmap != null)
		{
			sourceBitmap.Dispose();
		}
		if (spareBitmap != null)
		{
			spareBitmap.Dispose();
		}
		if (spareGraphics != null)
		{
			spareGraphics.Dispose();
		}
		// Starts at 1 because layers[0] holds baseGraphics and sourceBitmap, already disposed
		// above.
		for (int index = 1; index < layers.Count; index++)
		{
			if (layers[index].graphics != null)
			{
				layers[index].graphics.Dispose();
			}
			if (layers[index].bitmap != null)
			{
				layers[index].bitmap.Dispose();
			}
		}
		if (pendingLayer != null && pendingLayer.graphics != null)
		{
			pendingLayer.graphics.Dispose();
		}
		foreach (Bitmap pooled in bitmapPool)
		{
			pooled.Dispose();
		}
		foreach (Bitmap pooled in pendingBitmapPool)
		{
			pooled.Dispose();
		}
	}

	public void SetPendingLayerFrom(IBlendGroup group, bool commit)
	{
		Layer2 layer = null;
		if (group != null)
		{
			// Wraps the group's current bitmap in a new layer with its own graphics; a null group
			// leaves the pending layer cleared.
			layer = new Layer2((GroupLayer)group);
			layer.graphics = CreateGraphics(layer.bitmap);
		}
		if (commit)
		{
			// Committing moves the previous pending bitmap into pendingBitmapPool before
			// pendingLayer is replaced.
			CommitPendingLayer();
		}
		pendingLayer = layer;
	}

	public void BeginClearedGroup(IBlendGroup group, Color color)
	{
		clearColor = color;
		// reusePending true takes the bitmap from pendingBitmapPool first, and the chosen color is
		// used by ClearGraphics for that bitmap only.
		BeginGroup(group, reusePending: true);
	}

	public void EndGroupWithBlend(IBlendGroup group, BlendOptions options, bool commit)
	{
		// compositeHandled true skips blending and keeps the group's bitmap and graphics alive, so
		// the layer can become the pending mask; options are not used on this path.
		Layer2 layer = EndGroup(group, options, compositeHandled: true);
		if (commit)
		{
			CommitPendingLayer();
		}
		pendingLayer = layer;
		clearColor = Color.Transparent;
	}

	public void BeginGroup(IBlendGroup group, bool reusePending)
	{
		if ((GetFlags() & CompositorFlags.SkipGroups) == 0)
		{
			// The stack push and the layer add happen together, so BlendRegion's lock array, sized
			// from groupStack, covers every layer.
			GroupLayer groupLayer = (GroupLayer)group;
			groupStack.Push(groupLayer);
			Layer2 layer = new Layer2(groupLayer);
			// Allocated before the layer joins the list, so ClearGraphics copies the clip of the
			// enclosing layer, which is still topLayer.
			AllocateLayerBitmap(layer, reusePending);
			layers.Add(layer);
			topLayer = GetTopLayer();
		}
	}

	public void EndGroup(IBlendGroup group, BlendOptions options)
	{
		EndGroup(group, options, compositeHandled: false);
	}

	public void PauseCompositing()
	{
		compositingPaused = true;
	}

	public void ResumeCompositing()
	{
		compositingPaused = false;
	}

	private void ApplyClip(ref Graphics graphics, BlendMode2 mode)
	{
		if (clipApplied || clipRegion == null)
		{
			return;
		}
		RectangleF bounds;
		if (UsesWorkBitmap(mode))
		{
			EnsureWorkBitmap();
			EnsureWorkCleared();
			bounds = clipRegion.GetBounds(workGraphics);
			graphics = workGraphics;
		}
		else
		{
			// The non-work path measures and clips against the top layer's graphics, whose
			// transform and page unit came from CreateGraphics.
			bounds = clipRegion.GetBounds(topLayer.graphics);
			graphics = topLayer.graphics;
		}
		// Huge bounds mean an effectively unbounded region, so the clip is reset on every graphics
		// and the region is marked applied.
		if (bounds.Width > 1E+07f || bounds.Height > 1E+07f)
		{
			baseGraphics.ResetClip();
			if (workGraphics != null)
			{
				workGraphics.ResetClip();
			}
			foreach (Layer2 item in layers)
			{
				item.graphics.ResetClip();
			}
			clipApplied = true;
			return;
		}
		// The region goes to the base, work and every layer graphics, not only the returned one,
		// so later drawing on any surface is clipped alike.
		baseGraphics.Clip = clipRegion;
		if (workGraphics != null)
		{
			workGraphics.Clip = clipRegion;
		}
		foreach (Layer2 item in layers)
		{
			item.graphics.Clip = clipRegion;
		}
		clipApplied = true;
	}

	private Layer2 GetTopLayer()
	{
		return layers[layers.Count - 1];
	}

	private void AllocateLayerBitmap(Layer2 layer, bool reusePending)
	{
		RentBitmap(out var bitmap, out var graphics, reusePending);
		layer.bitmap = bitmap;
		layer.group.SetBitmap(bitmap);
		layer.graphics = graphics;
	}

	private void EnsureWorkCleared()
	{
		// Runs once per blended operation; AddRectToAllLayers with prepared false arms it again.
		if (!workPrepared)
		{
			if (dirtyBlendRect == RectangleF.Empty)
			{
				workGraphics.Clear(clearColor);
			}
			else
			{
				Region clip = workGraphics.Clip;
				// Clears only the dirty rectangle plus 5 pixels on each side, matching the
				// recording margin: (10, 10, 20, 20) clears (5, 5, 30, 30). The previous clip is
				// saved and restored around it.
				workGraphics.Clip = new Region(new RectangleF(dirtyBlendRect.X - 5f, dirtyBlendRect.Y - 5f, dirtyBlendRect.Width + 10f, dirtyBlendRect.Height + 10f));
				workGraphics.Clear(clearColor);
				workGraphics.Clip = clip;
			}
			workPrepared = true;
		}
	}

	private void ClearGraphics(Graphics graphics)
	{
		// A new Region is infinite, so the whole bitmap is cleared regardless of the clip copied
		// from the base graphics.
		graphics.Clip = new Region();
		graphics.Clear(clearColor);
		// Afterwards the surface takes the top layer's clip, and clearColor is reset so a special
		// color applies once.
		graphics.Clip = topLayer.graphics.Clip;
		clearColor = Color.Transparent;
	}

	private void EnsureWorkBitmap()
	{
		if (workBitmap == null)
		{
			workBitmap = CreateWorkBitmap();
			workGraphics = CreateGraphics(workBitmap);
		}
	}

	private void RentBitmap(out Bitmap bitmap, out Graphics graphics, bool reusePending)
	{
		// Reused bitmaps are cleared before use because they still hold earlier pixels.
		Stack<Bitmap> stack = (reusePending ? pendingBitmapPool : bitmapPool);
		if (stack.Count > 0)
		{
			bitmap = stack.Pop();
			graphics = CreateGraphics(bitmap);
			ClearGraphics(graphics);
			return;
		}
		// New bitmaps match the base size and resolution, so rows and offsets line up with every
		// other layer in BlendRegion and CompositeLayer.
		bitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format32bppArgb);
		bitmap.SetResolution(sourceBitmap.HorizontalResolution, sourceBitmap.VerticalResolution);
		graphics = CreateGraphics(bitmap);
		ClearGraphics(graphics);
	}

	private Bitmap CreateWorkBitmap()
	{
		Bitmap obj = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format32bppArgb);
		obj.SetResolution(sourceBitmap.HorizontalResolution, sourceBitmap.VerticalResolution);
		return obj;
	}

	private Graphics CreateGraphics(Bitmap bitmap)
	{
		// Copies the base graphics' quality, transform, clip and the chosen page unit so drawing
		// on any layer lands at the same pixels as on the base; CompositingMode is forced to
		// SourceOver.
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

	private bool UsesWorkBitmap(BlendMode2 mode)
	{
		// Non-Normal modes need the work bitmap only while a dirty blend is pending; bypassBlend
		// forces it for every mode.
		if (hasDirtyBlend && mode != BlendMode2.Normal)
		{
			return true;
		}
		return bypassBlend;
	}

	/// <summary>
	/// Rewrites only the alpha byte of the work bitmap inside bounds, using the layer as a mask. It
	/// reads layer.group and workBitmap, so it needs a group layer and an existing work bitmap,
	/// both 32-bit and of the base size.
	/// </summary>
	internal void CompositeLayer(Layer2 layer, BlendOptions options, RectangleF bounds)
	{
		if (layer == null)
		{
			return;
		}
		ScaleRect(ref bounds);
		BitmapData targetData = null;
		BitmapData layerData = null;
		// Floor and ceiling widen to whole pixels and the limits are inclusive: (10.4, 3.2, 20, 5)
		// gives columns 10..31 and rows 3..9, capped at Width-1 and Height-1.
		int left = Math.Max((int)Math.Floor(bounds.Left), 0);
		int top = Math.Max((int)Math.Floor(bounds.Top), 0);
		int right = Math.Min((int)Math.Ceiling(bounds.Right), sourceBitmap.Width - 1);
		int bottom = Math.Min((int)Math.Ceiling(bounds.Bottom), sourceBitmap.Height - 1);
		Bitmap target = workBitmap;
		// A span of zero or less returns before any bitmap is locked, and so does a single row or
		// column.
		if (bottom - top <= 0 || right - left <= 0)
		{
			return;
		}
		try
		{
			targetData = target.LockBits(new Rectangle(0, 0, target.Width, target.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			layerData = layer.bitmap.LockBits(new Rectangle(0, 0, layer.bitmap.Width, layer.bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			// Whole rows are copied in and out, so pixels outside left..right are written back
			// unchanged.
			byte[] targetRow = new byte[targetData.Stride];
			bool hasSettings = layer.group.GetSettings() != null;
			bool opaque = hasSettings && layer.group.GetSettings().GetIsOpaque();
			byte[] layerRow = new byte[layerData.Stride];
			for (int y = top; y <= bottom; y++)
			{
				CopyScanLine(targetData, targetRow, y);
				CopyScanLine(layerData, layerRow, y);
				for (int x = left; x <= right; x++)
				{
					int offset = x * 4;
					// A fully transparent layer pixel clears the target's alpha.
					if (layerRow[offset + 3] == 0)
					{
						targetRow[offset + 3] = 0;
						continue;
					}
					byte alpha = targetRow[offset + 3];
					// The layer's first byte, blue in BGRA order, scales the target alpha: blue
					// 128 with alpha 200 gives 128*200/255 = 100.
					byte maskedAlpha = (byte)(layerRow[offset] * alpha / 255);
					if (hasSettings)
					{
						// Opaque settings force full alpha; other settings defer to ComputeAlpha,
						// and no settings keep the masked value.
						if (opaque)
						{
							targetRow[offset + 3] = byte.MaxValue;
						}
						else
						{
							targetRow[offset + 3] = ComputeAlpha(layer.group, layerRow, offset, maskedAlpha, alpha);
						}
					}
					else
					{
						targetRow[offset + 3] = maskedAlpha;
					}
				}
				CopyScanLine(targetRow, targetData, y);
			}
		}
		finally
		{
			// Both unlocks sit in finally so a failure mid-loop still releases the bitmaps.
			if (targetData != null)
			{
				target.UnlockBits(targetData);
			}
			if (layerData != null)
			{
				layer.bitmap.UnlockBits(layerData);
			}
		}
	}

	/// <summary>
	/// Merges source into the top layer over bounds. It builds one lazily locked view per layer,
	/// read-only below and read-write for the top, locks the source and, when a pending layer is
	/// visible, that layer's bitmap as a mask, then hands rows top..bottom and columns left..right
	/// to AlphaMaskRenderer or RowProcessor.
	/// </summary>
	private void BlendRegion(bool background, BlendOptions options, Bitmap source, RectangleF bounds)
	{
		int bytesPerPixel = 4;
		// groupStack has one entry fewer than layers while every group added a layer, so indexes
		// 0..layers.Count-1 fit.
		LayerBitmapLock[] locks = new LayerBitmapLock[groupStack.Count + 1];
		BitmapData sourceData = null;
		BitmapData maskData = null;
		// Null while compositing is paused, which selects RowProcessor.
		Layer2 maskLayer = GetPendingLayer();
		bool hasMask = maskLayer != null;
		int left = Math.Max((int)Math.Floor(bounds.Left), 0);
		int top = Math.Max((int)Math.Floor(bounds.Top), 0);
		int right = Math.Min((int)Math.Ceiling(bounds.Right), sourceBitmap.Width - 1);
		int bottom = Math.Min((int)Math.Ceiling(bounds.Bottom), sourceBitmap.Height - 1);
		if (bottom - top <= 0 || right - left <= 0)
		{
			return;
		}
		try
		{
			// Every lock covers the full bitmap, sized from source, which all layers here share;
			// bounds only limit the rows and columns processed.
			Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
			PixelFormat format = PixelFormat.Format32bppArgb;
			for (int index = 0; index < layers.Count - 1; index++)
			{
				locks[index] = new LayerBitmapLock(layers[index], rect, ImageLockMode.ReadOnly, format);
			}
			LayerBitmapLock topLock = new LayerBitmapLock(layers[layers.Count - 1], rect, ImageLockMode.ReadWrite, format);
			locks[layers.Count - 1] = topLock;
			sourceData = source.LockBits(rect, ImageLockMode.ReadOnly, format);
			if (hasMask)
			{
				maskData = maskLayer.bitmap.LockBits(rect, ImageLockMode.ReadOnly, format);
			}
			GroupLayer group = topLock.layer.group;
			// Changes only this call's copy of options, since BlendOptions is a struct passed by
			// value.
			if (group != null && group.IsIsolated() && group.IsKnockout())
			{
				options.Mode = BlendMode2.Normal;
			}
			LayerCompositor2 processor = null;
			if (hasMask)
			{
				processor = new AlphaMaskRenderer(options, topLock, locks, background, bytesPerPixel, sourceData, maskData, maskLayer);
			}
			else
			{
				processor = new RowProcessor(options, topLock, locks, background, bytesPerPixel, sourceData);
			}
			processor.ProcessRows(top, bottom, left, right);
		}
		finally
		{
			// Locks never used stay unlocked, and Unlock skips them.
			foreach (LayerBitmapLock layerLock in locks)
			{
				layerLock.Unlock();
			}
			if (sourceData != null)
			{
				source.UnlockBits(sourceData);
			}
			if (maskData != null)
			{
				maskLayer.bitmap.UnlockBits(maskData);
			}
		}
	}

	/// <summary>
	/// Tests the group's settings in a fixed order: without applyBlend it keeps maskedAlpha, opaque
	/// gives 255, without usesColorBlend it keeps maskedAlpha; otherwise the pixel's luminance goes
	/// through the curve or is multiplied with the target's alpha.
	/// </summary>
	internal static byte ComputeAlpha(GroupLayer group, Span<byte> pixels, int offset, byte maskedAlpha, byte alpha)
	{
		if (!group.GetSettings().GetApplyBlend())
		{
			return maskedAlpha;
		}
		if (group.GetSettings().GetIsOpaque())
		{
			return byte.MaxValue;
		}
		if (!group.GetSettings().GetUsesColorBlend())
		{
			return maskedAlpha;
		}
		// Pixels are in BGRA order, so offset+2 is red and offset is blue.
		byte luminance = Luminance(pixels[offset + 2], pixels[offset + 1], pixels[offset]);
		if (group.GetSettings().GetCurve() != null)
		{
			// The curve receives luminance on a 0..255 scale and its result is multiplied by 255:
			// a result of 0.5 becomes (byte)127.5 = 127.
			return (byte)(group.GetSettings().GetCurve()(luminance) * 255.0);
		}
		return LayerCompositor2.MultiplyChannel(luminance, alpha);
	}

	/// <summary>
	/// Mixes two channel values by alpha: the weights alpha and 255 - alpha sum to 255, so alpha
	/// 255 keeps only source and 0 only destination before DivideBy255.
	/// </summary>
	internal static byte BlendChannel(byte source, byte alpha, byte destination)
	{
		return LayerCompositor2.DivideBy255(source * alpha + destination * (255 - alpha));
	}

	/// <summary>
	/// Groups must end in reverse order of BeginGroup. The matching layer leaves layers; when
	/// compositeHandled is false its dirty rectangles are united, its bitmap blended into the new
	/// top layer, its graphics disposed and its bitmap pooled, and null is returned. Otherwise the
	/// layer comes back intact.
	/// </summary>
	private Layer2 EndGroup(IBlendGroup group, BlendOptions options, bool compositeHandled)
	{
		if ((GetFlags() & CompositorFlags.SkipGroups) != 0)
		{
			return null;
		}
		Layer2 layer = null;
		RectangleF bounds = RectangleF.Empty;
		GroupLayer groupLayer = (GroupLayer)group;
		// Pops before comparing, so a mismatched group is still gone from the stack when the
		// exception is thrown; with no open group Pop itself throws.
		if (!groupStack.Pop().Equals(group))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581210477));
		}
		// Searches from the top because the ending group is normally the last layer.
		for (int index = layers.Count - 1; index >= 0; index--)
		{
			Layer2 candidate = layers[index];
			if (candidate.group == group)
			{
				layer = candidate;
				layers.Remove(layer);
				break;
			}
		}
		if (!compositeHandled)
		{
			try
			{
				if (groupLayer.GetBitmap() != null)
				{
					if (layer != null && layer.dirtyRects.Count > 0)
					{
						// Starts from the first rectangle rather than Empty so Union does not pull
						// the origin into the area.
						bounds = layer.dirtyRects[0];
						if (layer.dirtyRects.Count > 1)
						{
							for (int i = 1; i < layer.dirtyRects.Count; i++)
							{
								bounds = RectangleF.Union(bounds, layer.dirtyRects[i]);
							}
						}
					}
					// No recorded drawing means nothing to blend, but the bitmap is still pooled
					// below.
					if (bounds != RectangleF.Empty)
					{
						// The layer was already removed, so the blend target is the enclosing
						// layer.
						BlendRegion(background: true, options, groupLayer.GetBitmap(), bounds);
					}
				}
			}
			finally
			{
				// In finally so the bitmap returns to the pool even if blending throws.
				if (layer != null)
				{
					if (layer.graphics != null)
					{
						layer.graphics.Dispose();
					}
					ReturnBitmap(layer.bitmap);
				}
			}
			layer = null;
		}
		topLayer = GetTopLayer();
		return layer;
	}

	/// <summary>
	/// Pooled bitmaps keep their pixels; RentBitmap clears them when they are reused.
	/// </summary>
	private void ReturnBitmap(Bitmap bitmap)
	{
		bitmapPool.Push(bitmap);
	}

	/// <summary>
	/// The methods from here to BlendLuminosity weight each channel by the other pixel's alpha and
	/// write three channel results in BGR order to result; none writes alpha. This one scales each
	/// source channel by the destination alpha.
	/// </summary>
	internal unsafe static void BlendDestinationIn(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte destinationAlpha = destination[3 + destinationOffset];
		for (int i = 0; i < 3; i++)
		{
			result[i] = LayerCompositor2.MultiplyChannel(source[sourceOffset + i], destinationAlpha);
		}
	}

	internal unsafe static void BlendMultiply(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			result[i] = LayerCompositor2.MultiplyChannel(source[sourceOffset + i], destination[destinationOffset + i]);
		}
	}

	internal unsafe static void BlendNegation(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		byte alphaProduct = LayerCompositor2.MultiplyChannel(sourceAlpha, destinationAlpha);
		for (int i = 0; i < 3; i++)
		{
			// Subtracts the product of each pixel's alpha-minus-channel from the alpha product,
			// clamped to a byte.
			result[i] = LayerCompositor2.ClampToByte(alphaProduct - LayerCompositor2.MultiplyChannel((byte)(sourceAlpha - source[sourceOffset + i]), (byte)(destinationAlpha - destination[destinationOffset + i])));
		}
	}

	internal unsafe static void BlendDifference(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			// Absolute difference of each channel weighted by the other pixel's alpha.
			result[i] = (byte)Math.Abs(LayerCompositor2.MultiplyChannel(source[sourceOffset + i], destinationAlpha) - LayerCompositor2.MultiplyChannel(destination[destinationOffset + i], sourceAlpha));
		}
	}

	internal unsafe static void BlendReflect(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		byte alphaProduct = LayerCompositor2.MultiplyChannel(sourceAlpha, destinationAlpha);
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			byte sourceValue = source[sourceOffset + i];
			// Branches on whether the destination channel is below half its alpha: the lower
			// branch doubles the channel product, the upper one combines both alpha-weighted
			// channels minus their product and the alpha product.
			if (2 * destinationValue < destinationAlpha)
			{
				result[i] = (byte)(2 * LayerCompositor2.MultiplyChannel(sourceValue, destinationValue));
			}
			else
			{
				result[i] = (byte)(2 * LayerCompositor2.MultiplyChannel(destinationAlpha, sourceValue) + 2 * LayerCompositor2.MultiplyChannel(sourceAlpha, destinationValue) - 2 * LayerCompositor2.MultiplyChannel(destinationValue, sourceValue) - alphaProduct);
			}
		}
	}

	internal unsafe static void BlendColorBurn(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		byte alphaProduct = LayerCompositor2.MultiplyChannel(sourceAlpha, destinationAlpha);
		int sourceAlphaSquared = sourceAlpha * sourceAlpha;
		for (int i = 0; i < 3; i++)
		{
			byte sourceValue = source[sourceOffset + i];
			// A zero source channel yields 0 without dividing; a negative value is clamped to 0 on
			// the next line.
			int value = (sourceValue == 0) ? 0 : (alphaProduct - sourceAlphaSquared * (destinationAlpha - destination[destinationOffset + i]) / (255 * sourceValue));
			result[i] = (byte)((value > 0) ? value : 0);
		}
	}

	internal unsafe static void BlendColorDodgeAlt(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		// Raw product of the two alphas, not scaled back to a byte as in the other methods.
		int alphaProduct = destinationAlpha * sourceAlpha;
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			byte sourceValue = source[sourceOffset + i];
			byte value;
			if (destinationValue == 0)
			{
				value = 0;
			}
			else
			{
				int scaled = destinationValue * sourceAlpha;
				// When sourceValue equals or exceeds sourceAlpha the right side is 0 or less, so
				// this branch wins; the else branch runs only when sourceAlpha exceeds
				// sourceValue, keeping its divisor positive.
				if (scaled >= alphaProduct - sourceValue * destinationAlpha)
				{
					value = LayerCompositor2.MultiplyChannel(destinationAlpha, sourceAlpha);
				}
				else
				{
					value = LayerCompositor2.DivideBy255(scaled * sourceAlpha / (sourceAlpha - sourceValue));
				}
			}
			result[i] = value;
		}
	}

	internal unsafe static void BlendDarken(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			// Keeps the smaller alpha-weighted channel; BlendLighten below keeps the larger.
			result[i] = Math.Min(LayerCompositor2.MultiplyChannel(source[sourceOffset + i], destinationAlpha), LayerCompositor2.MultiplyChannel(destination[destinationOffset + i], sourceAlpha));
		}
	}

	internal unsafe static void BlendLighten(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			result[i] = Math.Max(LayerCompositor2.MultiplyChannel(source[sourceOffset + i], destinationAlpha), LayerCompositor2.MultiplyChannel(destination[destinationOffset + i], sourceAlpha));
		}
	}

	internal unsafe static void BlendExclusion(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			byte sourceValue = source[sourceOffset + i];
			byte destinationValue = destination[destinationOffset + i];
			// Computes s*da + d*sa - 2*s*d before DivideBy255.
			result[i] = LayerCompositor2.DivideBy255(sourceValue * destinationAlpha + destinationValue * sourceAlpha - 2 * sourceValue * destinationValue);
		}
	}

	internal unsafe static void BlendSoftLight(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			// Both channels pass through CombineAlpha with their alpha before the soft-light
			// formula, and the result is multiplied by both alphas.
			byte destinationValue = LayerCompositor2.CombineAlpha(destinationAlpha, destination[destinationOffset + i]);
			byte sourceValue = LayerCompositor2.CombineAlpha(sourceAlpha, source[sourceOffset + i]);
			// 65025 is 255 squared, so the dark branch is d - (255-2s)*d*(255-d)/255²: s 64 and d
			// 128 give 128 - 2064512/65025 = 128 - 31 = 97. The bright branch moves d toward
			// sqrt(255*d) for d of 64 or more, or toward a cubic in d below that.
			byte value = ((sourceValue < 128) ? ((byte)((int)destinationValue - (255 - 2 * sourceValue) * destinationValue * (255 - destinationValue) / 65025)) : ((byte)((int)destinationValue + (2 * sourceValue - 255) * ((((destinationValue >= 64) ? ((int)Math.Sqrt(255.0 * (double)(int)destinationValue)) : ((((16 * destinationValue - 3060) * destinationValue / 255 + 1020) * destinationValue) / 255))) - destinationValue) / 255)));
			result[i] = LayerCompositor2.MultiplyChannel(LayerCompositor2.MultiplyChannel(value, destinationAlpha), sourceAlpha);
		}
	}

	internal unsafe static void BlendReflectSwapped(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		byte destinationAlpha = destination[destinationOffset + 3];
		byte alphaProduct = LayerCompositor2.MultiplyChannel(sourceAlpha, destinationAlpha);
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			byte sourceValue = source[sourceOffset + i];
			// Same as BlendReflect with the roles swapped: the branch is chosen by the source
			// channel against the source alpha.
			if (2 * sourceValue < sourceAlpha)
			{
				result[i] = (byte)(2 * LayerCompositor2.MultiplyChannel(sourceValue, destinationValue));
			}
			else
			{
				result[i] = (byte)(2 * LayerCompositor2.MultiplyChannel(sourceAlpha, destinationValue) + 2 * LayerCompositor2.MultiplyChannel(destinationAlpha, sourceValue) - 2 * LayerCompositor2.MultiplyChannel(destinationValue, sourceValue) - alphaProduct);
			}
		}
	}

	/// <summary>
	/// Unpremultiplies both pixels through CombineAlpha, keeps the source color moved to the
	/// destination's luminance, then reapplies both alphas.
	/// </summary>
	internal unsafe static void BlendColor(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		UnpremultiplyRgb(source, sourceOffset, sourceAlpha, out var sourceRed, out var sourceGreen, out var sourceBlue);
		byte destinationAlpha = destination[destinationOffset + 3];
		UnpremultiplyRgb(destination, destinationOffset, destinationAlpha, out var destinationRed, out var destinationGreen, out var destinationBlue);
		SetLuminance(sourceRed, sourceGreen, sourceBlue, Luminance(destinationRed, destinationGreen, destinationBlue), result);
		ApplyAlphas(result, sourceAlpha, destinationAlpha);
	}

	/// <summary>
	/// Starts from the source color, gives it the destination's saturation and luminance, then
	/// reapplies both alphas.
	/// </summary>
	internal unsafe static void BlendSaturation(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		UnpremultiplyRgb(source, sourceOffset, sourceAlpha, out var sourceRed, out var sourceGreen, out var sourceBlue);
		byte destinationAlpha = destination[destinationOffset + 3];
		UnpremultiplyRgb(destination, destinationOffset, destinationAlpha, out var destinationRed, out var destinationGreen, out var destinationBlue);
		byte* buffer = stackalloc byte[3]
		{
			sourceRed,
			sourceGreen,
			sourceBlue
		};
		Span<byte> color = new Span<byte>(buffer, 3);
		SetSaturation(color, Saturation(destinationRed, destinationGreen, destinationBlue));
		SetLuminance(color[0], color[1], color[2], Luminance(destinationRed, destinationGreen, destinationBlue), result);
		ApplyAlphas(result, sourceAlpha, destinationAlpha);
	}

	/// <summary>
	/// Starts from the destination color, gives it the source's saturation, restores the
	/// destination's luminance measured before that change, then reapplies both alphas.
	/// </summary>
	internal unsafe static void BlendHue(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		UnpremultiplyRgb(source, sourceOffset, sourceAlpha, out var sourceRed, out var sourceGreen, out var sourceBlue);
		byte destinationAlpha = destination[destinationOffset + 3];
		UnpremultiplyRgb(destination, destinationOffset, destinationAlpha, out var destinationRed, out var destinationGreen, out var destinationBlue);
		byte* buffer = stackalloc byte[3]
		{
			destinationRed,
			destinationGreen,
			destinationBlue
		};
		Span<byte> color = new Span<byte>(buffer, 3);
		byte luminance = Luminance(color[0], color[1], color[2]);
		SetSaturation(color, Saturation(sourceRed, sourceGreen, sourceBlue));
		SetLuminance(color[0], color[1], color[2], luminance, result);
		ApplyAlphas(result, sourceAlpha, destinationAlpha);
	}

	/// <summary>
	/// Destination color moved to the source's luminance, then both alphas reapplied.
	/// </summary>
	internal unsafe static void BlendLuminosity(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		UnpremultiplyRgb(source, sourceOffset, sourceAlpha, out var sourceRed, out var sourceGreen, out var sourceBlue);
		byte destinationAlpha = destination[destinationOffset + 3];
		UnpremultiplyRgb(destination, destinationOffset, destinationAlpha, out var destinationRed, out var destinationGreen, out var destinationBlue);
		SetLuminance(destinationRed, destinationGreen, destinationBlue, Luminance(sourceRed, sourceGreen, sourceBlue), result);
		ApplyAlphas(result, sourceAlpha, destinationAlpha);
	}

	/// <summary>
	/// Reads BGRA bytes, so offset+2 is red and offset is blue; the pointer overload below does the
	/// same for destination memory.
	/// </summary>
	private static void UnpremultiplyRgb(Span<byte> pixels, int offset, byte alpha, out byte red, out byte green, out byte blue)
	{
		red = LayerCompositor2.CombineAlpha(alpha, pixels[offset + 2]);
		green = LayerCompositor2.CombineAlpha(alpha, pixels[offset + 1]);
		blue = LayerCompositor2.CombineAlpha(alpha, pixels[offset]);
	}

	private unsafe static void UnpremultiplyRgb(byte* pixels, int offset, byte alpha, out byte red, out byte green, out byte blue)
	{
		red = LayerCompositor2.CombineAlpha(alpha, pixels[offset + 2]);
		green = LayerCompositor2.CombineAlpha(alpha, pixels[offset + 1]);
		blue = LayerCompositor2.CombineAlpha(alpha, pixels[offset]);
	}

	/// <summary>
	/// Multiplies each result channel by the source alpha and then by the destination alpha, after
	/// the Color, Saturation, Hue and Luminosity blends worked on unpremultiplied values.
	/// </summary>
	private static void ApplyAlphas(byte[] color, byte sourceAlpha, byte destinationAlpha)
	{
		color[0] = LayerCompositor2.MultiplyChannel(destinationAlpha, LayerCompositor2.MultiplyChannel(sourceAlpha, color[0]));
		color[1] = LayerCompositor2.MultiplyChannel(destinationAlpha, LayerCompositor2.MultiplyChannel(sourceAlpha, color[1]));
		color[2] = LayerCompositor2.MultiplyChannel(destinationAlpha, LayerCompositor2.MultiplyChannel(sourceAlpha, color[2]));
	}

	/// <summary>
	/// The methods from here to BlendLuminosityAlpha compute a value from raw channels and then mix
	/// it with the destination channel by the source alpha through BlendChannel; this one mixes the
	/// source channel directly.
	/// </summary>
	internal unsafe static void BlendPixelWithAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			result[i] = BlendChannel(source[sourceOffset + i], source[sourceOffset + 3], destination[destinationOffset + i]);
		}
	}

	internal unsafe static void BlendMultiplyAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			// Shifts by 8 instead of dividing by 255, so 255 * 255 = 65025 gives 254.
			byte value = (byte)(destination[destinationOffset + i] * source[sourceOffset + i] >> 8);
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendScreen(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			// Shift binds looser than + and -, so this is (d*256 + s*256 - d*s) >> 8: d 128 and s
			// 128 give 49152 >> 8 = 192.
			byte value = (byte)((destinationValue << 8) + (source[sourceOffset + i] << 8) - destinationValue * source[sourceOffset + i] >> 8);
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendDifferenceAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			// Absolute difference computed without going negative.
			byte value = (byte)((destination[destinationOffset + i] >= source[sourceOffset + i]) ? (destination[destinationOffset + i] - source[sourceOffset + i]) : (source[sourceOffset + i] - destination[destinationOffset + i]));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendHardLight(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			// Branches on the destination: below 128 it is s*2d >> 8, so d 64 and s 200 give 100;
			// otherwise it screens s with 2d-255, so d 200 and s 100 give (25600 + 37120 - 14500)
			// >> 8 = 188.
			byte value = ((destination[destinationOffset + i] < 128) ? ((byte)(source[sourceOffset + i] * (2 * destination[destinationOffset + i]) >> 8)) : ((byte)((source[sourceOffset + i] << 8) + (2 * destination[destinationOffset + i] - 255 << 8) - source[sourceOffset + i] * (2 * destination[destinationOffset + i] - 255) >> 8)));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendColorBurnAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			// (255-d) << 8 is divided by s+1, so the divisor is never zero: d 200 and s 255 give
			// 255 - 14080/256 = 200; d 100 and s 127 go negative and clamp to 0.
			byte value = (byte)Math.Max(0, 255 - (255 - destination[destinationOffset + i] << 8) / (source[sourceOffset + i] + 1));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendColorDodge(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		byte sourceAlpha = source[sourceOffset + 3];
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			byte sourceValue = source[sourceOffset + i];
			byte value;
			if (destinationValue == 0)
			{
				value = 0;
			}
			else if (destinationValue >= 255 - sourceValue)
			{
				value = byte.MaxValue;
			}
			else
			{
				value = (byte)(destinationValue * 255 / (255 - sourceValue));
			}
			// Mixed back with the destination channel by the source alpha, like the rest of this
			// family.
			result[i] = BlendChannel(value, sourceAlpha, destinationValue);
		}
	}

	internal unsafe static void BlendDarkenAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte value = ((destination[destinationOffset + i] < source[sourceOffset + i]) ? destination[destinationOffset + i] : source[sourceOffset + i]);
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendLightenAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte value = ((destination[destinationOffset + i] > source[sourceOffset + i]) ? destination[destinationOffset + i] : source[sourceOffset + i]);
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendXor(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			byte sourceValue = source[sourceOffset + i];
			// Computes d + s - 2*MultiplyChannel(s, d) per channel.
			byte value = (byte)(destinationValue + sourceValue - 2 * LayerCompositor2.MultiplyChannel(sourceValue, destinationValue));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendSoftLightAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			// Same soft-light formula as BlendSoftLight, applied to raw channels without alpha
			// weighting.
			byte value = ((source[sourceOffset + i] < 128) ? ((byte)((int)destinationValue - (255 - 2 * source[sourceOffset + i]) * destinationValue * (255 - destinationValue) / 65025)) : ((byte)((int)destinationValue + (2 * source[sourceOffset + i] - 255) * ((((destinationValue >= 64) ? ((int)Math.Sqrt(255.0 * (double)(int)destinationValue)) : ((((16 * destinationValue - 3060) * destinationValue / 255 + 1020) * destinationValue) / 255))) - destinationValue) / 255)));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendOverlayAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		for (int i = 0; i < 3; i++)
		{
			byte destinationValue = destination[destinationOffset + i];
			// A source below 128 gives d*2s >> 8; otherwise 255 - ((255-d)*(511-2s) >> 8), so s
			// 200 and d 100 give 255 - (17205 >> 8) = 255 - 67 = 188.
			byte value = ((source[sourceOffset + i] < 128) ? ((byte)(destinationValue * (source[sourceOffset + i] * 2) >> 8)) : unchecked((byte)(255 - ((255 - destinationValue) * (511 - source[sourceOffset + i] * 2) >> 8))));
			value = BlendChannel(value, source[sourceOffset + 3], destination[destinationOffset + i]);
			result[i] = value;
		}
	}

	internal unsafe static void BlendSaturationAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		// Fills red, green, blue from the BGRA bytes so color[0..2] is RGB for SetSaturation and
		// SetLuminance.
		byte* buffer = stackalloc byte[3]
		{
			source[sourceOffset + 2],
			source[sourceOffset + 1],
			source[sourceOffset]
		};
		Span<byte> color = new Span<byte>(buffer, 3);
		SetSaturation(color, Saturation(destination[destinationOffset + 2], destination[destinationOffset + 1], destination[destinationOffset]));
		SetLuminance(color[0], color[1], color[2], Luminance(destination[destinationOffset + 2], destination[destinationOffset + 1], destination[destinationOffset]), result);
		// result is BGR, so result[0] is mixed with the destination's blue byte.
		result[0] = BlendChannel(result[0], source[sourceOffset + 3], destination[destinationOffset]);
		result[1] = BlendChannel(result[1], source[sourceOffset + 3], destination[destinationOffset + 1]);
		result[2] = BlendChannel(result[2], source[sourceOffset + 3], destination[destinationOffset + 2]);
	}

	internal unsafe static void BlendHueAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		// Luminance is taken before SetSaturation changes this destination copy, so the final
		// color keeps the destination's luminance as it was.
		byte* buffer = stackalloc byte[3]
		{
			destination[destinationOffset + 2],
			destination[destinationOffset + 1],
			destination[destinationOffset]
		};
		Span<byte> color = new Span<byte>(buffer, 3);
		byte luminance = Luminance(color[0], color[1], color[2]);
		SetSaturation(color, Saturation(source[sourceOffset + 2], source[sourceOffset + 1], source[sourceOffset]));
		SetLuminance(color[0], color[1], color[2], luminance, result);
		result[0] = BlendChannel(result[0], source[sourceOffset + 3], destination[destinationOffset]);
		result[1] = BlendChannel(result[1], source[sourceOffset + 3], destination[destinationOffset + 1]);
		result[2] = BlendChannel(result[2], source[sourceOffset + 3], destination[destinationOffset + 2]);
	}

	internal unsafe static void BlendColorAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		// Source color moved to the destination's luminance, then each channel mixed by source
		// alpha.
		SetLuminance(source[sourceOffset + 2], source[sourceOffset + 1], source[sourceOffset], Luminance(destination[destinationOffset + 2], destination[destinationOffset + 1], destination[destinationOffset]), result);
		result[0] = BlendChannel(result[0], source[sourceOffset + 3], destination[destinationOffset]);
		result[1] = BlendChannel(result[1], source[sourceOffset + 3], destination[destinationOffset + 1]);
		result[2] = BlendChannel(result[2], source[sourceOffset + 3], destination[destinationOffset + 2]);
	}

	internal unsafe static void BlendLuminosityAlpha(Span<byte> source, int sourceOffset, byte* destination, int destinationOffset, byte[] result)
	{
		// Destination color moved to the source's luminance, then each channel mixed by source
		// alpha.
		SetLuminance(destination[destinationOffset + 2], destination[destinationOffset + 1], destination[destinationOffset], Luminance(source[sourceOffset + 2], source[sourceOffset + 1], source[sourceOffset]), result);
		result[0] = BlendChannel(result[0], source[sourceOffset + 3], destination[destinationOffset]);
		result[1] = BlendChannel(result[1], source[sourceOffset + 3], destination[destinationOffset + 1]);
		result[2] = BlendChannel(result[2], source[sourceOffset + 3], destination[destinationOffset + 2]);
	}

	/// <summary>
	/// Weights 77, 150 and 28 sum to 255, so a gray pixel with every channel v gives 255*v before
	/// DivideBy255.
	/// </summary>
	private static byte Luminance(int red, int green, int blue)
	{
		return LayerCompositor2.DivideBy255(77 * red + 150 * green + 28 * blue);
	}

	private static void SetLuminance(byte red, byte green, byte blue, byte luminance, byte[] result)
	{
		// Shifts all three channels by the same amount; results may leave 0..255, which ClipColor
		// pulls back.
		int delta = luminance - Luminance(red, green, blue);
		ClipColor(red + delta, green + delta, blue + delta, result);
	}

	/// <summary>
	/// Writes result in BGR order. When a channel is below 0, every channel is scaled toward the
	/// luminance L so the lowest lands at 0; when one exceeds 255, they are scaled so the highest
	/// lands at 255; otherwise the values are stored as they are.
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
		}
		else if (max > 255)
		{
			result[2] = (byte)(luminance + (red - luminance) * (255 - luminance) / (max - luminance));
			result[1] = (byte)(luminance + (green - luminance) * (255 - luminance) / (max - luminance));
			result[0] = (byte)(luminance + (blue - luminance) * (255 - luminance) / (max - luminance));
		}
		else
		{
			result[2] = (byte)red;
			result[1] = (byte)green;
			result[0] = (byte)blue;
		}
	}

	private static byte Saturation(byte red, byte green, byte blue)
	{
		// Range of the three channels: (200, 100, 50) gives 150.
		return (byte)(Math.Max(Math.Max(red, green), blue) - Math.Min(Math.Min(red, green), blue));
	}

	/// <summary>
	/// Rescales the color so its range equals saturation while keeping channel order: (200, 100,
	/// 50) with saturation 60 becomes (60, 20, 0). A gray color becomes all zeros.
	/// </summary>
	private static void SetSaturation(Span<byte> color, byte saturation)
	{
		int minIndex = IndexOfMin(color);
		int maxIndex = IndexOfMax(color);
		// IndexOfMin and IndexOfMax never return the same index, giving 0 and 2 when all channels
		// are equal, so the three indexes sum to 3 and this yields the remaining one.
		int midIndex = 3 - (minIndex + maxIndex);
		if (color[maxIndex] > color[minIndex])
		{
			color[midIndex] = (byte)((color[midIndex] - color[minIndex]) * saturation / (color[maxIndex] - color[minIndex]));
			color[maxIndex] = saturation;
		}
		else
		{
			color[midIndex] = 0;
			color[maxIndex] = 0;
		}
		color[minIndex] = 0;
	}

	private static int IndexOfMax(Span<byte> color)
	{
		// Starts at 2 and moves only on a strict increase, so ties keep the later index.
		int result = 2;
		if (color[1] > color[result])
		{
			result = 1;
		}
		if (color[0] > color[result])
		{
			result = 0;
		}
		return result;
	}

	private static int IndexOfMin(Span<byte> color)
	{
		// Starts at 0 and moves only on a strict decrease, so ties keep the earlier index.
		int result = 0;
		if (color[1] < color[result])
		{
			result = 1;
		}
		if (color[2] < color[result])
		{
			result = 2;
		}
		return result;
	}
}
