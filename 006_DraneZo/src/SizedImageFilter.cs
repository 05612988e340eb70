/*
 * Builds a 32-bit surface of a fixed width and height from a FontSourceBase and forwards table
 * writes and transforms to it.
 */
using System;

internal sealed partial class SizedImageFilter : FontSourceBase
{
	internal SizedImageFilter(FontSourceBase source, int width, int height)
	{
		// bmrl and bmrm must be set before CreateSurface runs, because it reads them to size the
		// canvas.
		bmrl = width;
		bmrm = height;
		CreateSurface(source);
	}

	private void CreateSurface(FontSourceBase source)
	{
        fpw surface = null;

        try
		{
            smn canvas = new smn(bmrl, bmrm, algk());
            // surface points at the canvas before the conversion call, so if that call throws, the
            // catch block disposes the canvas. Once the call returns, surface holds the result
            // instead.
            surface = canvas;
            surface = canvas.__n525b67911d5458b6370abfa7(source);

			bmrn = surface;
			bxwj(bmrn);
			if (source != null)
			{
				AttachSource(source);
			}
		}
		catch
		{
			if (surface is System.IDisposable)
			{
				((System.IDisposable)surface).Dispose();
			}
			throw;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Width()
	{
        return bmrl;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Height()
	{
        return bmrm;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int BitsPerPixel()
	{
		return 32;
	}

	protected override void WriteTable(PixelRegion region, int[] table)
    {
        bmrn.__n2b98807843fc3665bc2d7d0a(region, table);
	}

	protected override void Transform(wcj source, wcj target)
	{
		// The surface receives the target before the base transform runs.
		bmrn.__n6fd824726a9cb9bcbd2ddc67(target);
		base.Transform(source, target);
	}

	private void AttachSource(boc source)
	{
	}
}
