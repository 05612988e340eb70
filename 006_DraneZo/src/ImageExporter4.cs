/// <summary>
/// Writes a finished bitmap render to the output. BuildCache returns a state holder set to exact
/// comparison. OnBeforeRender first sets the bitmap's resolution from the option width and height
/// when either settings resolution unit is Option15. It then saves the bitmap, through ImageFile2
/// from the read pixels for Tiff and through Bitmap.Save for any other format. Last, it disposes
/// the graphics and then the bitmap, so neither can be used after this call.
/// </summary>
internal sealed class ImageExporter4 : RenderContextBase
{
	internal override DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder BuildCache()
	{
		DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder stateHolder = new DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder();
		stateHolder.SetKind(DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.ComparisonKind.Exact);
		return stateHolder;
	}

	internal override void OnBeforeRender()
	{
		if (this.GetContext().GetOptions().GetFooter().GetDocument().GetSettings().GetHorizontalResolution().GetUnit() == TagKind.Option15 || this.GetContext().GetOptions().GetFooter().GetDocument().GetSettings().GetVerticalResolution().GetUnit() == TagKind.Option15)
		{
			this.GetBitmap().SetResolution((float)this.GetContext().GetOptions().GetWidth().ConvertTo(TagKind.Option24), (float)this.GetContext().GetOptions().GetHeight().ConvertTo(TagKind.Option24));
		}
		if (this.GetContext().GetOptions().GetHost() == ImageFormatKind.Tiff)
		{
			ImageFile2.CreateFromPixels(this.GetBitmap().Width, this.GetBitmap().Height, BitmapHelpers.ReadPixels(this.GetBitmap())).Save(this.GetContext().GetOutput());
		}
		else
		{
			this.GetBitmap().Save(this.GetContext().GetOutput(), this.GetImageFormat(this.GetContext().GetOptions().GetHost()));
		}
		this.GetGraphics().Dispose();
		this.GetBitmap().Dispose();
	}
}
