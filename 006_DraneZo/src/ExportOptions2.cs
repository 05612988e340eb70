/*
 * Holds export settings behind plain getters and setters and turns them into two objects the
 * export uses. CreateConfig builds TiffEncoderOptions, mapping each enum setting to the same-named
 * member of another enum. CreateResult builds a RenderState8 carrying the values array, support
 * flag, visibility and column listeners. The constructor sets the inherited max-error count to 95
 * and quality to 10 before any setter runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ExportOptions2 : ConversionSettings, IIntArrayHolder, IVisibility, IIntCounter, IColumnSource
{
	private ItemRecord2 colorProfile;

	private CertificateEntry metadata;

	/// <summary>
	/// Hidden from debugger variable windows, as is quality below.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] values;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int quality;

	private int resolution = 10;

	private int scale = 1;

	private FilterType2 compression = FilterType2.Flate;

	private ImageFilter filter = ImageFilter.Auto;

	private PdfFormat2 pdfVersion = PdfFormat2.Pdf15;

	private bool visible = false;

	/// <summary>
	/// Created once and never replaced; GetColumns hands out this same live list, so callers add
	/// listeners to it directly and CreateResult copies whatever it holds at that moment.
	/// </summary>
	private readonly IList<ElementListener> columns = new List<ElementListener>();

	public ExportOptions2()
	{
		SetMaxErrors(95);
		Quality(10);
	}

	public int[] GetValues()
	{
		// Returns the stored array itself, so changes a caller makes to it also reach
		// CreateResult.
		int[] result = values;
		return result;
	}

	public void SetValues(int[] value)
	{
		values = value;
	}

	public int GetResolution()
	{
		int result = resolution;
		return result;
	}

	public void SetResolution(int value)
	{
		resolution = value;
	}

	public int GetScale()
	{
		int result = scale;
		return result;
	}

	public void SetScale(int value)
	{
		scale = value;
	}

	public FilterType2 GetCompression()
	{
		FilterType2 result = compression;
		return result;
	}

	public void SetCompression(FilterType2 value)
	{
		compression = value;
	}

	public ImageFilter GetFilter()
	{
		ImageFilter result = filter;
		return result;
	}

	public void SetFilter(ImageFilter value)
	{
		filter = value;
	}

	internal PdfFormat2 GetPdfVersion()
	{
		PdfFormat2 result = pdfVersion;
		return result;
	}

	internal void SetPdfVersion(PdfFormat2 value)
	{
		pdfVersion = value;
	}

	public ItemRecord2 GetColorProfile()
	{
		ItemRecord2 result = colorProfile;
		return result;
	}

	public void SetColorProfile(ItemRecord2 value)
	{
		colorProfile = value;
	}

	public bool GetFlagE()
	{
		bool result = visible;
		return result;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public int Quality()
	{
		int result = quality;
		return result;
	}

	public void Quality(int value)
	{
		quality = value;
	}

	public IList<ElementListener> GetColumns()
	{
		IList<ElementListener> result = columns;
		return result;
	}

	internal CertificateEntry GetMetadata()
	{
		CertificateEntry result = metadata;
		return result;
	}

	internal void SetMetadata(CertificateEntry value)
	{
		metadata = value;
	}

	internal TiffEncoderOptions CreateConfig()
	{
		TiffEncoderOptions options = new TiffEncoderOptions();
		// Tile width is resolution plus one, so the default resolution of 10 yields 11.
		options.TileWidth(resolution + 1);
		options.TileHeight(scale);
		// Enum values map by name: Enum.GetName gives null for an undefined value and Enum.Parse
		// then throws, and Parse also throws when the target enum has no member of that name.
		options.Compression((StreamFilterKind)Enum.Parse(typeof(StreamFilterKind), Enum.GetName(typeof(FilterType2), compression)));
		options.Predictor((ImageCompression)Enum.Parse(typeof(ImageCompression), Enum.GetName(typeof(ImageFilter), filter)));
		// Encoder quality comes from the inherited max-error count (95 by default), not from the
		// quality field.
		options.Quality(GetMaxErrors());
		options.Photometric((ColorModel)Enum.Parse(typeof(ColorModel), Enum.GetName(typeof(PdfFormat2), pdfVersion)));
		options.ImageInfo(new ImageHeader4());
		options.Geometry((colorProfile == null) ? null : colorProfile.ToModel());
		options.Writer((metadata == null) ? null : metadata.ToEntry());
		options.Threshold(0u);
		options.UseExtendedHeader(true);
		return options;
	}

	internal RenderState8 CreateResult()
	{
		RenderState8 state = new RenderState8();
		state.SetValues(GetValues());
		state.SetSupported(IsSupported());
		state.SetVisible(visible);
		foreach (ElementListener item in GetColumns())
		{
			state.GetChildren().Add(item);
		}
		return state;
	}
}
