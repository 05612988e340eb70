namespace DraneZo.Devices;

public sealed class PngDevice : ImageDevice
{
  /// <summary>
  /// Gets or sets a value indicating whether background's transparent or not.
  /// </summary>
  /// <value>
  ///   <c>true</c> if [transparent background]; otherwise, <c>false</c>.
  /// </value>
  public bool TransparentBackground { get; set; }

  public override void Process(DraneZo.Page page, System.IO.Stream output)
  {
      using var bitmapResult = RenderPage(page);
      // The alpha bitmap is used only when TransparentBackground is set and the renderer returned
      // a TransparentRenderedPage. Otherwise the opaque bitmap is written.
      var converter = new ImageWriter(TransparentBackground && bitmapResult is TransparentRenderedPage resultWithAlpha
          ? resultWithAlpha.GetRealBitmap() 
          : bitmapResult.GetBitmap());
      converter.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Png));
      bitmapResult.GetBitmap().Dispose();
  }
}
