/*
 * Builds a 32-bit in-memory raster of a given size, optionally bound to a source image, and sends
 * index remapping and region copies through that surface. The constructor must set width and
 * height before Initialize, because the surface is sized from them.
 */
using System;

internal sealed partial class BitmapCanvas : RasterImageBase
{
	internal BitmapCanvas(RasterImageBase source, int width, int height)
	{
		this.width = width;
		this.height = height;
		Initialize(source);
	}

	private void Initialize(RasterImageBase source)
	{
		PixelSurface created = null;
		try
		{
			MemoryPixelSurface memorySurface = new MemoryPixelSurface(width, height, GetPixelFormat(), GetResolution());
			created = memorySurface;
			PixelSurface bound = ((MemoryPixelSurface)created).Bind(source);
			created = bound;
			surface = created;
			SetSurface(surface);
			if (source != null)
			{
				ImportSource(source);
			}
		}
		catch
		{
			// Whichever surface was stored last is disposed: the memory surface if Bind failed,
			// otherwise the bound one. The exception is then rethrown unchanged.
			if (created is IDisposable)
			{
				((IDisposable)created).Dispose();
			}
			throw;
		}
	}

	public override int Width()
	{
		return width;
	}

	public override int Height()
	{
		return height;
	}

	public override int BitsPerPixel()
	{
		return 32;
	}

	protected override void ApplyIndexMap(PlaneSource plane, int[] map)
	{
		surface.RemapIndices(plane, map);
	}

	protected override void CopyRegion(PixelRegion source, PixelRegion target)
	{
		surface.PrepareRegion(target);
		base.CopyRegion(source, target);
	}

	private void ImportSource(IRasterSource source)
	{
	}
}
