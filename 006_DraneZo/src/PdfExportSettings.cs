/*
 * Holds export settings with defaults of quality 95, first page 0, step 1, Flate compression, Auto
 * mode, version Pdf15, and no color profile or encryption. Only SetQuality checks its input; the
 * other setters store values as given. BuildOptions copies firstPage and step into tile width and
 * height. It converts each of the three enum settings by name into another enum, and converts the
 * profile and encryption objects when they are set.
 */
using System;

internal sealed class PdfExportSettings : EncodedImage2
{
			private ConfigEntry3 colorProfile = null;
			private CertificateSettings encryption = null;
	  private int quality = 95;
	  private int firstPage = 0;
	  private int step = 1;
	  private StreamFilter6 compression = StreamFilter6.Flate;
	  private CompressionFilter mode = CompressionFilter.Auto;
	  private PdfStandard version = PdfStandard.Pdf15;

	  public PdfExportSettings()
	  {
	  }
	public int GetQuality()
	{
	int value = quality;
		return value;
	}

	  /// <summary>
	  /// Sets the quality.
	  /// </summary>
	  /// <param name="value"> The quality (0 through 100).  Throws if out of this range.
	  /// </param>
	  /// <exception cref="ArgumentException">Thrown when the value is out of the range of 0 and 100.</exception>
	public void SetQuality(int value)
	{
		   // Both ends are allowed, so 0 and 100 are stored. Values such as -1 or 101 throw
		   // ArgumentException and leave the previous quality in place.
		   bool outOfRange = (value < 0 || value > 100);
		  if (outOfRange)
		  {
					throw new System.ArgumentException(StringDecoder2.GetString(1581225089));
		  }
		quality = value;
	}

	public int GetFirstPage()
	{
	int value = firstPage;
		return value;
	}

	public void SetFirstPage(int value)
	{
	  firstPage = value;
	}

	public int GetStep()
	{
	int value = step;
		return value;
	}

	public void SetStep(int value)
	{
		 step = value;
	}

	public StreamFilter6 GetCompression()
	{
	StreamFilter6 value = compression;
		return value;
	}

	public void SetCompression(StreamFilter6 value)
	{
		compression = value;
	}

	public CompressionFilter GetMode()
	{
	CompressionFilter value = mode;
		return value;
	}

	public void SetMode(CompressionFilter value)
	{
		 mode = value;
	}

internal PdfStandard GetVersion()
{
	PdfStandard value = version;
		return value;
}

internal void SetVersion(PdfStandard value)
{
	version = value;
}

public ConfigEntry3 GetColorProfile()
{
	ConfigEntry3 value = colorProfile;
	return value;
}

public void SetColorProfile(ConfigEntry3 value)
{
colorProfile = value;
}

internal CertificateSettings GetEncryption()
{
CertificateSettings value = encryption;
	return value;
}

internal void SetEncryption(CertificateSettings value)
{
encryption = value;
}

internal TiffEncoderOptions BuildOptions()
{

TiffEncoderOptions options = new TiffEncoderOptions();
	options.TileWidth(firstPage);
	options.TileHeight(step);
	// Enum.Parse on the member name means the target enum needs a member with exactly that name;
	// without one, parsing throws. For example, Flate becomes StreamFilterKind.Flate.
	options.Compression((StreamFilterKind)System.Enum.Parse(typeof(StreamFilterKind), System.Enum.GetName(typeof(StreamFilter6), compression)));
	options.Predictor((ImageCompression)System.Enum.Parse(typeof(ImageCompression), System.Enum.GetName(typeof(CompressionFilter), mode)));
	options.Quality(GetQuality());
	options.Photometric((ColorModel)System.Enum.Parse(typeof(ColorModel), System.Enum.GetName(typeof(PdfStandard), version)));
	options.ImageInfo(new ImageHeader4());
	// A null profile or encryption setting is passed on as null instead of being converted.
	options.Geometry(colorProfile == null ? null : colorProfile.ToRecord());
	options.Writer(encryption == null ? null : encryption.ToOptions());
	options.Threshold(0u);
	options.UseExtendedHeader(true);
	TiffEncoderOptions result = options;
	return result;
}

}
