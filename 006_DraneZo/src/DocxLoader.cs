/*
 * Writes a document as an Open XML package. The setup override builds the session, saver, writer
 * and a content sink, and points the sink's XML stream at the document's output stream. Each
 * visited section is held back and written only when the next one arrives, or when WriteParts
 * finishes the last one. FinishSection saves the session package and then walks the paragraphs
 * from the shared position, writing section breaks, tables and paragraphs into the sink.
 * WriteDocument then copies the rewound output stream into the main part and saves the package.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class DocxLoader : DocumentWriter5, IElementVisitor3 {
	private DocumentSession session;
	private DocWriter docWriter;
	private DocumentSaver2 saver;
	private readonly StreamPackage package;
	private ContentSink sink;
	/// <summary>
	/// Section held back until the next Visit or the final FinishSection. Its layout is compared
	/// with the incoming section's, and it is disposed once written.
	/// </summary>
	private FlowContainer previousSection;
	private int sectionCount;
	private int paragraphCount;
	/// <summary>
	/// Paragraph index reached so far. It is never reset, so each FinishSection continues where the
	/// previous one stopped.
	/// </summary>
	private int position;
	/// <summary>
	/// Record of the last plain paragraph written, used when the body writer has no records. Tables
	/// do not update it.
	/// </summary>
	private ItemListRecord2 lastRecord;
	private MetricsVisitor metrics = new MetricsVisitor();
	private Stopwatch stopwatch = new Stopwatch();
	/// <summary>
	/// Index into bwkn() of the next section break. It starts at 1 and grows by one for each break
	/// paragraph written.
	/// </summary>
	private int sectionIndex = 1;

	internal DocxLoader(DocumentSaveSettings settings, Stream output) : base(settings, output) {
		package = new StreamPackage();
	}

	public override void __na19871dbac444ed719caf361() {
		saver = new DocumentSaver2();
		session = CreateWriter(saver);
		docWriter = new DocWriter(session, saver);
		sink = new ContentSink(package);
		// The XML written through the sink lands in this stream, which WriteDocument later rewinds
		// and copies into the main part.
		sink.CreateXmlStream(GetDocument().GetOutputStream());
		DocumentNamespaces.GetInstance().SetNamespacesType(DocumentNamespaces.NamespacesType.OpenXml);
		sink.StartDocument();
		sink.WriteNode(new ItemDescriptor4(StringDecoder2.GetString(1580720089), new RootNode()));
		sink.WriteNode(new ItemDescriptor4(StringDecoder2.GetString(1580716514), new SectionWriter3()));
	}

	public override MetricsVisitor WriteDocument() {
		ResourceEntry5 entry = WriteParts();
		if (GetDocument().GetOutputStream() != null) {
			GetDocument().GetOutputStream().Position = 0L;
			UtilityHelpers.CopyStream(GetDocument().GetOutputStream(), entry.OpenStream());
		}
		TreeExporter.ExportTree(package, false);
		package.Save(GetOutputStream());
		return metrics;
	}

	/// <summary>
	/// Follows the same steps as WriteDocument. Cancellation is checked once before any work and is
	/// then only passed on to the package save.
	/// </summary>
	public override async Task<MetricsVisitor> __n18bd1f25e81add0a235e243c(CancellationToken cancellationToken) {
		cancellationToken.ThrowIfCancellationRequested();
		ResourceEntry5 entry = WriteParts();
		if (GetDocument().GetOutputStream() != null) {
			GetDocument().GetOutputStream().Position = 0L;
			await UtilityHelpers.CopyStreamAsync(GetDocument().GetOutputStream(), entry.OpenStream()).ConfigureAwait(false);
		}
		TreeExporter.ExportTree(package, false);
		await package.__n4b35eb3cadff9ff8c9616fb0(GetOutputStream(), cancellationToken).ConfigureAwait(false);
		return metrics;
	}

	private ResourceEntry5 WriteParts() {
		// Finishes the held-back section as the last one. At least one section must have been
		// visited, since previousSection is used and disposed there.
		FinishSection(null, true);
		sink.FlushWriter();
		sink.FlushWriter();
		ResourceEntry5 entry = sink.GetMainPart();
		session.ApplyPageSetup(metrics);
		NumberingMapper numbering = new NumberingMapper();
		numbering.LoadNumbering(session);
		sink.WriteUnlessEmpty(numbering);
		ResourceCollection2 resources = new ResourceCollection2();
		resources.Initialize(session);
		sink.WriteDocumentPart(resources);
		DocumentOptions3 options = new DocumentOptions3();
		options.fxww(session, sink);
		sink.WriteImagePart(options);
		sink.WriteRootRelationships();
		sink.WriteBlankPart();
		sink.WriteCorePropertiesPart();
		sink.WriteExtendedProperties(session.GetDocumentPart());
		sink.WriteContentTypesPart();
		session.ReleaseParts();
		return entry;
	}

	internal override void EnqueueSection(FlowContainer section) {
		section.__n8434553e4cedd6c23429b2a2(this);
	}

	public void DrainQueue(DisposableQueue queue) {
	}

	/// <summary>
	/// The first section only gets the metrics and docWriter passes and is stored. Each later
	/// section causes the stored one to be written.
	/// </summary>
	public void Visit(FlowContainer section) {
		if (sectionCount == 0) {
			section.__n8434553e4cedd6c23429b2a2(metrics);
			section.__n8434553e4cedd6c23429b2a2(docWriter);
			previousSection = section;
			sectionCount++;
			return;
		}
		FinishSection(section, false);
		previousSection = section;
		sectionCount++;
	}

	public void Visit(ShapeCollection shapes) {
	}

	public void Visit(Polyline polyline) {
	}

	public void Visit(ResourceList resources) {
	}

	public void Visit(RenderItem item) {
	}

	public void Visit(TextFormat format) {
	}

	public void Visit(VersionSpec version) {
	}

	public void Visit(NodeAcceptor acceptor) {
	}

	private void FinishSection(FlowContainer section, bool isLast) {
		FlowContainer current = isLast ? null : section;
		stopwatch.Reset();
		stopwatch.Start();
		// This is always false on the last call, where current is null, so sameLayout is true
		// there. A difference in any of the six measurements counts as a change.
		bool layoutChanged = current != null && (current.GetWidth() != previousSection.GetWidth() || current.GetHeight() != previousSection.GetHeight() || current.GetTop() != previousSection.GetTop() || current.GetLeft() != previousSection.GetLeft() || current.GetRight() != previousSection.GetRight() || current.GetBottom() != previousSection.GetBottom());
		bool sameLayout = !layoutChanged;
		if (!isLast || GetDocument().GetContext().dony() != Aspose.Doc.wordcore.DocRecognitionMode.Flow) {
			PageRenderer3.DrawThinRedLine(docWriter);
		}
		// An unchanged non-last section gets the thin line and then the thick one. A changed one
		// gets thin, bgvv, then thick. The last gets bgvv, preceded by the thin line unless the
		// recognition mode is Flow.
		if (sameLayout && !isLast) {
			PageRenderer3.DrawThickRedLine(docWriter);
		}
		if (layoutChanged | isLast) {
			PageRenderer3.bgvv(previousSection, docWriter);
		}
		if (!isLast && !sameLayout) {
			PageRenderer3.DrawThickRedLine(docWriter);
		}
		// Runs only while the first section is being finished, because sectionCount is still 1
		// then.
		if (sectionCount == 1) {
			saver.WriteIndex();
		}
		session.SavePackage(saver, false);
		session.FlushParts();
		saver.MarkStreamLengths();
		paragraphCount = session.GetPackage().GetDocumentIndex().aetj;
		saver.SetMetadataReader(new BinaryReader(saver.GetMetadataWriter().BaseStream));
		saver.SetContentReader(new BinaryReader(saver.GetContentWriter().BaseStream));
		saver.SetReservedReader(new BinaryReader(saver.GetTrailerWriter().BaseStream));
		// The incoming section gets the same metrics and docWriter passes that the first section
		// got in Visit.
		if (!isLast) {
			section.__n8434553e4cedd6c23429b2a2(metrics);
			section.__n8434553e4cedd6c23429b2a2(docWriter);
		}
		FieldRunWriter runWriter = new FieldRunWriter();
		runWriter.SetStyle(sink);
		runWriter.SetDocument(session);
		runWriter.SetFallbackContext(lastRecord);
		TableLayoutBuilder tables = new TableLayoutBuilder();
		tables.SetDocument(session);
		tables.SetParagraphProps(runWriter);
		// The next break is the bwkn() entry at sectionIndex if one exists, otherwise ckkf(). A
		// value of 1 is also replaced by ckkf().
		long nextBreak = sectionIndex < session.GetFontWriter().bwkn().Count ? session.GetFontWriter().bwkn()[sectionIndex] : session.GetStringTable().ckkf();
		if (nextBreak == 1L) {
			nextBreak = session.GetStringTable().ckkf();
		}
		while (position < paragraphCount) {
			// Reaching a break writes a paragraph carrying the section properties read at
			// nextBreak - 1, or at 0 when nextBreak is 0. Later breaks in this call use ckkf().
			if (position >= nextBreak) {
				SectionProperties properties = new SectionProperties();
				RecordCollection2 records = session.GetFontWriter().bwkp(nextBreak == 0L ? 0L : nextBreak - 1L);
				properties.ReadSections(session, records);
				ParagraphWriter breakParagraph = new ParagraphWriter();
				breakParagraph.SetSection(new ParagraphProperties2());
				breakParagraph.GetSection().SetSectionInfo(new RunProperties2());
				breakParagraph.GetSection().SetPictureInfo(properties);
				sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716535), breakParagraph));
				sectionIndex++;
				nextBreak = session.GetStringTable().ckkf();
			}
			ItemListRecord2 record = session.GetBodyWriter().cfej().Count > 0 ? session.GetBodyWriter().cfep(position) : lastRecord;
			if (new TableLayoutBuilder.RowProperties(record).IsInTable) {
				BreakElement table = new BreakElement();
				// The returned value becomes the next position.
				position = tables.LayoutTable(table, position, 1u);
				sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716431), table));
			} else {
				ParagraphWriter paragraph = new ParagraphWriter();
				position = runWriter.ScanSeparators(paragraph, position, false, paragraphCount);
				sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraph));
				lastRecord = record;
			}
		}
		if (isLast) {
			SectionProperties lastProperties = new SectionProperties();
			// Reads the second-to-last bwkn() entry, so that list needs at least two entries here.
			RecordCollection2 lastRecords = session.GetFontWriter().bwkp(session.GetFontWriter().bwkn()[session.GetFontWriter().bwkn().Count - 2]);
			lastProperties.ReadSections(session, lastRecords);
			sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716417), lastProperties));
		}
		previousSection.Dispose();
		session.ReleaseBookmark();
		saver.CommitMarkedStreams();
		session.FlushParts();
		saver.MarkStreamLengths();
		stopwatch.Stop();
		TraceLog.WriteEntry(stopwatch.Elapsed.TotalMilliseconds.ToString(), this);
		// The save-options call runs only for the last section, and only when both the document
		// and its save options exist.
		if (GetDocument() == null || GetDocument().GetSaveOptions() == null || !isLast) {
			return;
		}
		GetDocument().GetSaveOptions().__n3b9d9dbc378d622660aa6eff(new Range(1, 0, (Range.RangeKind)1));
	}
}
