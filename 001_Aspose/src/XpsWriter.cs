/*
 * Visitor that writes drawables to a zip-style ArchiveSource through a SheetPageWriter. Enter and
 * Leave on a SizedElement open and close a page, and Enter and Leave on groups and shapes open and
 * close their elements. EnterScope finishes the document and completes the archive, so it must
 * come last.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells.Drawing;

internal sealed class XpsWriter : ShapeVisitor
{
	public XpsWriter(AbstractTextRenderer deviceContext, Stream s) : base(deviceContext)
	{
		// The same formatter instance is shared with the page writer.
		this.formatter = new SvgFormatter(9);
		this.archive = new ArchiveSource(s);
		this.pageWriter = new SheetPageWriter(this.archive, this.formatter);
		this.SetExpanded(true);
	}

	public override void Enter(IDrawable2 drawable)
	{
		// Double dispatch: the drawable calls back the matching Enter overload.
		drawable.WriteTo(this);
	}

	public override void EnterScope()
	{
		this.pageWriter.FinishDocument();
		this.archive.Complete();
	}

	public override void Enter(SizedElement page)
	{
		this.pageWriter.BeginPage(page.GetWidth(), page.GetHeight());
		this.pageWriter.WriteImageSize(page.GetSize());
	}

	public override void Leave(SizedElement page)
	{
		this.pageWriter.EndPage();
	}

	public override void Enter(DrawingElement element)
	{
		this.pageWriter.GetWriter().Write(element);
	}

	public override void Leave(DrawingElement element)
	{
		this.pageWriter.GetWriter().EndGroup();
	}

	public override void Enter(TextDecoration text)
	{
		MeasuredFont font = text.GetFont();
		// Strikeout is drawn as a separate line at the location's Y minus the font midpoint,
		// spanning the text width. The pen width is the font size divided by 25.4, so a size of
		// 12.7 gives 0.5.
		if (font.IsStrikeout())
		{
			PointF location = text.GetLocation();
			float y = location.Y - text.GetFont().GetMidpoint();
			FilledShape line = FilledShape.CreateLine(new PointF(text.GetLeft(), y), new PointF(text.GetLeft() + text.GetTextSize().Width, y));
			line.SetPaintSource(new StrokePen(text.GetColor(), font.GetFont().Size / 25.4f));
			// The line goes back through this visitor, so it is written like any FilledShape
			// before the text.
			line.WriteTo(this);
		}
		this.pageWriter.GetWriter().Write(text);
	}

	public override void Enter(FilledShape shape)
	{
		this.pageWriter.GetWriter().Write(shape);
	}

	public override void Leave(FilledShape shape)
	{
		this.pageWriter.GetWriter().EndShape();
	}

	public override void Enter(LineShape2 lineShape)
	{
		// A LineShape2 is converted into a FilledShape line and written the same way.
		FilledShape line = FilledShape.CreateLine(lineShape.StartPoint(), lineShape.EndPoint());
		line.SetPaintSource(lineShape.Style());
		line.WriteTo(this);
	}

	public override void Enter(RenderRequest image)
	{
		if (image != null)
		{
			// EMF and WMF images are rendered into a DrawingElement, anchored, and visited. Other
			// images are written directly, and null is ignored.
			if (image.GetImageType() == ImageType.Emf || image.GetImageType() == ImageType.Wmf)
			{
				PageRenderer2 renderer = new PageRenderer2(this.GetContext());
				DrawingElement element = renderer.Render(image, this.IsSuppressed());
				element.SetAnchor(image.GetAnchor());
				element.Accept(this);
				return;
			}
			this.pageWriter.GetWriter().Write(image);
		}
	}

	/// <summary>
	/// TextAtPoint produces no output.
	/// </summary>
	public override void Enter(TextAtPoint text)
	{
	}

	public PageSettings GetOutput()
	{
		return this.pageWriter.GetSettings();
	}

	public void SetOutput(PageSettings settings)
	{
		this.pageWriter.SetSettings(settings);
	}

	public ArchiveSource GetStream()
	{
		return this.archive;
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string value)
	{
		this.name = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ArchiveSource archive;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly SheetPageWriter pageWriter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly SvgFormatter formatter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string name;
}
