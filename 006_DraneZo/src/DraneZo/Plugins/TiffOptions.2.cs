using System;

namespace DraneZo.Plugins
{
  using Devices = Pdf.Devices;

  /// <summary>
  /// Represents options plugin for converting PDF to TIFF.
  /// </summary>
  public sealed class TiffOptions : PdfToImageOptions
  {
    /// <summary>
    /// One settings instance backs Compression, Depth, Brightness, CoordinateType, SkipBlankPages
    /// and Shape. The same instance goes to every device built by CreateDevice.
    /// </summary>
    private readonly Devices.TiffSettings settings = new Devices.TiffSettings();

    /// <summary>
    /// Defaults to false, so each page becomes a separate TIFF file.
    /// </summary>
    private bool saveAsMultiPageTiff;

    /// <summary>
    /// Initializes a new instance of the <see cref="DraneZo.Plugins.TiffOptions"/> class.
    /// </summary>
    public TiffOptions()
    {
    }

    /// <summary>
    /// Gets operation name.
    /// </summary>
    /// <value>OperationName.Convert</value>
    public override string OperationName
    {
      get
      {
        return "Tiff.Convert";
      }
    }

    internal override bool ShouldSaveAsMultiPageTiff()
    {
      return SaveAsMultiPageTiff;
    }

    internal override Devices.PageDevice CreateDevice()
    {
      // Zero or negative values use defaultOutputImageResolution; 150 is used as is, while 0 or -1
      // gives the default.
      int outputResolution = OutputResolution <= 0
       ? defaultOutputImageResolution : OutputResolution;
      var resolution = new Devices.Resolution(outputResolution);
      var device = new Devices.TiffDevice(resolution, settings);
      return device;
    }

    /// <summary>
    /// Gets or sets a value indicating whether PDF pages need to be converted to individual pages of a multi page TIFF file. 
    /// Default value is <c>false</c>, so individual TIFF files will be generated for each PDF page.
    /// </summary>
    public bool SaveAsMultiPageTiff
    {
      get { return saveAsMultiPageTiff; }
      set { saveAsMultiPageTiff = value; }
    }

    /// <summary>
    /// Gets or sets a flag which explicitly specifies the value of the compression of the TIFF image. 
    /// Please refer to the <see cref="DraneZo.Devices.CompressionType"/> for complete list of possible values.
    /// </summary>
    public Devices.CompressionType Compression
    {
      get
      {
        // No copy is kept here. Values never set are the TiffSettings defaults.
        return settings.Compression;
      }
      set
      {
        settings.Compression = value;
      }
    }

    /// <summary>
    /// Gets or sets the pixel depth of the TIFF image.
    /// </summary>
    public Devices.ColorDepth Depth
    {
      get
      {
        return settings.Depth;
      }
      set
      {
        settings.Depth = value;
      }
    }

    /// <summary>
    /// Gets or sets the value representing image's light intensity.
    /// </summary>
    public float Brightness
    {
      get
      {
        return settings.Brightness;
      }
      set
      {
        // Passed through without a range check.
        settings.Brightness = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating the side of the image which is treated as its beginning.
    /// </summary>
    public PageCoordinateType CoordinateType
    {
      get
      {
        return settings.CoordinateType;
      }
      set
      {
        settings.CoordinateType = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether "white" pages should be skipped.
    /// </summary>
    public bool SkipBlankPages
    {
      get
      {
        return settings.SkipBlankPages;
      }
      set
      {
        settings.SkipBlankPages = value;
      }
    }

    /// <summary>
    /// Gets or sets a flag representing one of three the most advanced techniques for improving the image quality.
    /// </summary>
    public Devices.ShapeType Shape
    {
      get
      {
        return settings.Shape;
      }
      set
      {
        settings.Shape = value;
      }
    }
  }
}
