/*
 * Writes a paged document to a stream in one pass. The constructor validates its inputs and writes
 * the header. Pages are added one at a time with BeginPage and EndPage, and the first page may
 * create an encryption dictionary and a signature field. Finish writes the registered components,
 * the metadata, the document root, the object table and the trailer, then signs the stream if a
 * signature field exists. The file identifier is an MD5 hash of the settings, computed once and
 * used by both encryption and trailer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class PageWriter2
{
	/// <summary>
	/// Set at the end of Finish, so that later calls write nothing.
	/// </summary>
	private bool finished;

	private StreamTableWriter writer;

	/// <summary>
	/// Copied from the incremental argument. The public constructor passes false, so Finish leaves
	/// the stream open.
	/// </summary>
	private bool closeStream;

	/// <summary>
	/// Cached 16-byte hash from GetFileId; once it is set, later changes to settings do not alter
	/// it.
	/// </summary>
	private byte[] fileId;

	private MetadataWriter2 metadataWriter;

	private AssemblyNode documentRoot;

	private PageOverlay currentPage;

	private RenderContext4 context;

	private ComponentRegistry4 registry;

	private DocumentEncryptionHandler encryptionHandler;

	private ShapeElement4 signatureField;

	/// <summary>
	/// Source of the fields hashed into the file identifier, kept apart from the metadata copied
	/// from the template in Initialize.
	/// </summary>
	private RecordMetadata2 settings = new RecordMetadata2();

	public PageWriter2(Stream inputStream, RenderSettings5 template, DocumentRenderer3 options, IGraphicsContext resourceCache, IBuilderFactory warningLogger, ResourceProvider3 document, INamespaceRegistry controller, string path)
	{
		Initialize(inputStream, template, incremental: false, options, resourceCache, warningLogger, document, controller, path);
	}

	/// <summary>
	/// Order matters here. Components, metadata and the root render before WriteTable, whose return
	/// value ends the trailer. Signing then runs on the finished stream, using the signature
	/// field's ordinal.
	/// </summary>
	public void Finish()
	{
		if (!finished)
		{
			registry.ApplyAll(writer);
			metadataWriter.Render(writer);
			documentRoot.Render(writer);
			int num = writer.WriteTable();
			WriteTrailer(num);
			writer.WriteNamedEntry(StringDecoder2.GetString(1580248340));
			if (signatureField != null)
			{
				StreamSigner.SignStream(GetOutputStream(), signatureField.GetLayout().GetOrdinal(), context.GetHost().GetHandler().GetCertificate(), context.GetHost().GetHandler().GetPolicy());
			}
			if (closeStream)
			{
				writer.CloseStream();
			}
			finished = true;
		}
	}

	/// <summary>
	/// Only one page may be open at a time. The page is added to the canvas before WriteEncryption
	/// and AddSignatureField, and both of these act only while the canvas reports exactly one key.
	/// The signature field attaches to the page just stored in currentPage.
	/// </summary>
	public void BeginPage(float width, float height)
	{
		if (currentPage != null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580248360));
		}
		currentPage = new PageOverlay(context, width, height);
		documentRoot.GetStrongName().AddItem(currentPage, new SizeF(width, height));
		WriteEncryption();
		AddSignatureField();
	}

	public void BeginPage(SizeF size)
	{
		BeginPage(size.Width, size.Height);
	}

	/// <summary>
	/// Resets and renders the open page, then clears it so the next BeginPage is allowed.
	/// </summary>
	public void EndPage()
	{
		if (currentPage == null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580248554));
		}
		currentPage.Reset();
		currentPage.Render(writer);
		currentPage = null;
	}

	private void WriteEncryption()
	{
		if (context.GetHost().HasTarget() && documentRoot.GetStrongName().GetKeyCount() == 1)
		{
			encryptionHandler = new DocumentEncryptionHandler(context, GetFileId());
			encryptionHandler.Render(writer);
		}
	}

	/// <summary>
	/// Needs a certificate from the host handler. The field's contents are 32000 '0' characters,
	/// and its names come from the certificate subject's simple and e-mail names. The field is
	/// registered, so Finish applies it and then signs.
	/// </summary>
	private void AddSignatureField()
	{
		SignatureInfo signature = context.GetHost().GetHandler();
		if (signature != null && signature.GetCertificate() != null && documentRoot.GetStrongName().GetKeyCount() == 1)
		{
			signatureField = new ShapeElement4(GetContext(), System.Drawing.RectangleF.Empty, currentPage);
			currentPage.AddContentItem(signatureField);
			signatureField.GetLayout().SetContents("".PadRight(32000, '0'));
			signatureField.GetLayout().SetType(StringDecoder2.GetString(1580248560));
			signatureField.GetLayout().SetFilter(StringDecoder2.GetString(1580248450));
			signatureField.GetLayout().SetSubFilter(StringDecoder2.GetString(1580248488));
			signatureField.GetLayout().SetCertificateName(signature.GetCertificate().GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, forIssuer: false));
			signatureField.GetLayout().SetContactInfo(signature.GetCertificate().GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.EmailName, forIssuer: false));
			signatureField.GetLayout().SetSignerName(signature.GetSignerName());
			signatureField.GetLayout().SetReason(signature.GetReason());
			signatureField.GetLayout().SetSigningTime(signature.GetSigningTime());
			GetRegistry().Add(signatureField);
			GetAnnotations().SetPrefix(signatureField);
		}
	}

	/// <summary>
	/// Rejects a null stream or template before any state is created. It then copies eight session
	/// fields from the template into the metadata data source.
	/// </summary>
	private void Initialize(Stream inputStream, RenderSettings5 template, bool incremental, DocumentRenderer3 options, IGraphicsContext resourceCache, IBuilderFactory warningLogger, ResourceProvider3 document, INamespaceRegistry controller, string path)
	{
		if (inputStream == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580248504));
		}
		if (template == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580248141));
		}
		template.ValidateTargets();
		closeStream = incremental;
		context = new RenderContext4(this, template, options, resourceCache, warningLogger, document, controller);
		context.SetLabel(path);
		writer = new StreamTableWriter(inputStream);
		registry = new ComponentRegistry4();
		metadataWriter = new MetadataWriter2(context);
		metadataWriter.GetLayoutHost().GetDataSource().SetArtist(template.GetSession().GetArtist());
		metadataWriter.GetLayoutHost().GetDataSource().SetGenre(template.GetSession().GetGenre());
		metadataWriter.GetLayoutHost().GetDataSource().SetAlbum(template.GetSession().GetAlbum());
		metadataWriter.GetLayoutHost().GetDataSource().SetComposer(template.GetSession().GetComposer());
		metadataWriter.GetLayoutHost().GetDataSource().SetPublisher(template.GetSession().GetPublisher());
		metadataWriter.GetLayoutHost().GetDataSource().SetUpdatedAt(template.GetSession().GetUpdatedAt());
		metadataWriter.GetLayoutHost().GetDataSource().SetPublishedAt(template.GetSession().GetPublishedAt());
		metadataWriter.GetLayoutHost().GetDataSource().SetTitle(template.GetSession().GetTitle());
		documentRoot = new AssemblyNode(context);
		// With the context enabled, the header is a named entry, five raw bytes and an empty named
		// entry; otherwise it is a single named entry.
		if (context.IsEnabled())
		{
			writer.WriteNamedEntry(StringDecoder2.GetString(1580248134));
			writer.WriteRawByte(37);
			writer.WriteRawByte(200);
			writer.WriteRawByte(201);
			writer.WriteRawByte(202);
			writer.WriteRawByte(203);
			writer.WriteNamedEntry(string.Empty);
		}
		else
		{
			writer.WriteNamedEntry(StringDecoder2.GetString(1580248151));
		}
	}

	/// <summary>
	/// Writes the entry count, the metadata and root identifiers, and the encryption identifier if
	/// one exists. The hex file identifier is added when the context is enabled or the host has a
	/// target. The body length passed from Finish comes last.
	/// </summary>
	private void WriteTrailer(int bodyLength)
	{
		writer.WriteNamedEntry(StringDecoder2.GetString(1580248164));
		writer.WriteBeginEntry();
		writer.WriteNameInteger(StringDecoder2.GetString(1580246814), writer.GetEntryCount());
		writer.WriteNameValue(StringDecoder2.GetString(1580245921), metadataWriter.GetIdentifier());
		writer.WriteNameValue(StringDecoder2.GetString(1580248186), documentRoot.GetIdentifier());
		// WriteEncryption runs on the first page; with no page, encryptionHandler is null and the
		// entry is skipped.
		if (context.GetHost().HasTarget() && encryptionHandler != null)
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580248078), encryptionHandler.GetIdentifier());
		}
		if (context.IsEnabled() || context.GetHost().HasTarget())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580248095), string.Format(StringDecoder2.GetString(1580248081), DataHelpers.ToHexString(GetFileId())));
		}
		writer.WriteEndArray();
		writer.WriteEndEntry();
		writer.WriteNamedEntry(StringDecoder2.GetString(1580248098));
		writer.WriteNamedEntry(ValueConverter6.ToInvariantText(bodyLength));
	}

	/// <summary>
	/// Formats genre, composer, publisher, title, album, artist and the two invariant dates from
	/// settings into one string. It then hashes that string's UTF-8 bytes with MD5, giving 16
	/// bytes.
	/// </summary>
	private byte[] GetFileId()
	{
		if (fileId != null)
		{
			return fileId;
		}
		string s = string.Format(StringDecoder2.GetString(1580248114), settings.GetGenre(), settings.GetComposer(), settings.GetPublisher(), settings.GetTitle(), settings.GetAlbum(), settings.GetArtist(), ValueConverter6.FormatInvariantDateOne(settings.GetUpdatedAt()), ValueConverter6.FormatInvariantDateOne(settings.GetPublishedAt()));
		MD5 md5 = new Md5Hash();
		return fileId = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
	}

	internal Stream GetOutputStream()
	{
		return writer.GetOutputStream();
	}

	internal RecordMetadata2 GetSettings()
	{
		return settings;
	}

	internal void SetSettings(RecordMetadata2 value)
	{
		settings = value;
	}

	/// <summary>
	/// Returns the encryption handler, which stays null until WriteEncryption creates one.
	/// </summary>
	internal DocumentEncryptionHandler GetSignature()
	{
		return encryptionHandler;
	}

	internal RenderContext4 GetContext()
	{
		return context;
	}

	internal FormatKind GetPageInfo()
	{
		return documentRoot.GetEntryPoint();
	}

	internal void SetPageInfo(FormatKind value)
	{
		documentRoot.SetEntryPoint(value);
	}

	internal CapStyle GetTransform()
	{
		return documentRoot.GetKind();
	}

	internal void SetTransform(CapStyle value)
	{
		documentRoot.SetKind(value);
	}

	internal ScopedBlock GetAnnotations()
	{
		return documentRoot.GetManifestNode();
	}

	internal PageOverlay GetActivePage()
	{
		return currentPage;
	}

	internal ResourceManager2 GetPainter()
	{
		return GetCanvas().GetBodyWriter();
	}

	internal ComponentRegistry4 GetRegistry()
	{
		return registry;
	}

	internal OutlineTree GetImages()
	{
		return documentRoot.GetResources();
	}

	internal ContainerNode GetShapes()
	{
		return documentRoot.GetDebugInfo();
	}

	internal ReportSection GetCanvas()
	{
		return documentRoot.GetStrongName();
	}

	internal LineStyle5 GetStyles()
	{
		return documentRoot.GetAttributeTable();
	}
}
