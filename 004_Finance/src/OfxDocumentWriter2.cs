/*
 * Writes a document session into an archive on the given stream, one archive entry per part, most
 * of them XML produced by helper writers from a ManifestBuilder. WriteAll fixes the order:
 * Initialize must run first because it creates the manifest and the archive every other step uses,
 * and archive.Finish runs last. Each part follows one pattern: CreateEntryWriter opens an entry
 * and returns an XmlTextWriter over the archive, the part is written, and the writer is flushed
 * before the next entry is opened. Some parts are written only when the manifest's contents call
 * for them.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class OfxDocumentWriter2
{
	private DocumentSession session;

	/// <summary>
	/// The stream the archive is created over in Initialize; entries reach it in WriteAll order.
	/// </summary>
	private Stream output;

	/// <summary>
	/// Starts as DataType.aem but the constructor always overwrites it with the requested type.
	/// </summary>
	private DataType dataType = DataType.aem;

	/// <summary>
	/// Set only by Initialize, so null until WriteAll runs.
	/// </summary>
	private ArchiveWriter archive;

	private ManifestBuilder manifest;

	/// <summary>
	/// True for types aeo and aeu; handed to ManifestBuilder in Initialize.
	/// </summary>
	private bool specialFormat;

	private ClientSettings settings;

	private ActiveOptions options;

	internal OfxDocumentWriter2(DocumentSession session, Stream output, DataType dataType, ActiveOptions options)
	{
		this.session = session;
		this.output = output;
		this.dataType = dataType;
		if (dataType == DataType.aeo || dataType == DataType.aeu)
		{
			this.specialFormat = true;
		}
		// The session's format is set to aem whatever type was requested; the requested type
		// reaches only the manifest, through the dataType and specialFormat fields.
		this.session.SetFormat(DataType.aem);
		this.options = options;
	}

	internal void WriteAll()
	{
		// Every Write step reads this.manifest and this.archive, which only Initialize assigns, so
		// it must stay first.
		this.Initialize();
		this.WriteModelDetails();
		this.WriteTag();
		this.WriteXmlReport();
		this.WriteReportXml2();
		this.WriteExtensionSection();
		this.WriteSourceSection();
		this.WriteReportXml();
		this.WriteOfxXml();
		this.WriteResourceEntries();
		this.WriteColumns();
		this.WriteXmlReport2();
		this.WriteReportXml3();
		this.WriteTrailerSection();
		this.archive.Finish();
	}

	private void WriteTag()
	{
		// The tag entry is written only when the model's tag is non-null and non-empty; WriteRaw
		// copies it unescaped and with no XML declaration.
		if (this.manifest.model.GetTag() != null && this.manifest.model.GetTag().Length > 0)
		{
			XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539976), this.archive);
			xmlTextWriter.WriteRaw(this.manifest.model.GetTag());
			xmlTextWriter.Flush();
		}
	}

	private void WriteColumns()
	{
		// Columns are written in manifest order; when the session's data source is flagged,
		// column.table.nta().nol() is called right after each column's entries are written.
		for (int i = 0; i < this.manifest.entries.Count; i++)
		{
			// Every object in manifest.entries must be a ColumnBuilder, or this cast throws
			// InvalidCastException.
			ColumnBuilder column = (ColumnBuilder)this.manifest.entries[i];
			this.WriteColumn(column);
			if (this.session.GetOrCreateDataSource().IsFlagged())
			{
				column.table.nta().nol();
			}
		}
	}

	private void WriteColumn(ColumnBuilder column)
	{
		// Only tables whose ntb() is EntryKind.eey get a layout entry; footnotes and pending items
		// are tried for every column and skip themselves when there is nothing to write.
		if (column.table.ntb() == EntryKind.eey)
		{
			this.WriteLayout(column);
		}
		this.WriteFootnotes(column);
		this.WritePendingItems(column);
	}

	private void WritePendingItems(ColumnBuilder column)
	{
		int count = column.pendingItems.Count;
		if (count == 0)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			// Each pending item must be an Attachment, or the cast throws InvalidCastException.
			Attachment attachment = (Attachment)column.pendingItems[i];
			// Each attachment becomes its own entry, named by a fixed prefix plus its comment, and
			// its bytes go straight to the archive rather than through an XML writer.
			string name = StringTable2.fmp(1901540004) + attachment.comment;
			FileEntry entry = this.archive.CreateEntry(name);
			// The entry's baq is set to the current local time, just as CreateEntryWriter does for
			// XML entries.
			entry.baq(System.DateTime.Now);
			this.archive.Write(attachment.data, 0, attachment.data.Length);
			this.archive.Flush();
		}
	}

	private void WriteFootnotes(ColumnBuilder column)
	{
		if (column.footnotes == null || column.footnotes.Count == 0)
		{
			return;
		}
		// The entry name is prefix + NumberFormatter.eex(column.length) + suffix; tables of kind
		// EntryKind.ber use a different prefix with the same suffix.
		string nam = StringTable2.fmp(1901540014) + NumberFormatter.eex(column.length) + StringTable2.fmp(1901539918);
		if (column.table.ntb() == EntryKind.ber)
		{
			nam = StringTable2.fmp(1901539966) + NumberFormatter.eex(column.length) + StringTable2.fmp(1901539918);
		}
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(nam, this.archive);
		XmlDocumentWriter.WriteDocument(xmlTextWriter, column.footnotes);
		xmlTextWriter.Flush();
	}

	private void WriteLayout(ColumnBuilder column)
	{
		// Named from column.length with its own prefix and suffix, like the footnote entry;
		// XmlLayoutWriter also gets the manifest's resolver and the options given to the
		// constructor.
		string nam = StringTable2.fmp(1901539841) + NumberFormatter.eex(column.length) + StringTable2.fmp(1901567735);
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(nam, this.archive);
		XmlLayoutWriter layoutWriter = new XmlLayoutWriter(column, this.manifest.resolver, this.options);
		layoutWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteResourceEntries()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539899), this.archive);
		// Serializes manifest.resourceEntries, the same list WriteSourceSection checks with
		// HasAlias.
		XmlDocumentWriter.WriteDocument(xmlTextWriter, this.manifest.resourceEntries);
		xmlTextWriter.Flush();
	}

	private void WriteOfxXml()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539802), this.archive);
		OfxXmlWriter ofxXmlWriter = new OfxXmlWriter(this.manifest);
		ofxXmlWriter.WriteTo(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteReportXml3()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539828), this.archive);
		ReportXmlWriter3 reportWriter = new ReportXmlWriter3(this.manifest);
		reportWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteXmlReport2()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539729), this.archive);
		// Unlike the other report writers, this one reads the session directly, together with the
		// manifest's resolver.
		XmlReportWriter2 reportWriter = new XmlReportWriter2(this.session, this.manifest.resolver);
		reportWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteReportXml()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901533440), this.archive);
		ReportXmlWriter reportWriter = new ReportXmlWriter(this.manifest);
		reportWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	/// <summary>
	/// Writes a fixed document whose declaration is marked standalone: one root element with a
	/// single attribute and three child elements that all hold the same text.
	/// </summary>
	private void WriteSourceInfo()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539717), this.archive);
		xmlTextWriter.WriteStartDocument(true);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539775));
		// The three-argument overload takes local name, namespace and value; with a null namespace
		// the attribute gets no prefix.
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901549226), null, StringTable2.fmp(1901539667));
		xmlTextWriter.WriteElementString(StringTable2.fmp(1901539604), StringTable2.fmp(1901539586));
		xmlTextWriter.WriteElementString(StringTable2.fmp(1901539644), StringTable2.fmp(1901539586));
		xmlTextWriter.WriteElementString(StringTable2.fmp(1901539625), StringTable2.fmp(1901539586));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Flush();
	}

	/// <summary>
	/// Writes one of three fixed documents that share a root element name, a first attribute name
	/// and a prefixed attribute; they differ in entry name, the first attribute's value and the
	/// list of child elements, each child carrying one attribute. This one has nine children.
	/// </summary>
	private void WriteReferences()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539539), this.archive);
		xmlTextWriter.WriteStartDocument(true);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539568));
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539561), null, StringTable2.fmp(1901539481));
		// The four-argument overload takes prefix, local name, namespace and value; the namespace
		// here is null.
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901539492), null, StringTable2.fmp(1901539503));
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539349), null);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901532033));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531191));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901534016));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531684));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901535178));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531543));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901549465));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531285));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901557035));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Flush();
	}

	/// <summary>
	/// Same layout as WriteReferences, with a different root attribute value and a single child.
	/// </summary>
	private void WriteSingleReference()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901539369), this.archive);
		xmlTextWriter.WriteStartDocument(true);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539568));
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539561), null, StringTable2.fmp(1901543366));
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901539492), null, StringTable2.fmp(1901539503));
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539349), null);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901539667));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Flush();
	}

	/// <summary>
	/// Same layout as WriteReferences with eleven children; several child values also appear in the
	/// other two reference documents.
	/// </summary>
	private void WriteExtendedReferences()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901543317), this.archive);
		xmlTextWriter.WriteStartDocument(true);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539568));
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539561), null, StringTable2.fmp(1901543346));
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901539492), null, StringTable2.fmp(1901539503));
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539349), null);
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901532251));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901532166));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901547592));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901532033));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901557035));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531684));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531543));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531285));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901531191));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901535178));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteStartElement(StringTable2.fmp(1901539337), null);
		xmlTextWriter.WriteAttributeString(StringTable2.fmp(1901539386), StringTable2.fmp(1901535127));
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Flush();
	}

	private void WriteSourceSection()
	{
		// The whole section is skipped unless the model has options or the resource entries
		// contain the alias checked by HasAlias.
		bool hasAlias = this.manifest.HasAlias(this.manifest.resourceEntries, StringTable2.fmp(1901559067));
		if (this.manifest.model.GetOptions().Count == 0 && !hasAlias)
		{
			return;
		}
		// Writes, in order, the source document, the fixed source info, the document from
		// OfxDocumentWriter, the three reference documents and then three resource-path documents.
		string name = StringTable2.fmp(1901543233);
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(name, this.archive);
		SourceXmlWriter sourceWriter = new SourceXmlWriter(this.manifest);
		sourceWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
		this.WriteSourceInfo();
		name = StringTable2.fmp(1901543291);
		xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(name, this.archive);
		OfxDocumentWriter documentWriter = new OfxDocumentWriter(this.manifest);
		documentWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
		this.WriteReferences();
		this.WriteSingleReference();
		this.WriteExtendedReferences();
		// Each resource-path document gets a fresh list holding one ResourcePath; all three share
		// AssemblyName and Version and differ only in Location and entry name.
		ArrayList arrayList = new ArrayList();
		ResourcePath resourcePath = new ResourcePath();
		resourcePath.AssemblyName = StringTable2.fmp(1901528892);
		resourcePath.Version = StringTable2.fmp(1901543189);
		resourcePath.Location = StringTable2.fmp(1901543116);
		arrayList.Add(resourcePath);
		string name2 = StringTable2.fmp(1901543139);
		xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(name2, this.archive);
		XmlDocumentWriter.WriteDocument(xmlTextWriter, arrayList);
		xmlTextWriter.Flush();
		arrayList = new ArrayList();
		resourcePath = new ResourcePath();
		resourcePath.AssemblyName = StringTable2.fmp(1901528892);
		resourcePath.Version = StringTable2.fmp(1901543189);
		resourcePath.Location = StringTable2.fmp(1901543046);
		arrayList.Add(resourcePath);
		string name3 = StringTable2.fmp(1901543101);
		xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(name3, this.archive);
		XmlDocumentWriter.WriteDocument(xmlTextWriter, arrayList);
		xmlTextWriter.Flush();
		arrayList = new ArrayList();
		resourcePath = new ResourcePath();
		resourcePath.AssemblyName = StringTable2.fmp(1901528892);
		resourcePath.Version = StringTable2.fmp(1901543189);
		resourcePath.Location = StringTable2.fmp(1901542976);
		arrayList.Add(resourcePath);
		string name4 = StringTable2.fmp(1901543031);
		xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(name4, this.archive);
		XmlDocumentWriter.WriteDocument(xmlTextWriter, arrayList);
		xmlTextWriter.Flush();
	}

	private void WriteExtensionSection()
	{
		// Written only when the manifest reports data entries; the content comes from the writer's
		// eec method.
		if (!this.manifest.HasDataEntries())
		{
			return;
		}
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901529085), this.archive);
		ExtensionSectionWriter sectionWriter = new ExtensionSectionWriter(this.manifest);
		sectionWriter.eec(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteReportXml2()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901533288), this.archive);
		ReportXmlWriter2 reportWriter = new ReportXmlWriter2(this.manifest);
		reportWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteXmlReport()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901533330), this.archive);
		XmlReportWriter reportWriter = new XmlReportWriter(this.manifest);
		reportWriter.WriteDocument(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteModelDetails()
	{
		// Model details form the first entry, written straight after Initialize.
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901542938), this.archive);
		XmlDocumentWriter.WriteModelDetails(this.manifest, xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void WriteTrailerSection()
	{
		XmlTextWriter xmlTextWriter = OfxDocumentWriter2.CreateEntryWriter(StringTable2.fmp(1901542924), this.archive);
		TrailerSectionWriter trailerWriter = new TrailerSectionWriter(this.manifest);
		// The trailer is the last entry before archive.Finish; its content comes from gvg.
		trailerWriter.gvg(xmlTextWriter);
		xmlTextWriter.Flush();
	}

	private void Initialize()
	{
		// session.GetItems().ngo() runs before the manifest is built from the session.
		this.session.GetItems().ngo();
		this.manifest = new ManifestBuilder(this.session, this.settings, this.specialFormat, this.dataType);
		// A manifest without entries raises ProcessingException before the archive is even
		// created.
		if (this.manifest.entries.Count == 0)
		{
			throw new ProcessingException(ErrorCode.fcv, StringTable2.fmp(1901542950));
		}
		this.archive = new ArchiveWriter(this.output);
		// Encryption type and compression level are set before any entry is created.
		this.archive.SetEncryptionType(ByteSource.fbs);
		this.archive.SetCompressionLevel(WriterOption.fbj);
	}

	/// <summary>
	/// Opens a new archive entry stamped with the current local time and returns an XmlTextWriter
	/// that writes UTF-8 without a byte order mark straight into the archive. Callers only flush
	/// it: closing an XmlTextWriter also closes the stream under it, which here is the archive that
	/// later entries still need.
	/// </summary>
	private static XmlTextWriter CreateEntryWriter(string name, ArchiveWriter archive)
	{
		FileEntry entry = archive.CreateEntry(name);
		entry.baq(System.DateTime.Now);
		XmlTextWriter result = new XmlTextWriter(archive, new UTF8Encoding(false));
		return result;
	}
}
