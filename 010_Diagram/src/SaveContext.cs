/*
 * Holds the settings for one save: output format, image compression and quality, PDF conformance,
 * an encryption entry, a warning callback, page setup and document metadata such as title, author
 * and dates. Setters store values without cross-checking, apart from Quality's range check. A
 * caller must therefore run ValidateSettings to reject incompatible combinations before the
 * settings are used.
 */
using System;

internal sealed class SaveContext
{
	public SaveContext()
	{
	}

	/// <summary>
	/// Under PDF/A conformance, an encryption entry, the Jpeg2000 format and either of the two Keep
	/// compression kinds are each rejected with an ArgumentException. Independently, an encryption
	/// entry needs content in Name or Description, and the two must not be equal.
	/// </summary>
	public void ValidateSettings()
	{
		if (IsPdfA())
		{
			if (HasEncryption())
				throw new ArgumentException(StringTable.GetString2(-231357530));

			if (Format() == ExportFormat.Jpeg2000)
				throw new ArgumentException(StringTable.GetString2(-231357861));

			if (Compression() == CompressionKind.KeepImagesAndCharts ||
				Compression() == CompressionKind.KeepImagesOnly)
				throw new ArgumentException(StringTable.GetString2(-231357713));
		}

		if (m_encryption != null)
		{
			if ((!DataConversionHelper.HasContent(m_encryption.Name()) && !DataConversionHelper.HasContent(m_encryption.Description())))
				throw new ArgumentException(StringTable.GetString2(-231357763));

			if (m_encryption.Name() == m_encryption.Description())
				throw new ArgumentException(StringTable.GetString2(-231358123));
		}
	}

	public int MinVersion()
	{
		return m_minVersion;
	}

	public void MinVersion(int minVersion)
	{
		m_minVersion = minVersion;
	}

	public int MaxVersion()
	{
		return m_maxVersion;
	}

	public void MaxVersion(int maxVersion)
	{
		m_maxVersion = maxVersion;
	}

	public int Revision()
	{
		return m_revision;
	}

	public void Revision(int d)
	{
		m_revision = d;
	}

	public ExportFormat Format()
	{
		return m_format;
	}

	public void Format(ExportFormat d)
	{
		m_format = d;
	}

	public CompressionKind Compression()
	{
		return m_compression;
	}

	public void Compression(CompressionKind d)
	{
		m_compression = d;
	}

	public int Quality()
	{
		return m_quality;
	}

	public void Quality(int scale)
	{
		// Accepts 0 through 100 inclusive. 101 or -1 throws and leaves the previous value, 95 by
		// default, in place.
		if (scale < 0 || scale > 100)
			throw new ArgumentException(StringTable.GetString2(-231418136));
		m_quality = scale;
	}

	public bool Embed()
	{
		return m_embed;
	}

	public void Embed(bool d)
	{
		m_embed = d;
	}

	public PdfConformance Conformance()
	{
		return m_conformance;
	}

	public void Conformance(PdfConformance d)
	{
		m_conformance = d;
	}

	public ExportOptions Options()
	{
		return m_options;
	}

	public void Options(ExportOptions d)
	{
		m_options = d;
	}

	/// <summary>
	/// Only the two A-1 levels count as PDF/A; every other conformance value returns false.
	/// </summary>
	public bool IsPdfA()
	{
		switch (m_conformance)
		{
			case PdfConformance.PdfA1a:
			case PdfConformance.PdfA1b:
				return true;
			default:
				return false;
		}
	}

	public bool Overwrite()
	{
		return m_overwrite;
	}

	public void Overwrite(bool d)
	{
		m_overwrite = d;
	}

	public NamedIndexEntry Encryption()
	{
		return m_encryption;
	}

	public void Encryption(NamedIndexEntry d)
	{
		m_encryption = d;
	}

	public void WarningCallback(Aspose.Diagram.IWarningCallback callback)
	{
		m_callback = callback;
	}

	public Aspose.Diagram.IWarningCallback WarningCallback()
	{
		return m_callback;
	}

	/// <summary>
	/// This is just a null test, so any entry, even one with an empty Name and Description, makes
	/// PDF/A validation fail before those fields are checked.
	/// </summary>
	internal bool HasEncryption()
	{
		return m_encryption != null;
	}

	public SigningInfo PageSetup()
	{
		return m_pageSetup;
	}

	public void PageSetup(SigningInfo d)
	{
		m_pageSetup = d;
	}

	public bool Strict()
	{
		return m_strict;
	}

	public void Strict(bool d)
	{
		m_strict = d;
	}

	#region New Data Options

	internal void CreatedDate(DateTime creationDate)
	{
		m_createdDate = creationDate;
	}

	internal DateTime CreatedDate()
	{
		return m_createdDate;
	}

	/// <summary>
	/// DateTime cannot be null, so this flag is stored apart from CreatedDate. The two setters are
	/// independent, and setting a date does not set the flag.
	/// </summary>
	internal void HasCreatedDate(bool isLocal)
	{
		m_hasCreatedDate = isLocal;
	}
	internal bool HasCreatedDate()
	{
		return m_hasCreatedDate;
	}

	internal void ModifiedDate(DateTime modificationDate)
	{
		m_modifiedDate = modificationDate;
	}
	internal DateTime ModifiedDate()
	{
		return m_modifiedDate;
	}

	internal string Title()
	{
		return m_title;
	}

	internal void Title(string title)
	{
		m_title = title;
	}

	internal string Keywords()
	{
		return m_keywords;
	}

	internal void Keywords(string keywords)
	{
		m_keywords = keywords;
	}

	internal string Author()
	{
		return m_author;
	}

	internal void Author(string author)
	{
		m_author = author;
	}

	internal string Subject()
	{
		return m_subject;
	}

	internal void Subject(string subject)
	{
		m_subject = subject;
	}

	internal string Creator()
	{
		return m_creator;
	}

	internal void Creator(string creator)
	{
		m_creator = creator;
	}

	internal string Producer()
	{
		return m_producer;
	}
	internal void Producer(string producer)
	{
		m_producer = producer;
	}

	internal string Language()
	{
		return m_language;
	}
	internal void Language(string language)
	{
		m_language = language;
	}

	/// <summary>
	/// True when accessibility was requested or when the conformance is PDF/A-1a, so A-1a output
	/// needs it whatever the Accessible flag says.
	/// </summary>
	internal bool NeedsAccessibility()
	{
		return m_accessible || IsPdfA1a();
	}

	internal bool IsPdfA1a()
	{
		return m_conformance == PdfConformance.PdfA1a;
	}

	/// <summary>
	/// Gives the same answer as IsPdfA for the two A-1 levels.
	/// </summary>
	internal bool IsPdfA1()
	{
		return m_conformance == PdfConformance.PdfA1b || m_conformance == PdfConformance.PdfA1a;
	}

	internal bool Tagged()
	{
		return m_tagged;
	}
	internal void Tagged(bool tagged)
	{
		m_tagged = tagged;
	}

	internal bool Accessible()
	{
		return m_accessible;
	}
	internal void Accessible(bool accessible)
	{
		m_accessible = accessible;
	}
	#endregion

	#region Data Members
	private Aspose.Diagram.IWarningCallback m_callback;
	private NamedIndexEntry m_encryption;
	/// <summary>
	/// Defaults are format Jpeg, quality 95, and a fresh ExportOptions, so Options() is non-null
	/// until a caller replaces it.
	/// </summary>
	private ExportFormat m_format = ExportFormat.Jpeg;
	private int m_minVersion;
	private int m_maxVersion;
	private int m_revision;
	private bool m_embed;
	private CompressionKind m_compression;
	private int m_quality = 95;
	private PdfConformance m_conformance;
	private bool m_strict;
	private SigningInfo m_pageSetup;
	private ExportOptions m_options = new ExportOptions();

	private DateTime m_createdDate;
	private bool m_hasCreatedDate;
	private DateTime m_modifiedDate;
	private string m_title;
	private string m_author;
	private string m_keywords;
	private string m_subject;
	private string m_creator;
	private string m_producer;
	private string m_language;
	private bool m_tagged;

	private bool m_accessible;
	private bool m_overwrite;
	#endregion
}
