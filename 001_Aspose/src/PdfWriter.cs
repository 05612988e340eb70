/*
 * Writes a PDF document to a stream in three phases. Initialize writes the header with the version
 * for the configured compliance, fills the document info from the options, creates security and
 * outline objects as the settings require, and may generate two file identifiers. AddPage and
 * EndPage then handle one page at a time, with EndPage serializing each page. Finish writes the
 * resources, info, catalog, any encryption, optional object streams and the cross-reference table.
 * It closes the stream only when this writer created the file. All components share the one
 * BlockStore built in Initialize.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.PdfSecurity;

internal sealed class PdfWriter
{
	#region Fields

	private PdfWriter2 _pdfWriter;
	/// <summary>
	/// True only for the file-name constructor, which owns the stream it creates.
	/// </summary>
	private bool _autoCloseStream;
	private DocumentInfo _documentInfo;
	private DocumentCatalog _pdfCatalog;
	/// <summary>
	/// The open page; null before the first AddPage and after each EndPage.
	/// </summary>
	private SceneRenderer3 _pdfPage;
	[FieldFlag]
	private PdfOptions _options;
	private BlockStore _blockStore;
	private ResourceDictionary _resourcesController;
	private EncryptionHandler _securityHandler;
	private SecurityWriter _encryptor;
	private ReportNode _outlines;
	/// <summary>
	/// File identifier bytes; both stay null, and their getters return null, unless Initialize
	/// generates them.
	/// </summary>
	private byte[] _id1;
	private byte[] _id2;
	private PdfEncryptionHandler _encryption;

	#endregion

	public PdfWriter(string fileName, PdfOptions options)
	{
		this.Initialize(File.Create(fileName), options, true);
	}

	public PdfWriter(Stream stream, PdfOptions options)
	{
		this.Initialize(stream, options, false);
	}

	/// <summary>
	/// Writes to a new MemoryStream that Finish leaves open, so its content can still be read
	/// through GetStream.
	/// </summary>
	public PdfWriter(PdfOptions options)
		: this(new MemoryStream(), options)
	{
	}

	/// <summary>
	/// Finish does not touch an open page, so EndPage must be called for the last page before this.
	/// </summary>
	public void Finish()
	{
		_resourcesController.Write(_pdfWriter);
		_documentInfo.Serialize(_pdfWriter);
		_pdfCatalog.Serialize(_pdfWriter);
		if (GetEncryption() != null)
		{
			GetEncryption().Serialize(_pdfWriter);
		}

		// Object streams are written only when optimizing for size, and always before the
		// cross-reference table.
		if (_options.GetOptimizeForSize())
		{
			_pdfWriter.WriteObjectStreams();
		}

		_pdfWriter.WriteCrossReferenceTable();
		_pdfWriter.Write(StringTable.GetString(-301246548));
		if (_autoCloseStream)
		{
			_pdfWriter.Close();
		}
	}

	/// <summary>
	/// Only one page may be open at a time; its reference joins the catalog's page list at once,
	/// before EndPage serializes its content.
	/// </summary>
	public void AddPage(float width, float height, bool landscape)
	{
		if (_pdfPage != null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301246568));
		}

		_pdfPage = new SceneRenderer3(_blockStore, width, height, landscape);
		_pdfCatalog.GetPages().Add(_pdfPage.GetReference());
	}

	public void AddPage(SizeF size, bool landscape)
	{
		this.AddPage(size.Width, size.Height, landscape);
	}

	public void EndPage()
	{
		if (_pdfPage == null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301246498));
		}

		// The transform is popped before the page is serialized, and the field is cleared so the
		// next AddPage is allowed.
		_pdfPage.PopTransform();
		_pdfPage.Serialize(_pdfWriter);
		_pdfPage = null;
	}

	private void Initialize(Stream stream, PdfOptions options, bool autoCloseStream)
	{
		this._autoCloseStream = autoCloseStream;
		this._options = options;
		// The BlockStore comes first because the writer, document info and catalog all take it.
		this._blockStore = new BlockStore(this);
		this._pdfWriter = new PdfWriter2(this._blockStore, stream);
		this._resourcesController = new ResourceDictionary();
		this._documentInfo = new DocumentInfo(this._blockStore);
		this._pdfCatalog = new DocumentCatalog(this._blockStore);

		_pdfWriter.WriteLine(StringTable.GetString(-301246528) + this.GetPdfVersion(_blockStore.GetSettings().GetCompliance()));
		// For PDF/A the header line is followed by a string, four bytes all above 127, and a CR LF
		// pair.
		if (_blockStore.GetSettings().IsPdfA())
		{
			_pdfWriter.Write(StringTable.GetString(-301423968));
			_pdfWriter.Write((byte)200);
			_pdfWriter.Write((byte)201);
			_pdfWriter.Write((byte)202);
			_pdfWriter.Write((byte)203);
			_pdfWriter.Write((byte)13);
			_pdfWriter.Write((byte)10);
		}

		_documentInfo.SetAuthor(options.GetAuthor());
		_documentInfo.SetCreationDate(options.GetCreatedTime());
		_documentInfo.SetTitle(options.GetTitle());
		_documentInfo.SetSubject(options.GetSubject());
		_documentInfo.SetKeywords(options.GetKeywords());
		// A creation date in the options wins; without one the current UTC time is used.
		if (options.HasCreationDate())
		{
			_documentInfo.SetCreationDate(options.GetCreationDate());
		}
		else
		{
			_documentInfo.SetCreationDate(DateTime.UtcNow);
		}

		_documentInfo.SetProducer(options.GetProducer());

		// The security handler and encryptor exist only for PDF/A settings; otherwise their
		// getters return null.
		if (_blockStore.GetSettings().IsPdfA())
		{
			this._securityHandler = new EncryptionHandler(this._blockStore, this._documentInfo);
			this._encryptor = new SecurityWriter(this._blockStore);
		}

		if (_blockStore.GetSettings().IsTagged())
		{
			this._outlines = new ReportNode(this._blockStore);
			ArrayExpression rootValue = new ArrayExpression(this._blockStore, StringTable.GetString(-301246660));
			this._outlines.AddValue(rootValue);
		}

		// Identifiers are skipped only when the options give a creation date, the output is not
		// PDF/A and no security options are set.
		if (!options.HasCreationDate() || _blockStore.GetSettings().IsPdfA() || options.GetSecurityOptions() != null)
		{
			Guid id = Guid.NewGuid();
			_id1 = id.ToByteArray();
			// The first identifier keeps eleven of its 16 random bytes and gets five fixed ones;
			// the second is a whole fresh GUID.
			_id1[6] = 99;
			_id1[7] = 101;
			_id1[8] = 108;
			_id1[9] = 108;
			_id1[10] = 115;
			id = Guid.NewGuid();
			_id2 = id.ToByteArray();
		}
	}

	/// <summary>
	/// Two uppercase hex digits per byte, zero-padded: {0x0A, 0xFF} gives "0AFF". A null array
	/// throws when Length is read.
	/// </summary>
	internal static string ToHexString(byte[] data)
	{
		StringBuilder builder = new StringBuilder(data.Length);
		foreach (byte b in data)
		{
			builder.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
		}
		return builder.ToString().ToUpper();
	}

	/// <summary>
	/// None and both PDF/A-1 levels share one version string, Pdf15 and Pdf16 each get their own,
	/// and Pdf17, PDF/A-2, PDF/A-3 and any other value share a fourth.
	/// </summary>
	private string GetPdfVersion(PdfCompliance compliance)
	{
		string version;
		switch (compliance)
		{
			case PdfCompliance.None:
			case PdfCompliance.PdfA1b:
			case PdfCompliance.PdfA1a:
				version = StringTable.GetString(-301405209);
				break;
			case PdfCompliance.Pdf15:
				version = StringTable.GetString(-301246676);
				break;
			case PdfCompliance.Pdf16:
				version = StringTable.GetString(-301246694);
				break;
			case PdfCompliance.Pdf17:
			case PdfCompliance.PdfA2b:
			case PdfCompliance.PdfA2u:
			case PdfCompliance.PdfA2a:
			case PdfCompliance.PdfA3b:
			case PdfCompliance.PdfA3u:
			case PdfCompliance.PdfA3a:
				version = StringTable.GetString(-301246704);
				break;
			default:
				version = StringTable.GetString(-301246704);
				break;
		}
		return version;
	}

	#region Properties

	public PdfWriter2 GetWriter()
	{
		return _pdfWriter;
	}

	public Stream GetStream()
	{
		return _pdfWriter.GetStream();
	}

	public DocumentInfo GetInfo()
	{
		return _documentInfo;
	}

	public DocumentCatalog GetCatalog()
	{
		return _pdfCatalog;
	}

	public PdfOptions GetOptions()
	{
		return _options;
	}

	/// <summary>
	/// Later reads such as the size check in Finish and GetSecurityOptions see the new options;
	/// document info copied in Initialize keeps the old values.
	/// </summary>
	public void SetOptions(PdfOptions options)
	{
		_options = options;
	}

	public SceneRenderer3 GetCurrentPage()
	{
		return _pdfPage;
	}

	internal PdfResourceRegistry GetGraphicsState()
	{
		return GetDocumentWriter().GetCellStyles();
	}

	internal ResourceDictionary GetResources()
	{
		return _resourcesController;
	}

	internal ImageRegistry GetImageRegistry()
	{
		return _pdfCatalog.GetImages();
	}

	internal FontRegistry GetFontRegistry()
	{
		return _pdfCatalog.GetFonts();
	}

	internal SharedStringTable GetDocumentWriter()
	{
		return _pdfCatalog.GetPages();
	}

	internal EncryptionHandler GetSecurityHandler()
	{
		return _securityHandler;
	}

	internal SecurityWriter GetEncryptor()
	{
		return _encryptor;
	}

	internal ReportNode GetOutlines()
	{
		return _outlines;
	}

	internal BlockStore GetContext()
	{
		return _blockStore;
	}

	internal byte[] GetFileIdFirst()
	{
		return _id1;
	}

	internal byte[] GetFileIdSecond()
	{
		return _id2;
	}

	internal PdfSecurityOptions GetSecurityOptions()
	{
		return _options.GetSecurityOptions();
	}

	internal PdfEncryptionHandler GetEncryption()
	{
		return _encryption;
	}

	internal void SetEncryption(PdfEncryptionHandler encryption)
	{
		_encryption = encryption;
	}

	#endregion
}
