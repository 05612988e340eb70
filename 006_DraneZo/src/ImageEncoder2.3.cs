/// <summary>
/// Holds a JPEG or JPEG 2000 copy of a loaded raster image, chosen by the filter type. Dispose
/// releases that copy and then the loaded image.
/// </summary>
internal sealed class ImageEncoder2 : System.IDisposable
{
    /// <summary>
    /// The converted JPEG or JPEG 2000 copy that SaveTo writes and Dispose releases first.
    /// </summary>
    private SelneNo.RasterImage image;

    /// <summary>
    /// The raster that was loaded. It is kept only so that Dispose can release it after the
    /// converted copy.
    /// </summary>
    private SelneNo.RasterImage loadedImage;

    private readonly DraneZo.Document document;

    /// <summary>
    /// Every public constructor runs the private one, which overwrites this initial Jpeg value.
    /// </summary>
    private readonly DraneZo.ImageFilterType filterType = DraneZo.ImageFilterType.Jpeg;

    private ImageEncoder2(DraneZo.ImageFilterType filterType)
    {
        this.filterType = filterType;
    }

    public ImageEncoder2(string path, DraneZo.ImageFilterType filterType) : this(filterType)
    {
        // SetImage takes over the loaded image and either keeps it or disposes it before throwing.
        this.SetImage(SelneNo.Image.Load(path));
    }

    public ImageEncoder2(System.IO.Stream stream, DraneZo.ImageFilterType filterType) : this(filterType)
    {
        this.SetImage(SelneNo.Image.Load(stream));
    }

    public DraneZo.ImageFilterType GetFilterType()
    {
        return this.filterType;
    }

    public SelneNo.FileFormats.Jpeg.JpegImage GetJpegImage()
    {
        // The as cast returns null when the held copy is a Jpeg2000Image.
        return this.image as SelneNo.FileFormats.Jpeg.JpegImage;
    }

    public void SetJpegImage(SelneNo.FileFormats.Jpeg.JpegImage jpegImage)
    {
        // Dispose releases whatever this field holds at that time, so an image set here becomes
        // owned by this object.
        this.image = jpegImage;
    }

    public SelneNo.FileFormats.Jpeg2000.Jpeg2000Image GetJpeg2000Image()
    {
        return this.image as SelneNo.FileFormats.Jpeg2000.Jpeg2000Image;
    }

    public void SetJpeg2000Image(SelneNo.FileFormats.Jpeg2000.Jpeg2000Image jpeg2000Image)
    {
        this.image = jpeg2000Image;
    }

    public static bool CanLoad(System.IO.Stream stream, DraneZo.ImageFilterType filterType)
    {
        if (filterType == DraneZo.ImageFilterType.Jpeg2000)
        {
            // Only Jpeg2000 probes with JPEG 2000 load options; every other filter type uses the
            // default probe.
            return SelneNo.Image.CanLoad(stream, new SelneNo.ImageLoadOptions.Jpeg2000LoadOptions());
        }
        return SelneNo.Image.CanLoad(stream);
    }

    public void SaveTo(System.IO.Stream stream)
    {
        // Writes the converted copy, not the loaded raster, so image must be set.
        this.image.Save(stream);
    }

    private void SetImage(SelneNo.Image loaded)
    {
        Guard.emil(loaded);
        if (loaded is SelneNo.RasterImage)
        {
            SelneNo.RasterImage rasterImage = (SelneNo.RasterImage)loaded;
            try
            {
                // Any filter type other than Jpeg, not only Jpeg2000, produces a Jpeg2000Image.
                if (this.filterType == DraneZo.ImageFilterType.Jpeg)
                {
                    this.image = new SelneNo.FileFormats.Jpeg.JpegImage(rasterImage);
                }
                else
                {
                    this.image = new SelneNo.FileFormats.Jpeg2000.Jpeg2000Image(rasterImage);
                }
                Guard.emil(this.image);
                // The raster is recorded only after conversion succeeds, so on failure the catch
                // block disposes it directly instead.
                this.loadedImage = rasterImage;
                return;
            }
            catch (System.Exception)
            {
                ((SelneNo.DisposableObject)rasterImage).Dispose();
                // image stays null if the converting constructor itself threw, so it is disposed
                // only when it was assigned.
                if (this.image != null)
                {
                    ((SelneNo.DisposableObject)this.image).Dispose();
                }
                // Rethrows the original exception after both images are released.
                throw;
            }
        }
        ((SelneNo.DisposableObject)loaded).Dispose();
        // Non-raster images are disposed before the exception, so none is left open.
        throw new System.Exception(StringTable2.ezih(937320041));
    }

    public void Dispose()
    {
        if (this.image != null)
        {
            ((SelneNo.DisposableObject)this.image).Dispose();
        }
        if (this.loadedImage != null)
        {
            ((SelneNo.DisposableObject)this.loadedImage).Dispose();
        }
    }
}
