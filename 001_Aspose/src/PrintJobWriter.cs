/*
 * Writes a print job to a stream as session, data-source and page commands through a
 * BinaryPropertyWriter. The constructor emits the session header at once. Callers then call
 * WritePageSetup for each page, draw through the PageWriter it creates, and end the page with
 * WriteCopies, before finishing with WriteTrailer. One RevisionSourceAdapter bound to this writer
 * is shared by every PageWriter. The FontRegistry2 is written out only in the trailer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;

internal sealed class PrintJobWriter
{
	private PageWriter pageWriter;

	private BinaryPropertyWriter writer;

	private RevisionSourceAdapter sourceAdapter;

	private PropertyBag3 options;

	private FontRegistry2 fontRegistry;

	internal PrintJobWriter(Stream stream, PropertyBag3 jobOptions)
	{
		writer = new BinaryPropertyWriter(stream);
		sourceAdapter = new RevisionSourceAdapter(this);
		options = jobOptions;
		fontRegistry = new FontRegistry2();
		WriteSessionHeader();
	}

	/// <summary>
	/// Exposes the font registry that WriteTrailer later writes as font resources.
	/// </summary>
	internal FontRegistry2 GetDocument()
	{
		return fontRegistry;
	}

	internal PropertyBag3 GetOptions()
	{
		return options;
	}

	/// <summary>
	/// Plain-text comment lines go out before the binary header and commands. The session measures
	/// in inches at 600 by 600 units per inch and reports errors on an error page. The data source
	/// declares binary data with the low byte first.
	/// </summary>
	private void WriteSessionHeader()
	{
		writer.WriteBytes(Encoding.UTF8.GetBytes("%!PS-Adobe-3.0\n"));
		writer.WriteBytes(Encoding.UTF8.GetBytes("%%BoundingBox: 0 0 918 648\n"));
		HeaderWriter headerWriter = new HeaderWriter();
		headerWriter.WriteHeader(writer);
		DeferredItems beginSession = new DeferredItems(CommandKind.BeginSession, new List<CommandArgument>());
		beginSession.AddItem(new CommandArgument(ArgumentKind.Measure, MeasureUnit.Inch));
		beginSession.AddItem(new CommandArgument(ArgumentKind.UnitsPerMeasure, new Point(600, 600)));
		beginSession.AddItem(new CommandArgument(ArgumentKind.ErrorReport, ErrorReportingMode.ErrorPage));
		beginSession.ApplyTo(writer);
		DeferredItems openDataSource = new DeferredItems(CommandKind.OpenDataSource, new List<CommandArgument>());
		openDataSource.AddItem(new CommandArgument(ArgumentKind.SourceType, DataSourceType.Default));
		openDataSource.AddItem(new CommandArgument(ArgumentKind.DataOrg, DataOrganization.BinaryLowByteFirst));
		openDataSource.ApplyTo(writer);
	}

	/// <summary>
	/// Writes font resources first, then closes the data source and the session, then the
	/// end-of-file line. It belongs after the last page.
	/// </summary>
	internal void WriteTrailer()
	{
		fontRegistry.WriteFontResources(writer);
		DeferredItems closeDataSource = new DeferredItems(CommandKind.CloseDataSource, null);
		closeDataSource.ApplyTo(writer);
		DeferredItems endSession = new DeferredItems(CommandKind.EndSession, null);
		endSession.ApplyTo(writer);
		writer.WriteBytes(Encoding.UTF8.GetBytes("%%EOF\n"));
	}

	/// <summary>
	/// The width and height are divided by 72 to turn points into inches, matching the inch units
	/// declared beside them. For example, 612 by 792 becomes 8.5 by 11.
	/// </summary>
	internal void WritePageSetup(float width, float height)
	{
		DeferredItems beginPage = new DeferredItems(CommandKind.BeginPage, new List<CommandArgument>());
		beginPage.AddItem(new CommandArgument(ArgumentKind.Orientation, PageOrientation.PortraitOrientation));
		beginPage.AddItem(new CommandArgument(ArgumentKind.CustomMediaSize, new PointF(width / 72f, height / 72f)));
		beginPage.AddItem(new CommandArgument(ArgumentKind.CustomMediaSizeUnits, MeasureUnit.Inch));
		beginPage.AddItem(new CommandArgument(ArgumentKind.SimplexPageMode, SimplexPageSide.SimplexFrontSide));
		beginPage.AddItem(new CommandArgument(ArgumentKind.MediaSource, PaperSource.DefaultSource));
		beginPage.ApplyTo(writer);
		DeferredItems pageOrigin = new DeferredItems(CommandKind.SetPageOrigin, new List<CommandArgument>());
		pageOrigin.AddItem(new CommandArgument(ArgumentKind.PageOrigin, new Point(0, 0)));
		pageOrigin.ApplyTo(writer);
		DeferredItems pageScale = new DeferredItems(CommandKind.SetPageScale, new List<CommandArgument>());
		pageScale.AddItem(new CommandArgument(ArgumentKind.PageScale, new PointF(0.41666666f, 0.41666666f)));
		pageScale.ApplyTo(writer);
		// Each call replaces pageWriter with a new PageWriter that shares the same adapter and
		// output writer.
		pageWriter = new PageWriter(sourceAdapter, writer);
	}

	/// <summary>
	/// Ends the current page with a copy count of 1. It writes an EndPage command, so it should
	/// follow WritePageSetup.
	/// </summary>
	internal void WriteCopies()
	{
		DeferredItems endPage = new DeferredItems(CommandKind.EndPage, new List<CommandArgument>());
		endPage.AddItem(new CommandArgument(ArgumentKind.PageCopies, 1));
		endPage.ApplyTo(writer);
	}

	/// <summary>
	/// Returns null until WritePageSetup has run at least once.
	/// </summary>
	internal PageWriter GetPageWriter()
	{
		return pageWriter;
	}
}
