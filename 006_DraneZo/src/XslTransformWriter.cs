/*
 * Writes rendered pages into an archive package by visiting the document tree. Visiting the
 * document creates the package entries and embedded resources and links each page number to its
 * own entry. It then loads an XSLT stylesheet and, for each page, builds that page's XML with a
 * fresh document writer and transforms it into the page's entry. Paragraphs, frames and runs
 * append to the current document writer, and manifest and relation ids come from a counter
 * starting at 2147483648.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

internal sealed class XslTransformWriter : IShapeVisitor
{
	private uint nextId = 2147483648u;

	private RenderOptions3 options;

	private ArchiveEntry2 currentEntry;

	private XmlDocumentWriter2 documentWriter;

	private ShapeWriter shapeWriter;

	private IDictionary<int, KeyValuePair<string, ArchiveEntry2>> pageEntries = new Dictionary<int, KeyValuePair<string, ArchiveEntry2>>();

	private Stream output;

	private FontCache2 fontCache = new FontCache2();

	public XslTransformWriter(Stream stream, RenderOptions3 renderOptions)
	{
		output = stream;
		options = renderOptions;
	}

	public void Visit(TextStyle2 style)
	{
		documentWriter.WriteTextRun(style, fontCache);
	}

	public void Visit(SectionBlock section)
	{
	}

	public void Visit(SortableElement element)
	{
		documentWriter.WriteShape(element, shapeWriter, currentEntry);
	}

	public void Visit(PageBox page)
	{
		documentWriter.WriteDocumentStart();
		foreach (IResultSink item in page.gmja())
		{
			item.Accept(this);
		}
		documentWriter.WriteDocumentEnd();
		// The end-page event is raised only when options.bnxd returns an object.
		if (options.bnxd() != null)
		{
			options.bnxd().__nb8b1b685d5153caceda66d4f(new PageEvent(1, 0, PageEvent.BreakKind.EndPage));
		}
	}

	public void Visit(ItemList6 document)
	{
		ResourcePack package = new ResourcePack();
		shapeWriter = new ShapeWriter(package);
		CreatedStampWriter stampWriter = new CreatedStampWriter();
		stampWriter.WriteCreatedStamp();
		shapeWriter.buga(out var stampEntry);
		stampWriter.blax(stampEntry);
		shapeWriter.bugb(out var stylesEntry);
		EmbeddedResources2.LoadStyles(stylesEntry);
		shapeWriter.bufz(out var mainEntry);
		shapeWriter.bugc(mainEntry, out var footerEntry);
		EmbeddedResources2.LoadFooter(footerEntry);
		shapeWriter.bugd(mainEntry, out var scriptsEntry);
		EmbeddedResources2.LoadScripts(scriptsEntry);
		shapeWriter.buge(mainEntry, out var iconsEntry);
		EmbeddedResources2.LoadIcons(iconsEntry);
		fef manifest = new fef();
		// The manifest takes its two values from the first page only, so the document is expected
		// to hold at least one page.
		PageBox firstPage = document.GetItems()[0];
		manifest.bmbn(firstPage.gmjb(), firstPage.gmjd());
		shapeWriter.bugf(mainEntry, out var templatesEntry);
		EmbeddedResources2.LoadTemplates(templatesEntry);
		string relationName = shapeWriter.bugm(mainEntry, out var relationEntry);
		manifest.bmbp(nextId++, relationName);
		string headerName = shapeWriter.bugi(relationEntry, out var headerEntry);
		EmbeddedResources2.LoadHeader(headerEntry);
		nga relations = new nga();
		relations.dhlr();
		relations.dhls(nextId++, headerName);
		relations.dhlt();
		relations.blax(relationEntry);
		shapeWriter.bugg(templatesEntry.bjoj(), relationEntry);
		// All page entries are created before any page is rendered, keyed from 1, so a link run on
		// one page can resolve a target page rendered later.
		for (int i = 0; i < document.GetItems().Count; i++)
		{
			string pageName = shapeWriter.bugh(mainEntry, out var pageEntry);
			shapeWriter.bugj(headerEntry.bjoj(), pageEntry);
			pageEntries.Add(i + 1, new KeyValuePair<string, ArchiveEntry2>(pageName, pageEntry));
		}
		Stream stream = EmbeddedResources2.OpenResource(XmlDocumentWriter2.GetFormatTag());
		using (stream)
		{
			using XmlReader xmlReader = XmlReader.Create(stream);
			XslCompiledTransform xslCompiledTransform = new XslCompiledTransform(enableDebug: true);
			xslCompiledTransform.Load(xmlReader);
			// Manifest page ids start at 256 and follow page order, so the third page gets 258.
			uint num = 256u;
			for (int j = 0; j < document.GetItems().Count; j++)
			{
				pageEntries.TryGetValue(j + 1, out var value);
				currentEntry = value.Value;
				manifest.bmbq(num++, value.Key);
				// A fresh writer per page keeps each page's XML separate. currentEntry must be set
				// before the page is visited, because shape and link visits write relative to it.
				documentWriter = new XmlDocumentWriter2();
				document.GetItems()[j].Accept(this);
				documentWriter.ApplyXslt(xslCompiledTransform, currentEntry);
			}
			manifest.bmbr(fontCache, shapeWriter, mainEntry);
			manifest.bmbo();
		}
		manifest.blax(mainEntry);
		// The package is written to the output only after every page, the manifest and the
		// relations are in place.
		shapeWriter.bugp();
		zfe.gmsh(package, false);
		package.WriteTo(output);
	}

	public void Visit(PathShape2 path)
	{
		documentWriter.WriteParagraphProperties(path);
		foreach (TextStyle2 item in path.GetSegments())
		{
			item.Accept(this);
		}
		documentWriter.WriteEndBlock();
	}

	public void Visit(FrameBlock frame)
	{
		documentWriter.WriteFrame(frame);
		foreach (PathShape2 item in frame.beip())
		{
			item.Accept(this);
		}
		documentWriter.WriteEndFrame();
	}

	public void Visit(LinkRun link)
	{
	}

	public void Visit(AnchoredTextRun run)
	{
		// A missing page number leaves a default pair with a null entry. A found page turns the
		// target into a reference to that page's entry. Otherwise, when byks is 0 and bykq is
		// false, the bykr text is passed through bugl.
		pageEntries.TryGetValue(run.ffwa().byku(), out var value);
		string text = run.ffwa().bykr();
		if (value.Value != null)
		{
			run.ffwa().byko(shapeWriter.bugk(value.Value.bjoj(), currentEntry));
		}
		else if (run.ffwa().byks() == 0 && !run.ffwa().bykq())
		{
			run.ffwa().byko(shapeWriter.bugl(run.ffwa().bykr(), currentEntry));
		}
		documentWriter.WriteTextLine(run, fontCache);
		// The original target text is restored after writing, so rewriting it only affects this
		// output.
		run.ffwa().byko(text);
	}
}
