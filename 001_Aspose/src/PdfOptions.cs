/*
 * Holds the settings for one PDF export as plain fields behind getter and setter pairs, most of
 * which store the value unchecked. They cover document information strings, passwords and security
 * objects, page range, compression, compliance level, zoom and bookmarks. Two static tables,
 * filled once by the static constructor, map compression choices to PDF filter kinds. Derived
 * checks such as IsPdfA, RequiresUnicode and RequiresTagged read compliance and the security flag
 * at call time, so they follow later setter calls. A separate static flag is shared by every
 * instance.
 */
using System;
using System.Collections;

using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.PdfSecurity;

internal sealed class PdfOptions
{
	/// <summary>
	/// Static, so one value serves the whole process; SetStaticEnabled changes it for every caller
	/// at once.
	/// </summary>
	private static bool staticEnabled;
	private string title;
	private string subject;
	private string keywords;
	private string author;
	private string creator;
	private string owner;
	private string password;
	private string userPassword;
	private int firstPage;
	private int lastPage;
	private FilterParams imageCompression;
	private bool bookmarks;
	private PdfBookmarkEntry bookmarkEntry;
	/// <summary>
	/// compressionFilters is keyed by boxed PdfCompressionCore values and imageFilters by
	/// FilterParams values.
	/// </summary>
	private static readonly Hashtable compressionFilters;
	private static readonly Hashtable imageFilters;
	private PdfEncryptionHandler encryption;
	private PdfSecurityOptions securityOptions;
	private DateTime creationDate;
	private bool createNotes;
	private PdfOptimizationType optimizationType;
	private PdfCustomPropertiesExport customPropertiesExport;
	private bool securityEnabled;
	private Hashtable customProperties;
	private bool isDirty;
	private PdfFontEncoding fontEncoding;
	private PdfZoomBehavior zoomBehavior;
	private int zoomLevel;
	/// <summary>
	/// These initializers apply to every new instance: producer text from the string table, Flate
	/// compression, quality 50, image compression on, Pdf17 compliance, index -1 and keepOpen true.
	/// Every other field starts at its type's default (null, zero or false).
	/// </summary>
	private string producer = StringTable.xjd(-301368362);
	private PdfCompressionCore compression = PdfCompressionCore.Flate;
	private int imageQuality = 50;
	private bool useImageCompression = true;
	private PdfCompliance compliance = PdfCompliance.Pdf17;
	private int index = -1;
	private bool keepOpen = true;

	internal PdfOptions()
	{
	}

	static PdfOptions()
	{
		staticEnabled = false;
		compressionFilters = new Hashtable();
		imageFilters = new Hashtable();
		compressionFilters.Add(PdfCompressionCore.None, FilterKind.None);
		compressionFilters.Add(PdfCompressionCore.Rle, FilterKind.RunLengthDecode);
		compressionFilters.Add(PdfCompressionCore.Lzw, FilterKind.LZWDecode);
		compressionFilters.Add(PdfCompressionCore.Flate, FilterKind.FlateDecode);
		imageFilters.Add(FilterParams.None, FilterKind.None);
		imageFilters.Add(FilterParams.Rle, FilterKind.RunLengthDecode);
		imageFilters.Add(FilterParams.Lzw, FilterKind.LZWDecode);
		imageFilters.Add(FilterParams.Flate, FilterKind.FlateDecode);
		// Jpeg maps to DCTDecode and both CCITT variants share CCITTFaxDecode, so the image
		// mapping is not one-to-one.
		imageFilters.Add(FilterParams.Jpeg, FilterKind.DCTDecode);
		imageFilters.Add(FilterParams.Ccitt3, FilterKind.CCITTFaxDecode);
		imageFilters.Add(FilterParams.Ccitt4, FilterKind.CCITTFaxDecode);
	}

	public static bool IsStaticEnabled()
	{
		return staticEnabled;
	}

	public static void SetStaticEnabled(bool value)
	{
		staticEnabled = value;
	}

	internal int GetFirstPage()
	{
		return firstPage;
	}

	/// <summary>
	/// The value is stored as given, with no check against lastPage or for negative numbers.
	/// </summary>
	internal void SetFirstPage(int value)
	{
		firstPage = value;
	}

	internal int GetLastPage()
	{
		return lastPage;
	}

	internal void SetLastPage(int value)
	{
		lastPage = value;
	}

	internal PdfCompressionCore GetCompression()
	{
		return compression;
	}

	internal void SetCompression(PdfCompressionCore value)
	{
		compression = value;
	}

	internal FilterParams GetImageCompression()
	{
		return imageCompression;
	}

	internal void SetImageCompression(FilterParams value)
	{
		imageCompression = value;
	}

	internal int GetImageQuality()
	{
		return imageQuality;
	}

	/// <summary>
	/// Bounds are inclusive: 0 and 100 are accepted, while -1 or 101 throw ArgumentException and
	/// leave the previous value in place.
	/// </summary>
	internal void SetImageQuality(int value)
	{
		if (value < 0 || value > 100)
		{
			throw new ArgumentException(StringTable.xjd(-301358120));
		}
		imageQuality = value;
	}

	internal bool GetUseImageCompression()
	{
		return useImageCompression;
	}

	internal void SetUseImageCompression(bool value)
	{
		useImageCompression = value;
	}

	/// <summary>
	/// A compression value with no entry gets null from the Hashtable indexer, and unboxing that
	/// null to FilterKind throws.
	/// </summary>
	internal FilterKind GetCompressionFilter()
	{
		return (FilterKind)compressionFilters[compression];
	}

	/// <summary>
	/// Same lookup for images, with the kind passed in rather than stored; only None, Rle, Lzw,
	/// Flate, Jpeg, Ccitt3 and Ccitt4 have entries.
	/// </summary>
	internal FilterKind GetImageFilter(FilterParams kind)
	{
		return (FilterKind)imageFilters[kind];
	}

	internal bool GetBookmarks()
	{
		return bookmarks;
	}

	internal void SetBookmarks(bool value)
	{
		bookmarks = value;
	}

	internal PdfBookmarkEntry GetBookmarkEntry()
	{
		return bookmarkEntry;
	}

	internal void SetBookmarkEntry(PdfBookmarkEntry value)
	{
		bookmarkEntry = value;
	}

	internal string GetTitle()
	{
		return title;
	}

	internal void SetTitle(string value)
	{
		title = value;
	}

	internal string GetSubject()
	{
		return subject;
	}

	internal void SetSubject(string value)
	{
		subject = value;
	}

	internal string GetKeywords()
	{
		return keywords;
	}

	internal void SetKeywords(string value)
	{
		keywords = value;
	}

	internal string GetAuthor()
	{
		return author;
	}

	internal void SetAuthor(string value)
	{
		author = value;
	}

	internal string GetCreator()
	{
		return creator;
	}

	internal void SetCreator(string value)
	{
		creator = value;
	}

	internal string GetOwner()
	{
		return owner;
	}

	internal void SetOwner(string value)
	{
		owner = value;
	}

	internal string GetPassword()
	{
		return password;
	}

	internal void SetPassword(string value)
	{
		password = value;
	}

	internal string GetUserPassword()
	{
		return userPassword;
	}

	internal void SetUserPassword(string value)
	{
		userPassword = value;
	}

	internal string GetProducer()
	{
		return producer;
	}

	internal void SetProducer(string value)
	{
		producer = value;
	}

	internal PdfCompliance GetCompliance()
	{
		return compliance;
	}

	internal void SetCompliance(PdfCompliance value)
	{
		compliance = value;
	}

	internal PdfEncryptionHandler GetEncryption()
	{
		return encryption;
	}

	internal void SetEncryption(PdfEncryptionHandler value)
	{
		encryption = value;
	}

	internal PdfSecurityOptions GetSecurityOptions()
	{
		return securityOptions;
	}

	internal void SetSecurityOptions(PdfSecurityOptions value)
	{
		securityOptions = value;
	}

	/// <summary>
	/// index starts at -1 until this is called.
	/// </summary>
	internal void SetIndex(int value)
	{
		index = value;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal void SetCreationDate(DateTime value)
	{
		creationDate = value;
	}

	internal DateTime GetCreationDate()
	{
		return creationDate;
	}

	internal void SetCreateNotes(bool value)
	{
		createNotes = value;
	}

	internal bool GetCreateNotes()
	{
		return createNotes;
	}

	/// <summary>
	/// PdfA1b and PdfA1a count as level 1; IsPdfA2 and IsPdfA3 likewise group their b, u and a
	/// variants.
	/// </summary>
	internal bool IsPdfA1()
	{
		return compliance == PdfCompliance.PdfA1b || compliance == PdfCompliance.PdfA1a;
	}

	internal bool IsPdfA2()
	{
		return compliance == PdfCompliance.PdfA2b || compliance == PdfCompliance.PdfA2u || compliance == PdfCompliance.PdfA2a;
	}

	internal bool IsPdfA3()
	{
		return compliance == PdfCompliance.PdfA3b || compliance == PdfCompliance.PdfA3u || compliance == PdfCompliance.PdfA3a;
	}

	internal bool IsPdfA()
	{
		return IsPdfA1() || IsPdfA2() || IsPdfA3();
	}

	/// <summary>
	/// Only the u variants of levels 2 and 3 qualify; no level 1 value is checked here.
	/// </summary>
	internal bool RequiresUnicode()
	{
		return compliance == PdfCompliance.PdfA2u || compliance == PdfCompliance.PdfA3u;
	}

	/// <summary>
	/// The a variant of each level is the one treated as tagged.
	/// </summary>
	internal bool IsTaggedPdfA()
	{
		return compliance == PdfCompliance.PdfA1a || compliance == PdfCompliance.PdfA2a || compliance == PdfCompliance.PdfA3a;
	}

	/// <summary>
	/// Turning on securityEnabled forces tagging even when the compliance level is not an a
	/// variant.
	/// </summary>
	internal bool RequiresTagged()
	{
		return securityEnabled || IsTaggedPdfA();
	}

	internal PdfOptimizationType GetOptimizationType()
	{
		return optimizationType;
	}

	internal void SetOptimizationType(PdfOptimizationType value)
	{
		optimizationType = value;
	}

	internal PdfCustomPropertiesExport GetCustomPropertiesExport()
	{
		return customPropertiesExport;
	}

	internal void SetCustomPropertiesExport(PdfCustomPropertiesExport value)
	{
		customPropertiesExport = value;
	}

	internal bool GetSecurityEnabled()
	{
		return securityEnabled;
	}

	internal void SetSecurityEnabled(bool value)
	{
		securityEnabled = value;
	}

	internal Hashtable GetCustomProperties()
	{
		return customProperties;
	}

	/// <summary>
	/// The table is stored by reference, so later changes the caller makes to it are seen here.
	/// </summary>
	internal void SetCustomProperties(Hashtable value)
	{
		customProperties = value;
	}

	internal bool GetIsDirty()
	{
		return isDirty;
	}

	/// <summary>
	/// The flag is only stored and returned here; nothing in this class sets it.
	/// </summary>
	internal void SetIsDirty(bool value)
	{
		isDirty = value;
	}

	internal PdfFontEncoding GetFontEncoding()
	{
		return fontEncoding;
	}

	internal void SetFontEncoding(PdfFontEncoding value)
	{
		fontEncoding = value;
	}

	internal PdfZoomBehavior GetZoomBehavior()
	{
		return zoomBehavior;
	}

	internal void SetZoomBehavior(PdfZoomBehavior value)
	{
		zoomBehavior = value;
	}

	internal int GetZoomLevel()
	{
		return zoomLevel;
	}

	internal void SetZoomLevel(int value)
	{
		zoomLevel = value;
	}

	/// <summary>
	/// True only when the numeric compliance value lies outside 0 to 2, so exactly three numeric
	/// values (0, 1 and 2) give false.
	/// </summary>
	internal bool IsCompliant()
	{
		int value = (int)compliance;
		return value < 0 || value > 2;
	}

	internal bool GetKeepOpen()
	{
		return keepOpen;
	}

	internal void SetKeepOpen(bool value)
	{
		keepOpen = value;
	}
}
