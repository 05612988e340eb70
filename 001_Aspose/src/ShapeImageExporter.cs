/*
 * Renders a worksheet shape into an image file, a stream, a bitmap or a drawing element, or
 * measures its bounds. Charts go straight to the chart's own renderer; every other shape is first
 * turned into a ShapeOptions2 description. BuildShapeOptions fills that description for the shape
 * and all nested group children, setting position, size, text runs, fill, line, rotation, control
 * state and geometry through the Apply helpers. Each entry point then checks the result with
 * xel(), sizes a render context from xef() and starts the page. ApplyText, AddTextRuns and the
 * bullet helpers turn font settings into TextRun2 objects, passing one TextStyleState through
 * successive runs so bullet numbering carries across paragraphs.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Every member is static, so all per-call state lives in the ShapeOptions2, ShapeRenderContext and
/// TextStyleState objects that the methods pass to each other.
/// </summary>
internal sealed class ShapeImageExporter
{
	/// <summary>
	/// Returns the shape's rectangle without rendering anything. Charts report their ChartObject
	/// box. Other shapes get options built with no image options, then xei() is called before xeg()
	/// reads the rectangle.
	/// </summary>
	internal static RectangleF GetShapeRectangle(Shape shape)
	{
		Chart chart;
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			// cdim() supplies the Chart behind the ChartShape; its ChartObject Left, Top, Width
			// and Height are converted to float for the rectangle.
			chart = ((ChartShape)shape).cdim();
			return new RectangleF((float)chart.ChartObject.Left, (float)chart.ChartObject.Top, (float)chart.ChartObject.Width, (float)chart.ChartObject.Height);
		}
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		// Null image options are accepted here because BuildShapeOptions substitutes a new
		// ImageOrPrintOptions for any frame whose options are null.
		BuildShapeOptions(shape, options, null);
		options.xei();
		return options.xeg();
	}

	/// <summary>
	/// Renders into stream and returns the left and top stored in the options through xck() and
	/// xcl(). Unlike ToImageFile and ToImageStream, this path never zeroes that position, so the
	/// returned point is the offset BuildShapeOptions computed. Charts return (0,0); shapes that
	/// fail xel() or get no render context return PointF.Empty.
	/// </summary>
	internal static PointF ToImageWithOffset(Stream stream, ImageOrPrintOptions imageOptions, Shape shape)
	{
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			((ChartShape)shape).cdim().ToImage(stream, imageOptions);
			return new PointF(0f, 0f);
		}
		// Every non-chart path builds from the shape returned by cehx() rather than the one passed
		// in.
		shape = shape.cehx();
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		BuildShapeOptions(shape, options, imageOptions);
		// xel() gates every render path; when it returns false, nothing is written to the stream.
		if (!options.xel())
		{
			return PointF.Empty;
		}
		ImageType imageType = imageOptions.ImageType;
		// CreateRenderContext may return null, in which case no page is started and Empty is
		// returned.
		RenderContext context = CreateRenderContext(shape, options, stream, imageType, imageOptions);
		if (context != null)
		{
			context.BeginPage();
			return new PointF(options.xck(), options.xcl());
		}
		return PointF.Empty;
	}

	/// <summary>
	/// The image format comes from the file name's extension, with Bmp passed to ParseImageTypeName
	/// as the default; imageOptions.ImageType is not consulted on this path. Charts hand the file
	/// name directly to Chart.ToImage.
	/// </summary>
	internal static void ToImageFile(string fileName, ImageOrPrintOptions imageOptions, Shape shape)
	{
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			((ChartShape)shape).cdim().ToImage(fileName, imageOptions);
			return;
		}
		shape = shape.cehx();
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		BuildShapeOptions(shape, options, imageOptions);
		// For a shape without xax set, xbs and xbu reset the left and top that BuildShapeOptions
		// stored from the shape bounds to 0, so the image starts at the shape's own corner rather
		// than at its sheet position.
		if (!options.xax)
		{
			options.xbs(0f);
			options.xbu(0f);
		}
		// This check runs before the FileStream is opened, so a shape that fails xel() leaves no
		// file on disk, not even an empty one.
		if (!options.xel())
		{
			return;
		}
		ImageType imageType = ImageType.Bmp;
		imageType = DrawingUtils.ParseImageTypeName(Path.GetExtension(fileName), imageType);
		// FileMode.Create truncates an existing file of the same name; the finally block disposes
		// the stream even when building the context or starting the page throws.
		FileStream fileStream = new FileStream(fileName, FileMode.Create);
		try
		{
			RenderContext context = CreateRenderContext(shape, options, fileStream, imageType, imageOptions);
			if (context != null)
			{
				context.BeginPage();
			}
		}
		finally
		{
			((IDisposable)fileStream).Dispose();
		}
	}

	/// <summary>
	/// Follows the ToImageFile flow but writes into the caller's stream in imageOptions.ImageType
	/// and does not dispose it. A null result from cehx() ends the call with nothing written.
	/// </summary>
	internal static void ToImageStream(Stream stream, ImageOrPrintOptions imageOptions, Shape shape)
	{
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			((ChartShape)shape).cdim().ToImage(stream, imageOptions);
			return;
		}
		shape = shape.cehx();
		if (shape == null)
		{
			return;
		}
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		BuildShapeOptions(shape, options, imageOptions);
		if (!options.xax)
		{
			options.xbs(0f);
			options.xbu(0f);
		}
		if (!options.xel())
		{
			return;
		}
		ImageType imageType = imageOptions.ImageType;
		RenderContext context = CreateRenderContext(shape, options, stream, imageType, imageOptions);
		if (context != null)
		{
			context.BeginPage();
		}
	}

	/// <summary>
	/// Returns an in-memory Bitmap: the render context gets no stream, and RenderBitmap supplies
	/// the result. The method returns null when xel() fails or no context is created. Charts return
	/// Chart.ToImage(imageOptions) directly.
	/// </summary>
	internal static Bitmap ToBitmap(ImageOrPrintOptions imageOptions, Shape shape)
	{
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			return ((ChartShape)shape).cdim().ToImage(imageOptions);
		}
		shape = shape.cehx();
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		BuildShapeOptions(shape, options, imageOptions);
		if (!options.xax)
		{
			options.xbs(0f);
			options.xbu(0f);
		}
		if (!options.xel())
		{
			return null;
		}
		RenderContext context = CreateRenderContext(shape, options, null, ImageType.Bmp, imageOptions);
		if (context != null)
		{
			return context.RenderBitmap();
		}
		return null;
	}

	/// <summary>
	/// flag is used only by the chart path, where it goes to cbvu together with a fresh
	/// ImageOrPrintOptions that carries over only the WarningCallback. Other shapes are built with
	/// null options, and a shape that fails xel() yields an empty DrawingElement.
	/// </summary>
	internal static DrawingElement ToDrawingElement(Shape shape, bool flag, ImageOrPrintOptions imageOptions)
	{
		if (shape.MsoDrawingType == MsoDrawingType.Chart)
		{
			Chart chart = ((ChartShape)shape).cdim();
			ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
			imageOrPrintOptions.WarningCallback = imageOptions.WarningCallback;
			return chart.cbvu(flag, imageOrPrintOptions);
		}
		shape = shape.cehx();
		ShapeOptions2 options = new ShapeOptions2(ToShapeKind(shape.MsoDrawingType));
		BuildShapeOptions(shape, options, null);
		if (!options.xax)
		{
			options.xbs(0f);
			options.xbu(0f);
		}
		if (!options.xel())
		{
			return new DrawingElement();
		}
		RectangleF rectangleF = options.xef();
		SizeF size = rectangleF.Size;
		// The bitmap size is xef()'s size rounded up, so 100.2 by 50.0 becomes 101 by 50. This
		// path uses ImageFactory.bqtt with no stream and applies no size cap, unlike
		// CreateRenderContext, which uses bqts. chdq receives the name of the sheet returned by
		// Worksheets.cjgf().
		return ((BitmapRenderer)(object)ImageFactory.bqtu(ImageFactory.bqtt, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), ImageFormat.Bmp, null, null, (IStateFlags)options, imageOptions.chdq(shape.Worksheet.Workbook.Worksheets.cjgf().Name))).EndPage2();
	}

	private static Bitmap RotateBitmap(Bitmap source, float angle)
	{
		Bitmap bitmap = new Bitmap(source.Width, source.Height);
		Graphics graphics = Graphics.FromImage(bitmap);
		PointF point = new PointF((float)(source.Width / 2), (float)(source.Height / 2));
		graphics.TranslateTransform(point.X, point.Y);
		graphics.RotateTransform(angle);
		graphics.TranslateTransform(-point.X, -point.Y);
		Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
		graphics.DrawImage(source, rect);
		graphics.ResetTransform();
		return bitmap;
	}

	/// <summary>
	/// Sizes the render target from xef() and caps it. When both sides exceed 20000 both become
	/// 20000; otherwise only a width above 32000 is capped. So 25000x30000 gives 20000x20000,
	/// 40000x500 gives 32000x500, and 500x40000 is left unchanged. Sides are rounded up with
	/// Math.Ceiling, so 99.1 becomes 100.
	/// </summary>
	private static RenderContext CreateRenderContext(Shape shape, ShapeOptions2 options, Stream stream, ImageType imageType, ImageOrPrintOptions imageOptions)
	{
		int mode = ImageFactory.bqts;
		RectangleF rectangleF = options.xef();
		SizeF size = rectangleF.Size;
		float width = size.Width;
		rectangleF = options.xef();
		size = rectangleF.Size;
		float height = size.Height;
		if (width > 20000f && height > 20000f)
		{
			width = 20000f;
			height = 20000f;
		}
		else if (width > 32000f)
		{
			width = 32000f;
		}
		return ImageFactory.bqtu(mode, (int)Math.Ceiling(width), (int)Math.Ceiling(height), ImageLoader.ToImageFormat(imageType), imageOptions, stream, (IStateFlags)options, imageOptions.chdq(shape.Worksheet.Workbook.Worksheets.cjgf().Name));
	}

	/// <summary>
	/// Sums the shape's offsets through each enclosing parent and returns them as {x, y}. At each
	/// step ceid(true) and ceid(false) are scaled by the parent's width and height; when
	/// parent.ceiq() is true, the parent's height scales x and its width scales y. The walk
	/// continues while the shape is in a group or cejd() is true, and stops after reaching a
	/// ChartShape.
	/// </summary>
	private static float[] GetGroupOffset(Shape shape)
	{
		float offsetX = 0f;
		float offsetY = 0f;
		Shape current = shape;
		while (current.IsInGroup || current.cejd())
		{
			Shape parent;
			// A cejd() shape that is itself a group and whose ceir() is a ShapeCollection takes as
			// its parent the ChartObject of the chart returned by that collection's celc().
			if (current.cejd() && current.IsGroup && current.ceir() is ShapeCollection)
			{
				parent = ((Chart)((ShapeCollection)current.ceir()).celc()).ChartObject;
			}
			else
			{
				parent = (Shape)current.ceir();
			}
			if (parent.ceiq())
			{
				offsetX += (float)current.ceid(true) * parent.Height;
				offsetY += (float)current.ceid(false) * parent.Width;
			}
			else
			{
				offsetX += (float)current.ceid(true) * parent.Width;
				offsetY += (float)current.ceid(false) * parent.Height;
			}
			current = parent;
			if (current is ChartShape)
			{
				break;
			}
		}
		// Correction for straight connectors in a group when the summed y is negative. y moves by
		// half the gap between the connector's height scaled to the group and its own Height. With
		// group height 200, cein(false) 0.5 and Height 40, (100 - 40) / 2 = 30 is added.
		if (offsetY < 0f && shape.IsInGroup && shape.Type == AutoShapeType.StraightConnector)
		{
			Shape group = (Shape)shape.ceir();
			float groupHeight = (float)(shape.cein(false) * group.Height);
			offsetY += (groupHeight - shape.Height) / 2f;
		}
		return new float[2]
		{
			offsetX,
			offsetY
		};
	}

	private static void AdjustRotatedPosition(Shape shape, ShapeOptions2 options)
	{
		bool flag = false;
		if (!shape.IsInGroup)
		{
			if (shape.Type == AutoShapeType.Line || shape.Type == AutoShapeType.StraightConnector || shape.Type == AutoShapeType.SnipSameSideCornerRectangle || shape.Type == AutoShapeType.RoundedRectangle || shape.Type == AutoShapeType.LeftBrace || shape.Type == AutoShapeType.RightArrow || shape.Type == AutoShapeType.DownArrow || shape.Type == AutoShapeType.LeftArrow || shape.Type == AutoShapeType.UpArrow)
			{
				flag = true;
			}
			if (shape.cejd() && shape.Type == AutoShapeType.Rectangle)
			{
				flag = true;
			}
		}
		if (flag)
		{
			int width = shape.Width;
			int height = shape.Height;
			int num = Math.Abs(width - height);
			if (width > height)
			{
				if (shape.ceiq())
				{
					options.xbs(options.xck() + num / 2);
					options.xbu(options.xcl() - num / 2);
				}
			} else if (shape.ceiq())
			{
				options.xbs(options.xck() - num / 2);
				options.xbu(options.xcl() + num / 2);
			}
		}
	}

	/// <summary>
	/// Fills options for shape and creates and fills a ShapeOptions2 for every descendant of a
	/// group. It uses an explicit stack of ShapeRenderContext frames instead of recursion. A
	/// Pending frame is processed once and marked Visited, and its children are pushed above it. A
	/// Visited frame is finalized and popped only when it is on top again, so a group is finalized
	/// after all its children. Every frame shares one Hashtable, which GetGroupedShapeBounds uses.
	/// </summary>
	internal static void BuildShapeOptions(Shape shape, ShapeOptions2 options, ImageOrPrintOptions imageOptions)
	{
		Hashtable hashtable = new Hashtable();
		Stack stack = new Stack();
		stack.Push(new ShapeRenderContext(shape, options, imageOptions, hashtable));
		while (stack.Count > 0)
		{
			ShapeRenderContext frame = (ShapeRenderContext)stack.Peek();
			Shape current = frame.TargetShape;
			ShapeOptions2 currentOptions = frame.Renderer;
			// Each continue below leaves the frame on the stack marked Visited, so the next pass
			// finalizes and pops it; skipped shapes still get Enable and Lock applied.
			if (frame.Mode == FrameState.Pending)
			{
				ImageOrPrintOptions renderOptions = frame.amqu;
				hashtable = frame.ShapeIndex;
				frame.Mode = FrameState.Visited;
				// Null render options, as passed by GetShapeRectangle and ToDrawingElement, are
				// replaced by a default ImageOrPrintOptions for this frame only.
				if (renderOptions == null)
				{
					renderOptions = new ImageOrPrintOptions();
				}
				ShapeTextAlignment textAlignment = current.TextBody.TextAlignment;
				ShapeTextMargins margins = new ShapeTextMargins();
				currentOptions.xbc = current;
				currentOptions.xbn = current.cegw;
				// With auto margins and ceij() true, the cerk() alignment chooses which margins
				// get the font-derived value. Left or top alignment outside top-to-bottom text
				// sets bnpw and bnpy. Top alignment with top-to-bottom text also sets bnpx. Right
				// alignment sets only bnpy. Any other alignment falls back to the explicit point
				// margins. Margins not set keep their ShapeTextMargins defaults.
				if (textAlignment.IsAutoMargin && current.ceij())
				{
					float num = BrushFactory2.QuarterValue((float)current.Font.Size);
					if ((current.TextBody.cerk() == TextAlignmentType.Left || current.TextBody.cerk() == TextAlignmentType.Top) && current.TextOrientationType != TextOrientationType.TopToBottom)
					{
						margins.bnpw((double)num);
						margins.bnpy((double)num);
					}
					else if (current.TextBody.cerk() == TextAlignmentType.Top)
					{
						margins.bnpw((double)num);
						margins.bnpy((double)num);
						margins.bnpx((double)num);
					}
					else if (current.TextBody.cerk() == TextAlignmentType.Right)
					{
						margins.bnpy((double)num);
					}
					else
					{
						// Converts points to pixels at GetDpi() and truncates the result; at 96
						// DPI, 7.2 pt gives 9.6, which becomes 9.
						margins.bnpw((double)(int)((double)textAlignment.LeftMarginPt * UnitConverter3.GetDpi() / 72.0));
						margins.bnpx((double)(int)((double)textAlignment.TopMarginPt * UnitConverter3.GetDpi() / 72.0));
						margins.bnpy((double)(int)((double)textAlignment.RightMarginPt * UnitConverter3.GetDpi() / 72.0));
						margins.bnpz((double)(int)((double)textAlignment.BottomMarginPt * UnitConverter3.GetDpi() / 72.0));
					}
				}
				else
				{
					margins.bnpw((double)(int)((double)textAlignment.LeftMarginPt * UnitConverter3.GetDpi() / 72.0));
					margins.bnpx((double)(int)((double)textAlignment.TopMarginPt * UnitConverter3.GetDpi() / 72.0));
					margins.bnpy((double)(int)((double)textAlignment.RightMarginPt * UnitConverter3.GetDpi() / 72.0));
					margins.bnpz((double)(int)((double)textAlignment.BottomMarginPt * UnitConverter3.GetDpi() / 72.0));
				}
				currentOptions.xbq(margins);
				// When ceqn is present, its four EMU values are converted with EmuToPixelsScaled
				// into a rectangle stored through xbq. For a grouped shape, the parent's summed
				// group offset is added to x and y only, not to width or height.
				double[] ceqn = current.TextBody.ceqn;
				if (ceqn != null)
				{
					float[] array = new float[2];
					if (current.IsInGroup)
					{
						array = GetGroupOffset((Shape)current.ceir());
					}
					currentOptions.xbq(new RectangleF((float)UnitConverter3.EmuToPixelsScaled(ceqn[0]) + array[0], (float)UnitConverter3.EmuToPixelsScaled(ceqn[1]) + array[1], (float)UnitConverter3.EmuToPixelsScaled(ceqn[2]), (float)UnitConverter3.EmuToPixelsScaled(ceqn[3])));
				}
				// Shapes whose kind is None stop here, with only margins and the ceqn rectangle
				// stored.
				if (currentOptions.xcb() == ShapeKind.None)
				{
					continue;
				}
				// Hidden shapes are skipped, except a threaded comment on a sheet whose
				// cjaf().PrintComments is PrintWithThreadedComments.
				if (current.IsHidden)
				{
					CommentShape commentShape = current as CommentShape;
					if (commentShape == null || !commentShape.Comment.IsThreadedComment || current.Worksheet.cjaf().PrintComments != PrintCommentsType.PrintWithThreadedComments)
					{
						continue;
					}
				}
				// Bounds come from GetGroupedShapeBounds using the shared hashtable. A shape that
				// fails HasRenderableSize is skipped before any position, size, fill or line is
				// stored.
				RectangleF rectangleF = ShapeGeometryHelper.GetGroupedShapeBounds(current, hashtable);
				if (!HasRenderableSize(current, rectangleF.Width, rectangleF.Height))
				{
					continue;
				}
				currentOptions.xbs(rectangleF.Left);
				currentOptions.xbu(rectangleF.Top);
				currentOptions.xbq(rectangleF.Width);
				currentOptions.xbr(rectangleF.Height);
				currentOptions.xba = current.cejd();
				currentOptions.xbq(current.AutoShapeType);
				currentOptions.xbq(current.cekh());
				// The effective line format is read once here; the arrowhead helpers inside the
				// switch and ApplyLine after it reuse it.
				Aspose.Cells.Drawing.LineFormat lineFormat = current.ceif(ShapeFormatQuery.Effective, false);
				switch (current.MsoDrawingType)
				{
				case MsoDrawingType.Group:
				{
					// Children are ordered by ZOrderPosition with an insertion sort. Each new
					// child goes before the first listed child with a higher value, so children
					// with equal values keep their enumeration order.
					GroupShape groupShape = (GroupShape)(object)current;
					ArrayList arrayList = new ArrayList();
					foreach (Shape groupedShape in groupShape.GetGroupedShapes())
					{
						// Children for which cehx() returns null are dropped and get no options.
						Shape child = groupedShape.cehx();
						if (child == null)
						{
							continue;
						}
						if (arrayList.Count == 0)
						{
							arrayList.Add(child);
							continue;
						}
						bool flag = false;
						for (int l = 0; l < arrayList.Count; l++)
						{
							if (((Shape)arrayList[l]).ZOrderPosition > groupedShape.ZOrderPosition)
							{
								arrayList.Insert(l, child);
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							arrayList.Add(child);
						}
					}
					ApplyRotation(current, currentOptions);
					ArrayList arrayList2 = new ArrayList();
					// Children get render options from chdu() with chbj turned off, so the ActiveX
					// block at the end of the loop is never reached for shapes inside a group.
					ImageOrPrintOptions args = renderOptions.chdu();
					args.chbj = false;
					// Children are pushed from highest to lowest z-order, so the lowest ends up on
					// top of the stack and is processed first. Each child inherits the group's
					// cehj, points xaw at the group's options and has xax set. Chart children also
					// get xay and their Chart in xbb.
					for (int num2 = arrayList.Count - 1; num2 >= 0; num2--)
					{
						Shape child = (Shape)arrayList[num2];
						child.cehj = current.cehj;
						ShapeOptions2 childOptions = new ShapeOptions2(ToShapeKind(child.MsoDrawingType));
						childOptions.xaw = currentOptions;
						childOptions.xax = true;
						if (child.MsoDrawingType == MsoDrawingType.Chart)
						{
							childOptions.xay = true;
							childOptions.xbb = ((ChartShape)arrayList[num2]).cdim();
						}
						arrayList2.Add(childOptions);
						stack.Push(new ShapeRenderContext(child, childOptions, args, hashtable));
					}
					// arrayList2 was filled in descending z-order, so adding it back to front
					// leaves xav ascending. For z-orders 3, 1, 2: the sort gives 1, 2, 3, pushes
					// go 3, 2, 1, and xav ends as 1, 2, 3.
					for (int num3 = arrayList2.Count - 1; num3 >= 0; num3--)
					{
						currentOptions.xav.Add(arrayList2[num3]);
					}
					break;
				}
				case MsoDrawingType.TextBox:
				{
					Aspose.Cells.Drawing.TextBox textBox = (Aspose.Cells.Drawing.TextBox)(object)current;
					ApplyText(textBox.TextBody, textBox, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					ApplyGuideValues(current, currentOptions);
					ApplyCustomPaths(current, currentOptions);
					break;
				}
				// Lines get arrowheads from the effective line format plus rotation; no text is
				// applied to them.
				case MsoDrawingType.Line:
					_ = (LineShape)(object)current;
					ApplyArrowheads(lineFormat, currentOptions);
					ApplyRotation(current, currentOptions);
					break;
				case MsoDrawingType.Rectangle:
				{
					RectangleShape rectangleShape = (RectangleShape)(object)current;
					ApplyText(rectangleShape.TextBody, rectangleShape, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					break;
				}
				case MsoDrawingType.Oval:
				{
					Oval oval = (Oval)(object)current;
					ApplyText(oval.TextBody, oval, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					break;
				}
				// Group boxes, buttons and labels take text but no rotation; their fill and line
				// come from the shared steps after the switch.
				case MsoDrawingType.GroupBox:
				{
					GroupBox groupBox = (GroupBox)(object)current;
					ApplyText(groupBox.TextBody, groupBox, currentOptions, renderOptions);
					break;
				}
				case MsoDrawingType.Button:
				{
					Aspose.Cells.Drawing.Button button = (Aspose.Cells.Drawing.Button)(object)current;
					ApplyText(button.TextBody, button, currentOptions, renderOptions);
					break;
				}
				case MsoDrawingType.CheckBox:
				{
					Aspose.Cells.Drawing.CheckBox checkBox = (Aspose.Cells.Drawing.CheckBox)(object)current;
					ApplyText(checkBox.TextBody, checkBox, currentOptions, renderOptions);
					// CheckedValue is mapped by ToCheckState, so Mixed stays Mixed and unlisted
					// values draw unchecked.
					currentOptions.xbq(ToCheckState(checkBox.CheckedValue));
					break;
				}
				case MsoDrawingType.RadioButton:
				{
					Aspose.Cells.Drawing.RadioButton radioButton = (Aspose.Cells.Drawing.RadioButton)(object)current;
					ApplyText(radioButton.TextBody, radioButton, currentOptions, renderOptions);
					if (radioButton.IsChecked)
					{
						currentOptions.xbq(CheckState.Checked);
					}
					else
					{
						currentOptions.xbq(CheckState.Unchecked);
					}
					break;
				}
				case MsoDrawingType.ListBox:
				{
					// When cehl is non-null, items are read from the first column of the range
					// cejy() returns, one per row from StartRow to EndRow inclusive, with missing
					// cells giving an empty string. Otherwise items and selected indices come from
					// the entries of a ListBoxData geometry.
					Aspose.Cells.Drawing.ListBox listBox = (Aspose.Cells.Drawing.ListBox)(object)current;
					if (listBox.cehl != null)
					{
						Range range = listBox.cejy();
						if (range != null)
						{
							int k = range.chad().StartRow;
							while (k <= range.chad().EndRow)
							{
								Cell cell = range.chaa.CheckCell(k, range.chad().StartColumn);
								currentOptions.xda().Add((object)((cell == null) ? string.Empty : cell.cbkg()));
								k++;
							}
						}
						// cduo(), when present, is stored through xbr as the list of selected
						// items.
						if (listBox.cduo() != null)
						{
							currentOptions.xbr((IList)listBox.cduo());
						}
					}
					else
					{
						ListBoxData listBoxData = current.cegw as ListBoxData;
						if (listBoxData != null)
						{
							// Each entry adds its bumf text, and entries with bumg true add their
							// index to xdc(); flags on entries 0 and 2 give indices {0, 2}.
							for (int m = 0; m < listBoxData.zfp.Count; m++)
							{
								ConfigEntry entry = (ConfigEntry)listBoxData.zfp[m];
								currentOptions.xda().Add((object)entry.bumf);
								if (entry.bumg)
								{
									currentOptions.xdc().Add((object)m);
								}
							}
						}
					}
					break;
				}
				case MsoDrawingType.ComboBox:
				{
					Aspose.Cells.Drawing.ComboBox comboBox = (Aspose.Cells.Drawing.ComboBox)(object)current;
					// Combo boxes read items from the range the same way list boxes do. The shown
					// value is SelectedValue or, without cehl, the auij of a ComboBoxItem
					// geometry.
					if (comboBox.cehl != null)
					{
						Range range2 = comboBox.cejy();
						if (range2 != null)
						{
							int i = range2.chad().StartRow;
							while (i <= range2.chad().EndRow)
							{
								Cell cell2 = range2.chaa.CheckCell(i, range2.chad().StartColumn);
								currentOptions.xda().Add((object)((cell2 == null) ? string.Empty : cell2.cbkg()));
								i++;
							}
						}
						if (comboBox.SelectedValue != null)
						{
							currentOptions.xbr(comboBox.SelectedValue);
						}
					}
					else
					{
						ComboBoxItem comboBoxItem = current.cegw as ComboBoxItem;
						if (comboBoxItem != null)
						{
							currentOptions.xbr(comboBoxItem.auij);
						}
					}
					break;
				}
				case MsoDrawingType.Label:
				{
					Aspose.Cells.Drawing.Label label = (Aspose.Cells.Drawing.Label)(object)current;
					ApplyText(label.TextBody, label, currentOptions, renderOptions);
					break;
				}
				case MsoDrawingType.Comment:
				{
					CommentShape commentShape2 = (CommentShape)(object)current;
					// Comment shapes store their cell and upper-left position before the text from
					// cdji().ccwq() is applied.
					ApplyCommentPosition(commentShape2, currentOptions);
					ApplyText(commentShape2.cdji().ccwq(), commentShape2, currentOptions, renderOptions);
					break;
				}
				// Pictures and OLE objects only take rotation here; fill, line and flips come from
				// the shared steps after the switch.
				case MsoDrawingType.Picture:
				case MsoDrawingType.OleObject:
					ApplyRotation(current, currentOptions);
					break;
				// CellsDrawing runs more helpers than any other type: arrowheads, guide values,
				// line-segment arrows, text, rotation, custom paths, text effect and the geometry
				// record, in that order.
				case MsoDrawingType.CellsDrawing:
					ApplyArrowheads(lineFormat, currentOptions);
					ApplyGuideValues(current, currentOptions);
					ApplyLineShapeArrows(current, currentOptions);
					ApplyText(current.TextBody, current, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					ApplyCustomPaths(current, currentOptions);
					ApplyTextEffect(current, currentOptions);
					ApplyGeometryRecord(current, currentOptions);
					break;
				case MsoDrawingType.Arc:
					ApplyArrowheads(lineFormat, currentOptions);
					ApplyText(current.TextBody, current, currentOptions, renderOptions);
					ApplyGuideValues(current, currentOptions);
					ApplyRotation(current, currentOptions);
					break;
				case MsoDrawingType.Unknown:
					ApplyText(current.TextBody, current, currentOptions, renderOptions);
					ApplyGuideValues(current, currentOptions);
					ApplyLineShapeArrows(current, currentOptions);
					ApplyRotation(current, currentOptions);
					break;
				// Scroll bars and spinners pass current value, minimum and maximum through xdf,
				// xdh and xdj.
				case MsoDrawingType.ScrollBar:
				{
					Aspose.Cells.Drawing.ScrollBar scrollBar = (Aspose.Cells.Drawing.ScrollBar)(object)current;
					currentOptions.xdf(scrollBar.CurrentValue);
					currentOptions.xdh(scrollBar.Min);
					currentOptions.xdj(scrollBar.Max);
					break;
				}
				case MsoDrawingType.Spinner:
				{
					Spinner spinner = (Spinner)(object)current;
					currentOptions.xdf(spinner.CurrentValue);
					currentOptions.xdh(spinner.Min);
					currentOptions.xdj(spinner.Max);
					break;
				}
				case MsoDrawingType.Slicer:
				{
					SlicerShape slicerShape = (SlicerShape)(object)current;
					ApplyText(slicerShape.TextBody, slicerShape, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					break;
				}
				case MsoDrawingType.DialogBox:
					ApplyText(current.TextBody, current, currentOptions, renderOptions);
					ApplyRotation(current, currentOptions);
					break;
				}
				// These four steps run for every shape that reached the switch, including groups:
				// flip code, fill, line and flip values.
				ApplyFlipCode(current, currentOptions);
				ApplyFill(current, currentOptions);
				ApplyLine(lineFormat, currentOptions);
				ApplyFlip(current, currentOptions);
				// The ActiveX section runs only when chbj is set on this frame's render options,
				// which never holds for group children.
				if (current.ActiveXControl == null || !renderOptions.chbj)
				{
					continue;
				}
				// xbj is set before any control-specific values are stored.
				currentOptions.xbj = true;
				switch (current.ActiveXControl.Type)
				{
				case ControlType.ComboBox:
				{
					// ActiveX combo boxes read items from the range the same way form combo boxes
					// do, then take Value as the shown text when it is non-null.
					if (current.cehl != null)
					{
						Range range3 = current.cejy();
						if (range3 != null)
						{
							int j = range3.chad().StartRow;
							while (j <= range3.chad().EndRow)
							{
								Cell cell3 = range3.chaa.CheckCell(j, range3.chad().StartColumn);
								currentOptions.xda().Add((object)((cell3 == null) ? string.Empty : cell3.cbkg()));
								j++;
							}
						}
					}
					ComboBoxActiveXControl comboBoxActiveXControl = (ComboBoxActiveXControl)(object)current.ActiveXControl;
					if (comboBoxActiveXControl.Value != null)
					{
						currentOptions.xbr(comboBoxActiveXControl.Value);
					}
					break;
				}
				case ControlType.CheckBox:
				{
					CheckBoxActiveXControl checkBoxActiveXControl = (CheckBoxActiveXControl)(object)current.ActiveXControl;
					currentOptions.xbq(checkBoxActiveXControl.Caption);
					// A non-empty OLE back colour is applied with aqma(false), the colour and a
					// null FillState, the same sequence ApplyFill uses for a solid fill. The
					// control's font, if any, supplies the resolved font, the colour forced
					// opaque, and the pen flags.
					System.Drawing.Color color = ColorHelper.FromOleColor(checkBoxActiveXControl.BackOleColor);
					if (!color.IsEmpty)
					{
						currentOptions.xcd().aqma(false);
						currentOptions.xcd().aqma(color);
						currentOptions.xcd().aqma((FillState)null);
					}
					if (checkBoxActiveXControl.Font != null)
					{
						currentOptions.xbq(DrawingUtils.ResolveFont(string.Empty, checkBoxActiveXControl.Font, renderOptions, null));
						currentOptions.xbq(System.Drawing.Color.FromArgb(255, checkBoxActiveXControl.Font.Color));
						CellGeometryHelpers.CopyFontFlags(checkBoxActiveXControl.Font, (IRenderOptions)currentOptions.xch());
					}
					currentOptions.xbq(ToCheckState(checkBoxActiveXControl.Value));
					break;
				}
				case ControlType.ListBox:
				{
					// Without cehl nothing is stored. Otherwise each row's text is added, and its
					// index in xda() is recorded when it equals the control's Value, so repeated
					// matching texts are all selected; items "A", "B", "A" with Value "A" give {0,
					// 2}.
					ListBoxActiveXControl listBoxActiveXControl = (ListBoxActiveXControl)(object)current.ActiveXControl;
					ArrayList arrayList3 = new ArrayList();
					if (current.cehl == null)
					{
						break;
					}
					Range range4 = current.cejy();
					if (range4 != null)
					{
						int i2 = range4.chad().StartRow;
						while (i2 <= range4.chad().EndRow)
						{
							Cell cell4 = range4.chaa.CheckCell(i2, range4.chad().StartColumn);
							if (cell4 == null)
							{
								currentOptions.xda().Add((object)string.Empty);
							}
							else
							{
								currentOptions.xda().Add((object)cell4.cbkg());
								if (listBoxActiveXControl.Value != null && cell4.cbkg() == listBoxActiveXControl.Value)
								{
									arrayList3.Add(currentOptions.xda().Count - 1);
								}
							}
							i2++;
						}
					}
					currentOptions.xbr((IList)arrayList3);
					break;
				}
				case ControlType.RadioButton:
				{
					RadioButtonActiveXControl radioButtonActiveXControl = (RadioButtonActiveXControl)(object)current.ActiveXControl;
					currentOptions.xbq(radioButtonActiveXControl.Caption);
					System.Drawing.Color color2 = ColorHelper.FromOleColor(radioButtonActiveXControl.BackOleColor);
					if (!color2.IsEmpty)
					{
						currentOptions.xcd().aqma(false);
						currentOptions.xcd().aqma(color2);
						currentOptions.xcd().aqma((FillState)null);
					}
					if (radioButtonActiveXControl.Font != null)
					{
						currentOptions.xbq(DrawingUtils.ResolveFont(string.Empty, radioButtonActiveXControl.Font, renderOptions, null));
						currentOptions.xbq(System.Drawing.Color.FromArgb(255, radioButtonActiveXControl.Font.Color));
						CellGeometryHelpers.CopyFontFlags(radioButtonActiveXControl.Font, (IRenderOptions)currentOptions.xch());
					}
					// Only CheckValueType.Checked draws checked; every other value, including
					// mixed, draws unchecked.
					if (radioButtonActiveXControl.Value == CheckValueType.Checked)
					{
						currentOptions.xbq(CheckState.Checked);
					}
					else
					{
						currentOptions.xbq(CheckState.Unchecked);
					}
					break;
				}
				case ControlType.TextBox:
				{
					TextBoxActiveXControl textBoxActiveXControl = (TextBoxActiveXControl)(object)current.ActiveXControl;
					currentOptions.xbq(textBoxActiveXControl.Text);
					// When xcd().aqmb() is true, the fill is set to white. When xce().bera() is
					// true, the line gets grey 188,188,188 with width value 1.
					if (currentOptions.xcd().aqmb())
					{
						currentOptions.xcd().aqma(false);
						currentOptions.xcd().aqma(System.Drawing.Color.White);
					}
					if (currentOptions.xce().bera())
					{
						currentOptions.xce().bera(false);
						currentOptions.xce().bera(System.Drawing.Color.FromArgb(255, 188, 188, 188));
						currentOptions.xce().bera(1f);
					}
					break;
				}
				case ControlType.ScrollBar:
				{
					ScrollBarActiveXControl scrollBarActiveXControl = (ScrollBarActiveXControl)(object)current.ActiveXControl;
					// ActiveX scroll bars store Max, Min and Position through the same setters the
					// form scroll bar uses.
					currentOptions.xdj(scrollBarActiveXControl.Max);
					currentOptions.xdh(scrollBarActiveXControl.Min);
					currentOptions.xdf(scrollBarActiveXControl.Position);
					break;
				}
				}
				continue;
			}
			// Finalization on the second visit: cehi and cehj are passed to Enable and Lock and
			// then reset to false on the shape, so each flag is used once per build.
			currentOptions.Enable(current.cehi);
			current.cehi = false;
			currentOptions.Lock(current.cehj);
			current.cehj = false;
			stack.Pop();
		}
		// When the root shape sits inside a group but was built on its own, OffsetShapes moves the
		// built options by minus the root's left and top.
		if (options.xaw == null && options.xbc.IsInGroup)
		{
			ShapeGeometryHelper.OffsetShapes(options, -options.xck(), -options.xcl());
		}
	}

	/// <summary>
	/// Stores rum().bzjo() through xbu and rum().bzjm() through xbs.
	/// </summary>
	private static void ApplyFlip(Shape shape, ShapeOptions2 options)
	{
		options.xbu(shape.cejb().rum().bzjo());
		options.xbs(shape.cejb().rum().bzjm());
	}

	/// <summary>
	/// Resolves each path point. A coordinate comes from the point itself when stu() is true for
	/// its bmyi value; otherwise the guide collection is looked up by that bmyi. The shape
	/// parameter is not read.
	/// </summary>
	private static ArrayList GetPathPoints(Shape shape, ShapePathPointCollection points, ShapeGuideCollection guides, PathCommand command)
	{
		ArrayList arrayList = new ArrayList();
		int count = points.Count;
		for (int i = 0; i < count; i++)
		{
			ShapePathPoint shapePathPoint = points[i];
			double x = 0.0;
			double y = 0.0;
			if (DoubleFormatter.stu(shapePathPoint.ceme.bmyi))
			{
				x = shapePathPoint.cemh();
			}
			else
			{
				x = guides.celk((object)shapePathPoint.ceme.bmyi);
			}
			if (DoubleFormatter.stu(shapePathPoint.cemf.bmyi))
			{
				y = shapePathPoint.cemi();
			}
			else
			{
				y = guides.celk((object)shapePathPoint.cemf.bmyi);
			}
			// Only in a three-point ArcTo, the third point is divided by 60000, so 5400000 becomes
			// 90 and 2700000 becomes 45.
			if (count == 3 && i == 2 && command == PathCommand.ArcTo)
			{
				x /= 60000.0;
				y /= 60000.0;
			}
			PointF value = new PointF((float)x, (float)y);
			arrayList.Add(value);
		}
		return arrayList;
	}

	/// <summary>
	/// Converts custom geometry paths into a PathCollectionRecord stored on options. Nothing is
	/// stored when cekf() is false or the collection has no paths. Each segment becomes a
	/// PathCommand4 holding its mapped command and resolved points, and each path's cels and celr
	/// values are copied to its PathData.
	/// </summary>
	private static void ApplyCustomPaths(Shape shape, ShapeOptions2 options)
	{
		if (!shape.cekf())
		{
			return;
		}
		ShapePathCollection paths = ((CustomGeometry)shape.Geometry).Paths;
		PathCollectionRecord record = new PathCollectionRecord();
		ShapeGuideCollection guides = ((CustomGeometry)shape.Geometry).cdjr();
		((CustomGeometry)shape.Geometry).cdjs();
		ArrayList arrayList = new ArrayList();
		if (paths.Count == 0)
		{
			return;
		}
		foreach (ShapePath path in paths)
		{
			// Paths whose celq is false are left out of the record.
			if (!path.celq)
			{
				continue;
			}
			ArrayList arrayList2 = new ArrayList();
			PathData pathData = new PathData();
			foreach (ShapeSegmentPath pathSegment in path.PathSegments)
			{
				PathCommand4 segment = new PathCommand4();
				segment.btny(ToPathCommand(pathSegment.Type));
				segment.btny(GetPathPoints(shape, pathSegment.Points, guides, segment.btny()));
				arrayList2.Add(segment);
			}
			pathData.bxfa(arrayList2);
			pathData.bxfb(path.cels);
			pathData.bxfa(path.celr);
			arrayList.Add(pathData);
		}
		record.SetItems(arrayList);
		options.xbq(record);
	}

	/// <summary>
	/// Segment types not listed map to Unknown, except Close.
	/// </summary>
	private static PathCommand ToPathCommand(ShapePathType type)
	{
		switch (type)
		{
		default:
			if (type != ShapePathType.Close)
			{
				return PathCommand.Unknown;
			}
			return PathCommand.Close;
		case ShapePathType.CubicBezierCurveTo:
			return PathCommand.CubicBezierTo;
		case ShapePathType.End:
			return PathCommand.End;
		case ShapePathType.LineTo:
			return PathCommand.LineTo;
		case ShapePathType.MoveTo:
			return PathCommand.MoveTo;
		case ShapePathType.ArcTo:
			return PathCommand.ArcTo;
		}
	}

	/// <summary>
	/// Collects numeric guide values. Names are lower-cased, and those starting with the
	/// string-table prefix lose their first four characters. If the trimmed remainder passes stv(),
	/// it is parsed and appended to xbw().buyr, with a GeometryDefinition created on first use.
	/// Other guides are ignored.
	/// </summary>
	private static void ApplyGuideValues(Shape shape, ShapeOptions2 options)
	{
		Geometry geometry = shape.ceke();
		if (geometry == null)
		{
			return;
		}
		ShapeGuideCollection shapeGuideCollection = geometry.cdre();
		if (shapeGuideCollection != null)
		{
			foreach (ShapeGuide shapeGuide in shapeGuideCollection)
			{
				string text = shapeGuide.cdic().ToLower();
				if (text.StartsWith(StringTable.xjd(-301377566)))
				{
					string value = text.Substring(4).Trim();
					if (DoubleFormatter.stv(value))
					{
						if (options.xbw() == null)
						{
							options.xbq(new GeometryDefinition());
						}
						options.xbw().buyr.Add(double.Parse(value));
					}
				}
			}
		}
	}

	/// <summary>
	/// Only shapes whose cegw geometry is a LineSegmentShape get arrowheads; null geometry or any
	/// other kind leaves options unchanged.
	/// </summary>
	private static void ApplyLineShapeArrows(Shape shape, ShapeOptions2 options)
	{
		ShapeGeometry5 geometry = shape.cegw;
		if (geometry == null)
		{
			return;
		}
		if (geometry is LineSegmentShape)
		{
			ApplyArrowheads(shape.ceif(ShapeFormatQuery.Effective, false), options);
		}
	}

	private static bool HasRenderableSize(Shape shape, float width, float height)
	{
		if (shape.MsoDrawingType == MsoDrawingType.RadioButton || shape.MsoDrawingType == MsoDrawingType.CheckBox)
		{
			return true;
		}
		switch (shape.AutoShapeType)
		{
		case AutoShapeType.NotPrimitive:
		case AutoShapeType.Line:
		case AutoShapeType.StraightConnector:
		case AutoShapeType.ElbowConnector:
			if (width == 0f && height == 0f)
			{
				return false;
			}
			if (width < 0f || height < 0f)
			{
				return false;
			}
			break;
		case AutoShapeType.Star5:
			return true;
		case AutoShapeType.BentConnector2:
		case AutoShapeType.BentConnector5:
			return true;
		default:
			if (width <= 0f || height <= 0f)
			{
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Converts a 0 to 1 transparency to alpha: 0 gives 255, 0.25 gives 0.75 x 255 = 191.25,
	/// truncated to 191, and 1 gives 0. A result outside 0 to 255 makes Color.FromArgb throw
	/// ArgumentException.
	/// </summary>
	internal static System.Drawing.Color ApplyTransparency(double transparency, System.Drawing.Color color)
	{
		return System.Drawing.Color.FromArgb((int)((1.0 - transparency) * 255.0), color);
	}

	/// <summary>
	/// Maps the effective FillFormat into options.xcd(). The FillState from aqmd() is set back with
	/// aqma(state) first, so gradient, pattern and texture values written into state below go into
	/// that object. Solid and automatic fills end with aqma((FillState)null).
	/// </summary>
	private static void ApplyFill(Shape shape, ShapeOptions2 options)
	{
		// For shapes with cehj set, aqlx takes the sheet's cjaf().BlackAndWhite value.
		if (shape.cehj)
		{
			options.xcd().aqlx = shape.Worksheet.cjaf().BlackAndWhite;
		}
		FillFormat fill = shape.ceia(ShapeFormatQuery.Effective, false);
		FillState state = options.xcd().aqmd();
		options.xcd().aqma(state);
		switch (fill.FillType)
		{
		case FillType.Solid:
			options.xcd().aqma(false);
			options.xcd().aqma(ApplyTransparency(fill.SolidFill.Transparency, fill.SolidFill.Color));
			options.xcd().aqma((FillState)null);
			return;
		// Without ceib(), a filled shape becomes white and an unfilled one gets aqma(true). With a
		// ceib() whose blag has a non-zero bpzt, the colour comes from bpzu, resolved against the
		// workbook and, for cejd() shapes, the chart.
		case FillType.Automatic:
			options.xcd().aqma(false);
			if (shape.ceib() == null)
			{
				options.xcd().aqma(!shape.IsFilled);
				if (shape.IsFilled)
				{
					options.xcd().aqma(System.Drawing.Color.White);
				}
				options.xcd().aqma((FillState)null);
				return;
			}
			if (shape.ceib().blag != null && Convert.ToInt32(shape.ceib().blag.bpzt) != 0)
			{
				Chart chart = null;
				if (shape.cejd())
				{
					chart = (Chart)shape.ceiy().celc();
				}
				options.xcd().aqma(ApplyTransparency(0.0, shape.ceib().blag.bpzu.bfar(shape.ceja().cjet(), chart)));
			}
			options.xcd().aqma((FillState)null);
			return;
		case FillType.Gradient:
			options.xcd().aqma(false);
			state.azfp(FillKind3.Gradient);
			ApplyGradient(shape, fill, state.azfq());
			return;
		case FillType.Pattern:
		{
			options.xcd().aqma(false);
			state.azfp(FillKind3.Pattern);
			PatternFill patternFill = fill.PatternFill;
			state.azfp(ToOpaque(patternFill.ForegroundColor), ToOpaque(patternFill.BackgroundColor), ToHatchStyle(fill.Pattern));
			return;
		}
		case FillType.Texture:
		{
			// Texture fills with no image data, or whose setup throws, fall back to aqma(true);
			// the catch takes any exception raised while copying texture settings.
			byte[] imageData = fill.TextureFill.ImageData;
			if (imageData == null)
			{
				options.xcd().aqma(true);
				return;
			}
			try
			{
				options.xcd().aqma(false);
				state.azfp(FillKind3.Texture);
				ApplyTexture(fill, state.azfp());
				state.azfp().ImageData(imageData);
			}
			catch
			{
				options.xcd().aqma(true);
			}
			break;
		}
		// A group fill re-runs ApplyFill with the parent group's fill; with no parent group,
		// nothing more is set.
		case FillType.Group:
			if (shape.Group != null)
			{
				ApplyFill(shape.Group, options);
				return;
			}
			break;
		// Fill types not handled above get aqma(true).
		default:
			options.xcd().aqma(true);
			break;
		}
	}

	/// <summary>
	/// Copies gradient settings into angleSetting and does nothing when GradientFill is null. Each
	/// stop's colour is resolved against the workbook, and against the chart for cejd() shapes,
	/// then added with its Position in collection order.
	/// </summary>
	private static void ApplyGradient(Shape shape, FillFormat fill, AngleSetting angleSetting)
	{
		if (fill.GradientFill == null)
		{
			return;
		}
		Workbook workbook = shape.ceja().cjet();
		GradientFill gradientFill = fill.GradientFill;
		angleSetting.tgu(gradientFill.cdro);
		angleSetting.tgu(gradientFill.Angle);
		angleSetting.tgu(gradientFill.FillType);
		angleSetting.tgu(gradientFill.DirectionType);
		for (int i = 0; i < gradientFill.GradientStops.Count; i++)
		{
			GradientStop stop = gradientFill.GradientStops[i];
			Chart chart = null;
			if (shape.cejd())
			{
				chart = (Chart)shape.ceiy().celc();
			}
			System.Drawing.Color color = stop.cdsl.bfar(workbook, chart);
			// Alpha is cdsm() x 255 / 100 in integer arithmetic, so 50 gives 127 and 100 gives
			// 255.
			color = System.Drawing.Color.FromArgb(stop.cdsm() * 255 / 100, color);
			angleSetting.tgz().amzv(color, (float)stop.Position);
		}
		angleSetting.tgu(gradientFill.cdrx());
	}

	/// <summary>
	/// Does nothing when TextureFill is null. Tiling fills take offset, scale, alignment and mirror
	/// from TilePicOption. Other fills take the mode, the four edge offsets and Scale from
	/// PicFormatOption.
	/// </summary>
	internal static void ApplyTexture(FillFormat fill, PictureFill pictureFill)
	{
		TextureFill textureFill = fill.TextureFill;
		if (textureFill == null)
		{
			return;
		}
		pictureFill.balb = textureFill.cevk;
		pictureFill.IsTiled(textureFill.IsTiling);
		if (textureFill.IsTiling)
		{
			pictureFill.OffsetX(textureFill.TilePicOption.OffsetX);
			pictureFill.OffsetY(textureFill.TilePicOption.OffsetY);
			pictureFill.ScaleX(textureFill.TilePicOption.ScaleX);
			pictureFill.ScaleY(textureFill.TilePicOption.ScaleY);
			pictureFill.Alignment(DrawingUtils.NormalizeAlignment(textureFill.TilePicOption.AlignmentType));
			pictureFill.Mirror(textureFill.TilePicOption.MirrorType);
			return;
		}
		pictureFill.FillMode(textureFill.PicFormatOption.Type);
		pictureFill.LeftOffset(textureFill.PicFormatOption.Left);
		pictureFill.RightOffset(textureFill.PicFormatOption.Right);
		pictureFill.TopOffset(textureFill.PicFormatOption.Top);
		pictureFill.BottomOffset(textureFill.PicFormatOption.Bottom);
		pictureFill.Opacity(textureFill.PicFormatOption.Scale);
	}

	/// <summary>
	/// When cdua() is false, the line is hidden and nothing else is stored. Otherwise dash style,
	/// each cdud() index pair, and compound, cap and join types are copied. Weight in points is
	/// scaled by GetDpi()/72, so 1.5 pt at 96 DPI gives 2. The colour takes its alpha from
	/// Transparency.
	/// </summary>
	private static void ApplyLine(Aspose.Cells.Drawing.LineFormat line, ShapeOptions2 options)
	{
		bool hidden = !line.cdua();
		options.xce().bera(hidden);
		if (!hidden)
		{
			options.xce().bera(ToDashStyle(line.DashStyle));
			for (int i = 0; i < line.cdud().Count; i++)
			{
				IndexPair pair = line.cdud()[i];
				options.xce().bers().znu(pair.StartIndex, pair.EndIndex);
			}
			options.xce().bera(line.CompoundType);
			options.xce().bera(line.CapType);
			options.xce().bera(line.JoinType);
			options.xce().bera((float)(line.Weight * UnitConverter3.GetDpi() / 72.0));
			options.xce().bera(ApplyTransparency(line.Transparency, line.cdqu()));
		}
	}

	/// <summary>
	/// Builds the text runs for a shape's text body; null or empty text yields only equation runs.
	/// Rich text (cerg() or cerf()) with a single un-bulleted setting takes a short path. Rich text
	/// with several settings goes through AddTextRuns. Plain text is split per setting and then
	/// split once more as a whole.
	/// </summary>
	private static void ApplyText(FontSettingCollection textBody, Shape shape, ShapeOptions2 options, ImageOrPrintOptions imageOptions)
	{
		if (textBody.Text == null || textBody.Text == string.Empty)
		{
			AddEquations(textBody.cerh(), options);
			return;
		}
		ImageOrPrintOptions renderOptions = imageOptions.chdu();
		string text = textBody.Text;
		// When cehk is set and cekd() is false, the text comes from the linked cell's StringValue
		// and is also written back to textBody.Text, so the body keeps the cell text afterwards.
		if (shape.cehk != null && !shape.cekd())
		{
			Cell linkedCell = shape.cejd(false);
			if (linkedCell != null)
			{
				text = linkedCell.StringValue;
				textBody.Text = text;
			}
		}
		// The possibly cell-linked text is stored as the shape text here; the plain-text path
		// later reads it back through xcx().
		options.xbq(text);
		ShapeTextAlignment alignment = textBody.TextAlignment;
		options.xbm = alignment.cerv;
		Aspose.Cells.Font defaultFont = textBody.cera();
		ShapeFormatMapper formatMapper = null;
		// A ShapeFormatMapper is built only when the default font is a TextOptions; per-run
		// mappers below are created only when this one exists.
		if (defaultFont != null && defaultFont is Aspose.Cells.Drawing.Texts.TextOptions)
		{
			formatMapper = ShapeFormatMapper.CreateFromTextOptionsChart(textBody.ceqz(), shape.ceja().cjet(), options);
		}
		options.xbl = formatMapper;
		if (defaultFont != null)
		{
			if (shape.cdjc() != null)
			{
				DrawingUtils.ApplyFontSettings(textBody);
			}
			// After this first ResolveFont call, WarningCallback is cleared on renderOptions, so
			// later font resolutions here and in AddTextRuns run without that callback.
			options.xbq(DrawingUtils.ResolveFont(options.xcx(), defaultFont, renderOptions, shape.Name));
			renderOptions.WarningCallback = null;
			options.xbq(System.Drawing.Color.FromArgb(defaultFont.Color.ToArgb()));
			CellGeometryHelpers.CopyFontFlags(defaultFont, (IRenderOptions)options.xch());
		}
		// From here defaultFont is ceqy() rather than cera(). It is the font for settings whose
		// cfgf() is null and for the plain-text caps rule.
		defaultFont = textBody.ceqy();
		options.xat = alignment.IsTextWrapped;
		options.xbr(alignment.AutoSize);
		// xbh gets ceqr() unless cerd().ceuy(8192) reports true.
		if (!textBody.cerd().ceuy(8192))
		{
			options.xbh = textBody.ceqr();
		}
		options.xbq(textBody.cerk());
		options.xbr(alignment.cesw());
		options.xbq(alignment.cesx());
		options.xbq(alignment.cesy());
		options.xbq(alignment.RotationAngle);
		options.xbv(alignment.cesk());
		if (textBody.cerg() || textBody.cerf())
		{
			ArrayList settings = textBody.ceqr(false, true, true);
			FontSetting firstSetting = null;
			if (settings.Count > 0)
			{
				firstSetting = (FontSetting)settings[0];
			}
			Aspose.Cells.Drawing.Texts.Bullet firstBullet = firstSetting.cfgm();
			// A single setting without a ceqg() bullet supplies the shape text slice, with caps
			// applied, and the font, colour and pen. A run is added only when the shape is not
			// WordArt and the setting has cfgj() spacing. A setting range running past the text
			// gives an empty slice.
			if (settings.Count == 1 && (firstBullet == null || !firstBullet.ceqg()))
			{
				FontSetting singleSetting = (FontSetting)settings[0];
				string singleText = string.Empty;
				if (singleSetting.StartIndex + singleSetting.Length <= text.Length)
				{
					singleText = text.Substring(singleSetting.StartIndex, singleSetting.Length);
				}
				Aspose.Cells.Font singleFont = singleSetting.cfgf() == null ? defaultFont : singleSetting.Font;
				// CapsType All upper-cases the slice; Small lower-cases it, so "Total" becomes
				// "total".
				if (singleFont.CapsType == TextCapsType.All)
				{
					singleText = singleText.ToUpper();
				}
				else if (singleFont.CapsType == TextCapsType.Small)
				{
					singleText = singleText.ToLower();
				}
				options.xbq(singleText);
				options.xbq(DrawingUtils.ResolveFont(string.Empty, singleFont, renderOptions, null));
				options.xbq(System.Drawing.Color.FromArgb(singleFont.Color.ToArgb()));
				CellGeometryHelpers.CopyFontFlags(singleFont, (IRenderOptions)options.xch());
				LineSpacing spacing = singleSetting.cfgj();
				if (shape.IsWordArt || spacing == null)
				{
					return;
				}
				TextRun2 singleRun = new TextRun2(singleText, options.xcf(), options.xcg(), options.xch(), TextRunKind.Text, singleSetting.cfgc());
				singleRun.bjak = options.xbl;
				ApplyRunSettings(singleRun, singleSetting);
				if (singleFont is Aspose.Cells.Drawing.Texts.TextOptions)
				{
					singleRun.bjal(((Aspose.Cells.Drawing.Texts.TextOptions)singleFont).Spacing);
				}
				options.xcy().Add(singleRun);
				return;
			}
			// One TextStyleState carries bullet numbering across settings. sameFormat stays true
			// while each later run's resolved font equals the first under FontsEqual, its RGB
			// matches, and no later setting has special layout. If it is still true with more than
			// one setting, the first run's font, colour and pen become the shape-level ones.
			bool sameFormat = true;
			System.Drawing.Color firstColor = options.xcg();
			System.Drawing.Font firstFont = options.xcf();
			SolidPen firstPen = options.xch();
			TextStyleState state = new TextStyleState();
			for (int index = 0; index < settings.Count; index++)
			{
				FontSetting setting = (FontSetting)settings[index];
				// Equation settings add an equation run and skip the font bookkeeping, so they
				// never change sameFormat or the first-run values.
				if (setting.Type == TextNodeType.Equation)
				{
					EquationNodeParagraph equation = setting as EquationNodeParagraph;
					if (equation != null)
					{
						AddEquation(equation, options);
					}
					continue;
				}
				string runText = string.Empty;
				if (setting.StartIndex + setting.Length <= text.Length)
				{
					runText = text.Substring(setting.StartIndex, setting.Length);
				}
				ShapeFormatMapper runMapper = null;
				if (formatMapper != null)
				{
					runMapper = ShapeFormatMapper.CreateFromTextOptionsChart(setting.TextOptions, shape.ceja().cjet(), options);
				}
				Aspose.Cells.Font runFont = setting.cfgf() == null ? defaultFont : setting.Font;
				if (runFont.CapsType == TextCapsType.All)
				{
					runText = runText.ToUpper();
				}
				else if (runFont.CapsType == TextCapsType.Small)
				{
					runText = runText.ToLower();
				}
				bool handled = false;
				// East Asian runs whose options have no East Asian font entry are split with
				// SplitByPattern. Pieces carrying the marker prefix use a copy of the run font
				// renamed to the Latin entry's wby; the rest use the run font. With no Latin entry
				// or no match, AddTextRuns gets the whole run.
				AutoNumberScheme scriptKind = LocaleCodeMapper.GetEastAsianFlag(setting.TextOptions.cetq());
				if (scriptKind == AutoNumberScheme.EastAsian && setting.TextOptions.cett().FindByKind(scriptKind) == null)
				{
					ArrayList parts = SplitByPattern(runText, StringTable.xjd(-300958751));
					if (parts.Count > 0)
					{
						BulletFormat latinFormat = setting.TextOptions.cett().FindByKind(AutoNumberScheme.Latin);
						if (latinFormat != null)
						{
							Aspose.Cells.Font latinFont = CreateFontCopy(options.xec().Worksheets, runFont);
							latinFont.Name = latinFormat.wby;
							string marker = StringTable.xjd(-300958784);
							foreach (string part in parts)
							{
								if (part.StartsWith(marker))
								{
									AddTextRuns(part.Substring(marker.Length), setting, latinFont, renderOptions, options, shape, runMapper, state);
								}
								else
								{
									AddTextRuns(part, setting, runFont, renderOptions, options, shape, runMapper, state);
								}
							}
							handled = true;
						}
					}
				}
				if (!handled)
				{
					AddTextRuns(runText, setting, runFont, renderOptions, options, shape, runMapper, state);
				}
				// This font is resolved only for the sameFormat comparison; the runs themselves
				// were already added by AddTextRuns above.
				System.Drawing.Font resolvedFont = DrawingUtils.ResolveFont(runText, runFont, renderOptions, null);
				options.xbq(System.Drawing.Color.FromArgb(runFont.Color.ToArgb()));
				SolidPen runPen = CellGeometryHelpers.GetBaselineOffset(runFont);
				if (index == 0)
				{
					firstFont = resolvedFont;
					firstColor = System.Drawing.Color.FromArgb(255, runFont.Color);
					firstPen = runPen;
				}
				else if ((sameFormat && (!FontsEqual(firstFont, resolvedFont) || firstColor.R != setting.Font.Color.R || firstColor.G != setting.Font.Color.G || firstColor.B != setting.Font.Color.B)) || HasSpecialLayout(setting.Font))
				{
					sameFormat = false;
				}
			}
			if (sameFormat && settings.Count > 1)
			{
				options.xbq(firstFont);
				options.xbq(firstColor);
				options.xbq(firstPen);
			}
		}
		else
		{
			// The xcx() text, with the default font's caps rule applied, becomes both the stored
			// shape text and fullText.
			string plainText = options.xcx();
			if (defaultFont.CapsType == TextCapsType.All)
			{
				plainText = plainText.ToUpper();
			}
			else if (defaultFont.CapsType == TextCapsType.Small)
			{
				plainText = plainText.ToLower();
			}
			options.xbq(plainText);
			string fullText = plainText;
			ArrayList plainSettings = textBody.ceqr(false, true);
			for (int index = 0; index < plainSettings.Count; index++)
			{
				FontSetting setting = (FontSetting)plainSettings[index];
				plainText = string.Empty;
				if (setting.StartIndex + setting.Length <= text.Length)
				{
					plainText = text.Substring(setting.StartIndex, setting.Length);
				}
				ShapeFormatMapper runMapper = null;
				if (formatMapper != null)
				{
					runMapper = ShapeFormatMapper.CreateFromTextOptionsChart(setting.TextOptions, shape.ceja().cjet(), options);
				}
				Aspose.Cells.Font runFont = setting.cfgf() == null ? defaultFont : setting.Font;
				Aspose.Cells.Drawing.Texts.TextOptions textOptions = null;
				if (runFont is Aspose.Cells.Drawing.Texts.TextOptions)
				{
					textOptions = (Aspose.Cells.Drawing.Texts.TextOptions)runFont;
				}
				// FontScale.axpu splits each setting's slice into segments, and the regex decides
				// which segments use the run font's family name.
				ArrayList segments = FontScale.axpu(plainText);
				Regex pattern = new Regex(StringTable.xjd(-301179595));
				System.Drawing.Font drawingFont = DrawingUtils.ResolveFont(plainText, runFont, renderOptions, null);
				System.Drawing.Color runColor = System.Drawing.Color.FromArgb(runFont.Color.ToArgb());
				SolidPen runPen = CellGeometryHelpers.GetBaselineOffset(runFont);
				options.xbq(runColor);
				// A single segment starting with a CJK code point, a space or U+3000 becomes one
				// run when LineSpace is above 0, and the loop moves on to the next setting.
				if (segments.Count == 1 && setting.cfga().LineSpace > 0.0)
				{
					if (TextMetrics.IsCjkCodePoint((int)plainText[0]) || plainText[0] == ' ' || plainText[0] == '\u3000')
					{
						TextRun2 cjkRun = new TextRun2(plainText, drawingFont, runColor, runPen, TextRunKind.Text, setting.cfgc());
						cjkRun.bjak = runMapper;
						ApplyRunSettings(cjkRun, setting);
						if (textOptions != null)
						{
							cjkRun.bjal(textOptions.Spacing);
						}
						options.xcy().Add(cjkRun);
						continue;
					}
				}
				// With one segment, a regex match sets the shape font to the run font's family
				// name at the resolved size and style. Otherwise, a TextOptions with only a Symbol
				// font label uses the name from ResolveFontNameFromOptions, or a font resolved
				// from a copy of the run font if that returns null. No run is added in this
				// branch.
				if (segments.Count == 1)
				{
					bool isMatch = pattern.IsMatch(plainText);
					if (isMatch)
					{
						options.xbq(new System.Drawing.Font(DrawingUtils.GetFontFamilyName(runFont), drawingFont.Size, drawingFont.Style));
						options.xbq(runColor);
						options.xbq(runPen);
					}
					else if (textOptions != null && !isMatch)
					{
						TypedItemCollection fontLabels = textOptions.cett();
						if (fontLabels.Count == 1 && fontLabels[0].wcd() == AutoNumberScheme.Symbol)
						{
							string fontName = DrawingUtils.ResolveFontNameFromOptions(options.xec().cisw().axlx, runFont);
							if (fontName == null)
							{
								Aspose.Cells.Font fontCopy = CreateFontCopy(options.xec().Worksheets, runFont);
								options.xbq(DrawingUtils.ResolveFont(plainText, fontCopy, renderOptions, null));
							}
							else
							{
								options.xbq(new System.Drawing.Font(fontName, drawingFont.Size, drawingFont.Style));
							}
						}
						options.xbq(runColor);
						options.xbq(runPen);
					}
				}
				else if (segments.Count > 1)
				{
					// Each of several segments becomes its own run. A matching segment uses the
					// family name. Otherwise, with a Latin label (labels[0]) present, a missing
					// other label (labels[1]) is resolved from workbook options or a font copy,
					// and an other label different from the Latin one renames a font copy.
					for (int segmentIndex = 0; segmentIndex < segments.Count; segmentIndex++)
					{
						string segment = (string)segments[segmentIndex];
						bool segmentMatch = pattern.IsMatch(segment);
						System.Drawing.Font segmentFont = drawingFont;
						if (segmentMatch)
						{
							segmentFont = new System.Drawing.Font(DrawingUtils.GetFontFamilyName(runFont), drawingFont.Size, drawingFont.Style);
						}
						else if (textOptions != null && textOptions.cett().Count > 0)
						{
							string[] labels = DrawingUtils.GetFontLabels(textOptions.cett());
							string otherName = labels[1];
							string latinName = labels[0];
							if (latinName != null)
							{
								if (otherName == null)
								{
									otherName = DrawingUtils.ResolveFontNameFromOptions(options.xec().cisw().axlx, runFont);
									if (otherName == null)
									{
										Aspose.Cells.Font fontCopy2 = CreateFontCopy(options.xec().Worksheets, runFont);
										segmentFont = DrawingUtils.ResolveFont(segment, fontCopy2, renderOptions, null);
									}
									else
									{
										segmentFont = new System.Drawing.Font(otherName, drawingFont.Size, drawingFont.Style);
									}
								}
								else if (otherName != latinName)
								{
									Aspose.Cells.Font fontCopy3 = CreateFontCopy(options.xec().Worksheets, runFont);
									fontCopy3.Name = otherName;
									segmentFont = DrawingUtils.ResolveFont(segment, fontCopy3, renderOptions, null);
								}
							}
						}
						TextRun2 segmentRun = new TextRun2(segment, segmentFont, runColor, runPen, TextRunKind.Text, setting.cfgc());
						segmentRun.bjak = runMapper;
						ApplyRunSettings(segmentRun, setting);
						if (textOptions != null)
						{
							segmentRun.bjal(textOptions.Spacing);
						}
						options.xcy().Add(segmentRun);
					}
				}
			}
			// After the loop, the full case-adjusted text is split and emitted here with the
			// shape-level font.
			ArrayList textRuns = DrawingUtils.SplitTextRuns(fullText, shape.TextDirection, defaultFont, false);
			// Pieces from SplitTextRuns are drawn into a TextRenderer with the shape-level font,
			// colour and pen, then wrapped as TextRun2 objects with cerk() alignment and the
			// body-level mapper.
			TextRenderer renderer = new TextRenderer();
			DrawingUtils.DrawTextRuns(textRuns, (IThemeCollection)renderer, options.xcf(), options.xcg(), (IRenderOptions)options.xch());
			for (int k = 0; k < renderer.Count; k++)
			{
				TextRun2 run = new TextRun2(renderer[k].brle(), renderer[k].brlf(), renderer[k].brlg(), renderer[k].brlh(), TextRunKind.Text, textBody.cerk());
				run.bjak = formatMapper;
				options.xcy().Add(run);
			}
		}
	}

	/// <summary>
	/// xau stores the two rum() flip values combined into one code by GetCombinationCode.
	/// </summary>
	private static void ApplyFlipCode(Shape shape, ShapeOptions2 options)
	{
		options.xau = ShapeGeometry.GetCombinationCode(shape.cejb().rum().bzjo(), shape.cejb().rum().bzjm());
	}

	/// <summary>
	/// Only fully transparent colours become opaque: alpha 0 becomes 255, while alpha 128 is kept
	/// as is.
	/// </summary>
	internal static System.Drawing.Color ToOpaque(System.Drawing.Color color)
	{
		if (color.A == 0)
		{
			return System.Drawing.Color.FromArgb(255, color);
		}
		return color;
	}

	private static System.Drawing.Color ShadeColor(System.Drawing.Color color, double factor)
	{
		if (factor < 0.5)
		{
			double num = factor * 2.0;
			return System.Drawing.Color.FromArgb((int)((double)(int)color.R * num), (int)((double)(int)color.G * num), (int)((double)(int)color.B * num));
		}
		if (factor > 0.5)
		{
			double num2 = (1.0 - factor) * 2.0;
			return System.Drawing.Color.FromArgb((int)((double)(int)color.R + (255.0 - (double)(int)color.R) * num2), (int)((double)(int)color.G + (255.0 - (double)(int)color.G) * num2), (int)((double)(int)color.B + (255.0 - (double)(int)color.B) * num2));
		}
		return color;
	}

	private static ColorBlend TransformBlend(ColorBlend blend, int mode)
	{
		ColorBlend colorBlend = new ColorBlend();
		System.Drawing.Color[] array = null;
		float[] array2 = null;
		int num = blend.Colors.Length;
		switch (mode)
		{
		case 1:
			return blend;
		case 2:
			array = new System.Drawing.Color[num];
			array2 = new float[num];
			for (int i = 0; i < blend.Colors.Length; i++)
			{
				array[i] = blend.Colors[num - i - 1];
				array2[i] = 1f - blend.Positions[num - i - 1];
			}
			break;
		case 3:
			num = num * 2 - 1;
			array = new System.Drawing.Color[num];
			array2 = new float[num];
			for (int j = 0; j < blend.Colors.Length; j++)
			{
				array[j] = blend.Colors[j];
				array2[j] = blend.Positions[j] / 2f;
			}
			for (int k = 0; k < blend.Colors.Length - 1; k++)
			{
				array[num - k - 1] = array[k];
				array2[num - k - 1] = 1f - array2[k];
			}
			break;
		case 4:
			num = num * 2 - 1;
			array = new System.Drawing.Color[num];
			array2 = new float[num];
			for (int l = 0; l < blend.Colors.Length; l++)
			{
				array[l] = blend.Colors[blend.Colors.Length - l - 1];
				array2[l] = (1f - blend.Positions[blend.Colors.Length - l - 1]) / 2f;
			}
			for (int m = 0; m < blend.Colors.Length - 1; m++)
			{
				array[num - m - 1] = array[m];
				array2[num - m - 1] = 1f - array2[m];
			}
			break;
		}
		colorBlend.Colors = array;
		colorBlend.Positions = array2;
		return colorBlend;
	}

	/// <summary>
	/// CellsDrawing and every unlisted type map to ShapeKind.Drawing.
	/// </summary>
	internal static ShapeKind ToShapeKind(MsoDrawingType drawingType)
	{
		switch (drawingType)
		{
		case MsoDrawingType.Unknown:
			return ShapeKind.Unknown;
		case MsoDrawingType.Group:
			return ShapeKind.Group;
		case MsoDrawingType.TextBox:
			return ShapeKind.TextBox;
		case MsoDrawingType.Line:
			return ShapeKind.Line;
		case MsoDrawingType.Rectangle:
			return ShapeKind.Rectangle;
		case MsoDrawingType.Oval:
			return ShapeKind.Oval;
		case MsoDrawingType.GroupBox:
			return ShapeKind.GroupBox;
		case MsoDrawingType.Button:
			return ShapeKind.Button;
		case MsoDrawingType.CheckBox:
			return ShapeKind.CheckBox;
		case MsoDrawingType.RadioButton:
			return ShapeKind.RadioButton;
		case MsoDrawingType.ListBox:
			return ShapeKind.ListBox;
		case MsoDrawingType.ComboBox:
			return ShapeKind.ComboBox;
		case MsoDrawingType.Label:
			return ShapeKind.Label;
		case MsoDrawingType.Chart:
			return ShapeKind.Chart;
		case MsoDrawingType.Comment:
			return ShapeKind.Comment;
		case MsoDrawingType.Picture:
			return ShapeKind.Picture;
		case MsoDrawingType.ScrollBar:
			return ShapeKind.ScrollBar;
		case MsoDrawingType.Spinner:
			return ShapeKind.Spinner;
		case MsoDrawingType.OleObject:
			return ShapeKind.OleObject;
		case MsoDrawingType.CellsDrawing:
			return ShapeKind.Drawing;
		case MsoDrawingType.Model3D:
			return ShapeKind.Model3D;
		default:
			return ShapeKind.Drawing;
		}
	}

	/// <summary>
	/// Unlisted dash styles fall back to Solid.
	/// </summary>
	internal static DashStyle2 ToDashStyle(MsoLineDashStyle dashStyle)
	{
		switch (dashStyle)
		{
		case MsoLineDashStyle.Dash:
			return DashStyle2.Dash;
		case MsoLineDashStyle.DashLongDash:
			return DashStyle2.LongDash;
		case MsoLineDashStyle.DashDot:
			return DashStyle2.DashDot;
		case MsoLineDashStyle.DashLongDashDot:
			return DashStyle2.LongDashDot;
		case MsoLineDashStyle.DashDotDot:
			return DashStyle2.DashDotDot;
		case MsoLineDashStyle.RoundDot:
			return DashStyle2.RoundDot;
		case MsoLineDashStyle.SquareDot:
			return DashStyle2.SquareDot;
		case MsoLineDashStyle.Solid:
			return DashStyle2.Solid;
		case MsoLineDashStyle.Custom:
			return DashStyle2.Custom;
		default:
			return DashStyle2.Solid;
		}
	}

	private static CompoundLineStyle ToCompoundStyle(MsoLineStyle lineStyle)
	{
		switch (lineStyle)
		{
		case MsoLineStyle.Single:
			return CompoundLineStyle.Single;
		case MsoLineStyle.ThickBetweenThin:
			return CompoundLineStyle.ThickBetweenThin;
		case MsoLineStyle.ThickThin:
			return CompoundLineStyle.ThickThin;
		case MsoLineStyle.ThinThick:
			return CompoundLineStyle.ThinThick;
		case MsoLineStyle.ThinThin:
			return CompoundLineStyle.ThinThin;
		default:
			return CompoundLineStyle.Single;
		}
	}

	/// <summary>
	/// Unlisted arrowhead styles map to ArrowKind.None.
	/// </summary>
	private static ArrowKind ToArrowKind(MsoArrowheadStyle arrowStyle)
	{
		switch (arrowStyle)
		{
		case MsoArrowheadStyle.Arrow:
			return ArrowKind.Arrow;
		case MsoArrowheadStyle.ArrowDiamond:
			return ArrowKind.Diamond;
		case MsoArrowheadStyle.ArrowOpen:
			return ArrowKind.Open;
		case MsoArrowheadStyle.ArrowOval:
			return ArrowKind.Oval;
		case MsoArrowheadStyle.ArrowStealth:
			return ArrowKind.Stealth;
		default:
			return ArrowKind.None;
		}
	}

	/// <summary>
	/// Unlisted lengths fall back to Short.
	/// </summary>
	private static ArrowHeightKind ToArrowLength(MsoArrowheadLength arrowLength)
	{
		switch (arrowLength)
		{
		case MsoArrowheadLength.Medium:
			return ArrowHeightKind.Medium;
		case MsoArrowheadLength.Short:
			return ArrowHeightKind.Short;
		case MsoArrowheadLength.Long:
			return ArrowHeightKind.Long;
		default:
			return ArrowHeightKind.Short;
		}
	}

	/// <summary>
	/// Unlisted widths fall back to Narrow.
	/// </summary>
	private static ArrowLengthSize ToArrowWidth(MsoArrowheadWidth arrowWidth)
	{
		switch (arrowWidth)
		{
		case MsoArrowheadWidth.Wide:
			return ArrowLengthSize.Wide;
		case MsoArrowheadWidth.Medium:
			return ArrowLengthSize.Medium;
		case MsoArrowheadWidth.Narrow:
			return ArrowLengthSize.Narrow;
		default:
			return ArrowLengthSize.Narrow;
		}
	}

	/// <summary>
	/// Unlisted values fall back to Unchecked.
	/// </summary>
	private static CheckState ToCheckState(CheckValueType checkValue)
	{
		switch (checkValue)
		{
		case CheckValueType.Checked:
			return CheckState.Checked;
		case CheckValueType.Mixed:
			return CheckState.Mixed;
		case CheckValueType.UnChecked:
			return CheckState.Unchecked;
		default:
			return CheckState.Unchecked;
		}
	}

	/// <summary>
	/// LargeGrid and every unlisted pattern map to HatchStyle.Cross; the GrayN patterns map to the
	/// matching PercentN hatches.
	/// </summary>
	internal static System.Drawing.Drawing2D.HatchStyle ToHatchStyle(FillPattern pattern)
	{
		switch (pattern)
		{
		case FillPattern.DarkDownwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
		case FillPattern.DarkHorizontal:
			return System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
		case FillPattern.DarkUpwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
		case FillPattern.DarkVertical:
			return System.Drawing.Drawing2D.HatchStyle.DarkVertical;
		case FillPattern.DashedDownwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
		case FillPattern.DashedHorizontal:
			return System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
		case FillPattern.DashedUpwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
		case FillPattern.DashedVertical:
			return System.Drawing.Drawing2D.HatchStyle.DashedVertical;
		case FillPattern.DiagonalBrick:
			return System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
		case FillPattern.Divot:
			return System.Drawing.Drawing2D.HatchStyle.Divot;
		case FillPattern.DottedDiamond:
			return System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
		case FillPattern.DottedGrid:
			return System.Drawing.Drawing2D.HatchStyle.DottedGrid;
		case FillPattern.HorizontalBrick:
			return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
		case FillPattern.LargeCheckerBoard:
			return System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
		case FillPattern.LargeConfetti:
			return System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
		case FillPattern.LargeGrid:
			return System.Drawing.Drawing2D.HatchStyle.Cross;
		case FillPattern.LightDownwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
		case FillPattern.LightHorizontal:
			return System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
		case FillPattern.LightUpwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
		case FillPattern.LightVertical:
			return System.Drawing.Drawing2D.HatchStyle.LightVertical;
		case FillPattern.NarrowHorizontal:
			return System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
		case FillPattern.NarrowVertical:
			return System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
		case FillPattern.OutlinedDiamond:
			return System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
		case FillPattern.Plaid:
			return System.Drawing.Drawing2D.HatchStyle.Plaid;
		case FillPattern.Shingle:
			return System.Drawing.Drawing2D.HatchStyle.Shingle;
		case FillPattern.SmallCheckerBoard:
			return System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
		case FillPattern.SmallConfetti:
			return System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
		case FillPattern.SmallGrid:
			return System.Drawing.Drawing2D.HatchStyle.SmallGrid;
		case FillPattern.SolidDiamond:
			return System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
		case FillPattern.Sphere:
			return System.Drawing.Drawing2D.HatchStyle.Sphere;
		case FillPattern.Trellis:
			return System.Drawing.Drawing2D.HatchStyle.Trellis;
		case FillPattern.Wave:
			return System.Drawing.Drawing2D.HatchStyle.Wave;
		case FillPattern.Weave:
			return System.Drawing.Drawing2D.HatchStyle.Weave;
		case FillPattern.WideDownwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
		case FillPattern.WideUpwardDiagonal:
			return System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
		case FillPattern.ZigZag:
			return System.Drawing.Drawing2D.HatchStyle.ZigZag;
		case FillPattern.Gray5:
			return System.Drawing.Drawing2D.HatchStyle.Percent05;
		case FillPattern.Gray10:
			return System.Drawing.Drawing2D.HatchStyle.Percent10;
		case FillPattern.Gray20:
			return System.Drawing.Drawing2D.HatchStyle.Percent20;
		case FillPattern.Gray25:
			return System.Drawing.Drawing2D.HatchStyle.Percent25;
		case FillPattern.Gray30:
			return System.Drawing.Drawing2D.HatchStyle.Percent30;
		case FillPattern.Gray40:
			return System.Drawing.Drawing2D.HatchStyle.Percent40;
		case FillPattern.Gray50:
			return System.Drawing.Drawing2D.HatchStyle.Percent50;
		case FillPattern.Gray60:
			return System.Drawing.Drawing2D.HatchStyle.Percent60;
		case FillPattern.Gray70:
			return System.Drawing.Drawing2D.HatchStyle.Percent70;
		case FillPattern.Gray75:
			return System.Drawing.Drawing2D.HatchStyle.Percent75;
		case FillPattern.Gray80:
			return System.Drawing.Drawing2D.HatchStyle.Percent80;
		case FillPattern.Gray90:
			return System.Drawing.Drawing2D.HatchStyle.Percent90;
		default:
			return System.Drawing.Drawing2D.HatchStyle.Cross;
		}
	}

	/// <summary>
	/// Rounds half away from zero before storing: 30.5 gives 31, -30.5 gives -31, 29.4 gives 29,
	/// and -29.4 gives -29.
	/// </summary>
	private static void ApplyRotation(Shape shape, ShapeOptions2 options)
	{
		if (shape.RotationAngle >= 0.0)
		{
			options.xbq((int)(shape.RotationAngle + 0.5));
		}
		else
		{
			options.xbq((int)(shape.RotationAngle - 0.5));
		}
	}

	private static void ApplyFlipSwapped(Shape shape, ShapeOptions2 options)
	{
		options.xbs(shape.cejb().rum().bzjm());
		options.xbu(shape.cejb().rum().bzjo());
	}

	/// <summary>
	/// Begin arrowhead values go through the bera overloads and end values through berb.
	/// </summary>
	private static void ApplyArrowheads(Aspose.Cells.Drawing.LineFormat line, ShapeOptions2 options)
	{
		options.xce().bera(ToArrowKind(line.BeginArrowheadStyle));
		options.xce().bera(ToArrowLength(line.BeginArrowheadLength));
		options.xce().bera(ToArrowWidth(line.BeginArrowheadWidth));
		options.xce().berb(ToArrowKind(line.EndArrowheadStyle));
		options.xce().berb(ToArrowLength(line.EndArrowheadLength));
		options.xce().berb(ToArrowWidth(line.EndArrowheadWidth));
	}

	/// <summary>
	/// Copies the text effect's text, font name and size, italic and bold flags, rotated
	/// characters, cepq() and mapped preset shape into an ExportOptions3 stored on options.
	/// </summary>
	private static void ApplyTextEffect(Shape shape, ShapeOptions2 options)
	{
		Aspose.Cells.Drawing.TextEffectFormat textEffect = shape.TextEffect;
		ExportOptions3 effectOptions = new ExportOptions3();
		effectOptions.Prefix(textEffect.Text);
		effectOptions.Suffix(textEffect.FontName);
		effectOptions.Precision(textEffect.FontSize);
		effectOptions.IsLocked(textEffect.FontItalic);
		effectOptions.IsHidden(textEffect.FontBold);
		effectOptions.IsVisible(textEffect.RotatedChars);
		effectOptions.Format(textEffect.cepq());
		effectOptions.Alignment(ToTextEffectPreset(textEffect.PresetShape));
		options.xbq(effectOptions);
	}

	/// <summary>
	/// ChevronDown and TriangleDown map to the inverted presets, DoubleWave1 and DoubleWave2 to
	/// Wave3 and Wave4, and unlisted shapes fall back to TextArchDownCurve.
	/// </summary>
	private static TextEffectPreset ToTextEffectPreset(MsoPresetTextEffectShape presetShape)
	{
		switch (presetShape)
		{
		case MsoPresetTextEffectShape.ArchDownCurve:
			return TextEffectPreset.TextArchDownCurve;
		case MsoPresetTextEffectShape.ArchDownPour:
			return TextEffectPreset.TextArchDownPour;
		case MsoPresetTextEffectShape.ArchUpCurve:
			return TextEffectPreset.TextArchUpCurve;
		case MsoPresetTextEffectShape.ArchUpPour:
			return TextEffectPreset.TextArchUpPour;
		case MsoPresetTextEffectShape.ButtonCurve:
			return TextEffectPreset.TextButtonCurve;
		case MsoPresetTextEffectShape.ButtonPour:
			return TextEffectPreset.TextButtonPour;
		case MsoPresetTextEffectShape.CanDown:
			return TextEffectPreset.TextCanDown;
		case MsoPresetTextEffectShape.CanUp:
			return TextEffectPreset.TextCanUp;
		case MsoPresetTextEffectShape.CascadeDown:
			return TextEffectPreset.TextCascadeDown;
		case MsoPresetTextEffectShape.CascadeUp:
			return TextEffectPreset.TextCascadeUp;
		case MsoPresetTextEffectShape.ChevronDown:
			return TextEffectPreset.TextChevronInverted;
		case MsoPresetTextEffectShape.ChevronUp:
			return TextEffectPreset.TextChevron;
		case MsoPresetTextEffectShape.CircleCurve:
			return TextEffectPreset.TextCircleCurve;
		case MsoPresetTextEffectShape.CirclePour:
			return TextEffectPreset.TextCirclePour;
		case MsoPresetTextEffectShape.CurveDown:
			return TextEffectPreset.TextCurveDown;
		case MsoPresetTextEffectShape.CurveUp:
			return TextEffectPreset.TextCurveUp;
		case MsoPresetTextEffectShape.Deflate:
			return TextEffectPreset.TextDeflate;
		case MsoPresetTextEffectShape.DeflateBottom:
			return TextEffectPreset.TextDeflateBottom;
		case MsoPresetTextEffectShape.DeflateInflate:
			return TextEffectPreset.TextDeflateInflate;
		case MsoPresetTextEffectShape.DeflateInflateDeflate:
			return TextEffectPreset.TextDeflateInflateDeflate;
		case MsoPresetTextEffectShape.DeflateTop:
			return TextEffectPreset.TextDeflateTop;
		case MsoPresetTextEffectShape.DoubleWave1:
			return TextEffectPreset.TextWave3;
		case MsoPresetTextEffectShape.DoubleWave2:
			return TextEffectPreset.TextWave4;
		case MsoPresetTextEffectShape.FadeDown:
			return TextEffectPreset.TextFadeDown;
		case MsoPresetTextEffectShape.FadeLeft:
			return TextEffectPreset.TextFadeLeft;
		case MsoPresetTextEffectShape.FadeRight:
			return TextEffectPreset.TextFadeRight;
		case MsoPresetTextEffectShape.FadeUp:
			return TextEffectPreset.TextFadeUp;
		case MsoPresetTextEffectShape.Inflate:
			return TextEffectPreset.TextInflate;
		case MsoPresetTextEffectShape.InflateBottom:
			return TextEffectPreset.TextInflateBottom;
		case MsoPresetTextEffectShape.InflateTop:
			return TextEffectPreset.TextInflateTop;
		case MsoPresetTextEffectShape.Mixed:
			return TextEffectPreset.Mixed;
		case MsoPresetTextEffectShape.PlainText:
			return TextEffectPreset.TextPlainText;
		case MsoPresetTextEffectShape.RingInside:
			return TextEffectPreset.TextRingInside;
		case MsoPresetTextEffectShape.RingOutside:
			return TextEffectPreset.TextRingOutside;
		case MsoPresetTextEffectShape.SlantDown:
			return TextEffectPreset.TextSlantDown;
		case MsoPresetTextEffectShape.SlantUp:
			return TextEffectPreset.TextSlantUp;
		case MsoPresetTextEffectShape.Stop:
			return TextEffectPreset.TextStop;
		case MsoPresetTextEffectShape.TriangleDown:
			return TextEffectPreset.TextTriangleInverted;
		case MsoPresetTextEffectShape.TriangleUp:
			return TextEffectPreset.TextTriangle;
		case MsoPresetTextEffectShape.Wave1:
			return TextEffectPreset.TextWave1;
		case MsoPresetTextEffectShape.Wave2:
			return TextEffectPreset.TextWave2;
		default:
			return TextEffectPreset.TextArchDownCurve;
		}
	}

	/// <summary>
	/// Copies each anchor value read from cejj() into a GeometryRecord stored on options.
	/// </summary>
	private static void ApplyGeometryRecord(Shape shape, ShapeOptions2 options)
	{
		CommentAnchor anchor = shape.cejj();
		GeometryRecord record = new GeometryRecord();
		record.axtz(anchor.rzi());
		record.axua(anchor.rzk());
		record.axtz(anchor.rzj());
		record.axtz(anchor.rzz());
		record.axua(anchor.saa());
		record.axua(anchor.rzm());
		record.axub(anchor.rzn());
		record.axul(anchor.rzx());
		record.axum(anchor.rzy());
		record.axtz(anchor.rzl());
		record.axui(anchor.rzu());
		record.axuj(anchor.rzv());
		record.axue(anchor.rzq());
		record.axug(anchor.rzs());
		record.axuf(anchor.rzr());
		record.axuh(anchor.rzt());
		record.axuc(anchor.rzo());
		record.axud(anchor.rzp());
		record.axuk(anchor.rzw());
		options.xbq(record);
	}

	/// <summary>
	/// Turns one text slice into TextRun2 objects appended to xcy(). With TextOptions and several
	/// axpu segments, it adds one run per segment and returns before bullet handling. Otherwise it
	/// updates bullet state, may add a bullet run, and splits the text by direction. If the split
	/// yields nothing, one run holds the whole text.
	/// </summary>
	public static void AddTextRuns(string text, Aspose.Cells.FontSetting setting, Aspose.Cells.Font font, ImageOrPrintOptions imageOptions, ShapeOptions2 options, Shape shape, ShapeFormatMapper formatMapper, TextStyleState state)
	{
		Aspose.Cells.Drawing.Texts.TextOptions textOptions = null;
		if (font is Aspose.Cells.Drawing.Texts.TextOptions)
		{
			textOptions = (Aspose.Cells.Drawing.Texts.TextOptions)font;
		}
		System.Drawing.Font drawingFont = DrawingUtils.ResolveFont(text, font, imageOptions, null);
		options.xbq(System.Drawing.Color.FromArgb(font.Color.ToArgb()));
		SolidPen pen = CellGeometryHelpers.GetBaselineOffset(font);
		if (textOptions != null)
		{
			ArrayList arrayList = FontScale.axpu(text);
			Regex pattern = new Regex(StringTable.xjd(-301179595));
			// A single segment only adjusts drawingFont and then falls through to bullet handling
			// and the normal run path.
			if (arrayList.Count == 1)
			{
				bool flag = pattern.IsMatch(text);
				if (flag)
				{
					drawingFont = new System.Drawing.Font(DrawingUtils.GetFontFamilyName(font), drawingFont.Size, drawingFont.Style);
				}
				else if (textOptions != null && !flag)
				{
					TypedItemCollection fontLabels = textOptions.cett();
					if (fontLabels.Count == 1 && fontLabels[0].wcd() == AutoNumberScheme.Symbol)
					{
						string fontName = DrawingUtils.ResolveFontNameFromOptions(options.xec().cisw().axlx, font);
						if (fontName == null)
						{
							Aspose.Cells.Font fontCopy = CreateFontCopy(options.xec().Worksheets, font);
							drawingFont = DrawingUtils.ResolveFont(text, fontCopy, imageOptions, null);
						}
						else
						{
							drawingFont = new System.Drawing.Font(fontName, drawingFont.Size, drawingFont.Style);
						}
					}
				}
			}
			else if (arrayList.Count > 1)
			{
				for (int i = 0; i < arrayList.Count; i++)
				{
					string segment = (string)arrayList[i];
					bool flag2 = pattern.IsMatch(segment);
					System.Drawing.Font segmentFont = drawingFont;
					if (flag2)
					{
						segmentFont = new System.Drawing.Font(DrawingUtils.GetFontFamilyName(font), drawingFont.Size, drawingFont.Style);
					}
					else if (textOptions != null && textOptions.cett().Count > 0)
					{
						string[] array = DrawingUtils.GetFontLabels(textOptions.cett());
						string otherName = array[1];
						string latinName = array[0];
						if (latinName != null)
						{
							if (otherName == null)
							{
								otherName = DrawingUtils.ResolveFontNameFromOptions(options.xec().cisw().axlx, font);
								if (otherName == null)
								{
									Aspose.Cells.Font fontCopy2 = CreateFontCopy(options.xec().Worksheets, font);
									segmentFont = DrawingUtils.ResolveFont(segment, fontCopy2, imageOptions, null);
								}
								else
								{
									segmentFont = new System.Drawing.Font(otherName, drawingFont.Size, drawingFont.Style);
								}
							}
							else if (otherName != latinName)
							{
								Aspose.Cells.Font fontCopy3 = CreateFontCopy(options.xec().Worksheets, font);
								fontCopy3.Name = otherName;
								segmentFont = DrawingUtils.ResolveFont(segment, fontCopy3, imageOptions, null);
							}
						}
					}
					TextRun2 segmentRun = new TextRun2(segment, segmentFont, System.Drawing.Color.FromArgb(255, font.Color), pen, TextRunKind.Text, setting.cfgc());
					segmentRun.bjak = formatMapper;
					ApplyRunSettings(segmentRun, setting);
					if (textOptions != null)
					{
						segmentRun.bjal(textOptions.Spacing);
					}
					options.xcy().Add(segmentRun);
				}
				return;
			}
		}
		// state.Position.X holds the level from cfga().ceuy(), and Position.Y saves the counter.
		// At the same level the counter is saved. At a deeper level, position, scheme and bullet
		// are pushed and numbering restarts at 0. At a shallower level, saved states are popped
		// until the level is not deeper or none are left.
		Aspose.Cells.Drawing.Texts.Bullet bullet = setting.cfgm();
		if (bullet != null)
		{
			if (state.Position.X == setting.cfga().ceuy())
			{
				state.Position.Y = state.Level;
			}
			else if (state.Position.X < setting.cfga().ceuy())
			{
				state.Position.Y = state.Level;
				state.SavedStates.Push(state.Position);
				state.SavedPositions.Push(state.Scheme);
				state.SavedBullets.Push(state.Bullet);
				state.Position = new Point(setting.cfga().ceuy(), 0);
				state.Level = state.Position.Y;
				state.Scheme = Aspose.Cells.Drawing.Texts.TextAutonumberScheme.None;
				state.Bullet = null;
			}
			while (state.Position.X > setting.cfga().ceuy() && state.SavedStates.Count > 0)
			{
				state.Position = (Point)state.SavedStates.Pop();
				state.Level = state.Position.Y;
				state.Scheme = (Aspose.Cells.Drawing.Texts.TextAutonumberScheme)state.SavedPositions.Pop();
				state.Bullet = (Aspose.Cells.Drawing.Texts.Bullet)state.SavedBullets.Pop();
			}
			// For auto-numbered bullets, a counter of 0 adopts the bullet's scheme, and a bullet
			// whose scheme differs from the current one resets the counter to 0 and adopts its
			// scheme.
			if (bullet.Type == Aspose.Cells.Drawing.Texts.BulletType.AutoNumbered)
			{
				Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue autoNumberedBulletValue = (Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue)bullet.BulletValue;
				if (state.Level == 0)
				{
					state.Scheme = autoNumberedBulletValue.AutonumberScheme;
				}
				if (autoNumberedBulletValue.AutonumberScheme != state.Scheme)
				{
					state.Level = 0;
					state.Scheme = autoNumberedBulletValue.AutonumberScheme;
				}
			}
		}
		// A bullet run is added only when ceqg() is true and the text is neither empty nor a
		// specific string-table value. When a non-empty bullet string was added, the text gets a
		// string-table prefix. state.Bullet is updated whenever this branch runs, even if
		// GetBulletText returned nothing.
		if (bullet != null && bullet.ceqg() && text != StringTable.xjd(-301373166) && text != string.Empty)
		{
			string bulletText = GetBulletText(state, bullet);
			if (!string.IsNullOrEmpty(bulletText))
			{
				System.Drawing.Font bulletFont = drawingFont;
				// A bullet with its own ceqd() font uses that family at the text size, with italic
				// removed for character bullets. Its colour is the text colour unless
				// ceqe().bfas() is false, in which case the bullet's own colour is resolved
				// against the workbook.
				if (bullet.ceqd() != null)
				{
					System.Drawing.FontStyle fontStyle = drawingFont.Style;
					if (bullet.Type == Aspose.Cells.Drawing.Texts.BulletType.Character)
					{
						fontStyle &= (~System.Drawing.FontStyle.Italic);
					}
					bulletFont = new System.Drawing.Font(DrawingUtils.ResolveFontName(bullet.ceqd(), shape.ceil().axlx), drawingFont.Size, fontStyle);
				}
				System.Drawing.Color color = System.Drawing.Color.FromArgb(255, font.Color);
				if (!bullet.ceqe().bfas())
				{
					color = System.Drawing.Color.FromArgb(255, bullet.ceqe().bfar(options.xec()));
				}
				TextRun2 bulletRun = new TextRun2(bulletText, bulletFont, color, pen, TextRunKind.Text, setting.cfgc());
				// Bullet runs get no format mapper and, when cfgm() is present, carry a copy of
				// the bullet through bjax().ceqc.
				bulletRun.bjak = null;
				if (setting.cfgm() != null)
				{
					bulletRun.bjal(true);
					bulletRun.bjax().ceqc(setting.cfgm(), (CopyOptions)null);
				}
				ApplyRunSettings(bulletRun, setting);
				if (textOptions != null)
				{
					bulletRun.bjal(textOptions.Spacing);
				}
				options.xcy().Add(bulletRun);
				if (!string.IsNullOrEmpty(text))
				{
					text = StringTable.xjd(-301352415) + text;
				}
			}
			state.Bullet = bullet;
		}
		// The split uses setting.Font, while every piece is drawn with drawingFont, the opaque
		// text colour and the pen.
		ArrayList arrayList2 = DrawingUtils.SplitTextRuns(text, shape.TextDirection, setting.Font, false);
		TextRenderer renderer = new TextRenderer();
		DrawingUtils.DrawTextRuns(arrayList2, (IThemeCollection)renderer, drawingFont, System.Drawing.Color.FromArgb(255, font.Color), (IRenderOptions)pen);
		// When the split yields pieces, one run per piece gets the setting's run settings and
		// spacing; the single-run fallback below runs only for an empty split.
		if (arrayList2.Count > 0)
		{
			for (int j = 0; j < arrayList2.Count; j++)
			{
				TextRun2 splitRun = new TextRun2(renderer[j].brle(), renderer[j].brlf(), renderer[j].brlg(), renderer[j].brlh(), TextRunKind.Text, setting.cfgc());
				splitRun.bjak = formatMapper;
				ApplyRunSettings(splitRun, setting);
				if (textOptions != null)
				{
					splitRun.bjal(textOptions.Spacing);
				}
				options.xcy().Add(splitRun);
			}
			return;
		}
		TextRun2 run = new TextRun2(text, drawingFont, System.Drawing.Color.FromArgb(255, font.Color), pen, TextRunKind.Text, setting.cfgc());
		run.bjak = formatMapper;
		ApplyRunSettings(run, setting);
		if (textOptions != null)
		{
			run.bjal(textOptions.Spacing);
		}
		options.xcy().Add(run);
	}

	/// <summary>
	/// Splits text around regex matches. Each match is added with the string-table marker in front,
	/// and text between matches is added unchanged. Trailing text is added only after at least one
	/// match, so text with no match yields an empty list. If the pattern matched only "12" in
	/// "ab12cd", the result is "ab", marker + "12", "cd".
	/// </summary>
	public static ArrayList SplitByPattern(string text, string pattern)
	{
		Regex regex = new Regex(pattern);
		ArrayList parts = new ArrayList();
		int length = text.Length;
		int position = 0;
		while (position < length)
		{
			Match match = regex.Match(text, position);
			if (match.Success)
			{
				if (position != match.Index)
				{
					parts.Add(text.Substring(position, match.Index - position));
				}
				parts.Add(StringTable.xjd(-300958784) + match.Value);
				position = match.Index + match.Length;
			}
			else
			{
				if (position > 0)
				{
					parts.Add(text.Substring(position));
				}
				break;
			}
		}
		return parts;
	}

	/// <summary>
	/// Creates a new font for worksheets, copies source into it with cetl, then restores the new
	/// font's own default name. Callers get source's formatting under that name and set Name
	/// themselves when needed.
	/// </summary>
	private static Aspose.Cells.Font CreateFontCopy(WorksheetCollection worksheets, Aspose.Cells.Font source)
	{
		Aspose.Cells.Font font = new Aspose.Cells.Font(worksheets, null, false);
		string name = font.Name;
		font.cetl(source, (CopyOptions)null);
		font.Name = name;
		return font;
	}

	/// <summary>
	/// Character bullets return ceqf(). For auto-numbered bullets, the same StartAt as the previous
	/// bullet increments Level. Otherwise StartAt above 1 restarts Level at StartAt, StartAt 1
	/// restarts at 1, and any other StartAt gives 0 and leaves Level alone. Three bullets with
	/// StartAt 3 give 3, 4, 5.
	/// </summary>
	private static string GetBulletText(TextStyleState state, Aspose.Cells.Drawing.Texts.Bullet bullet)
	{
		Aspose.Cells.Drawing.Texts.BulletType type = bullet.Type;
		switch (type)
		{
		case Aspose.Cells.Drawing.Texts.BulletType.Character:
			return bullet.ceqf();
		case Aspose.Cells.Drawing.Texts.BulletType.AutoNumbered:
		{
			Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue previousValue = null;
			if (state.Bullet != null)
			{
				previousValue = (state.Bullet.BulletValue as Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue);
			}
			int num = 0;
			Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue bulletValue = (Aspose.Cells.Drawing.Texts.AutoNumberedBulletValue)bullet.BulletValue;
			if (previousValue != null && previousValue.StartAt == bulletValue.StartAt)
			{
				num = ++state.Level;
			}
			else if (bulletValue.StartAt > 1)
			{
				num = (state.Level = bulletValue.StartAt);
			}
			else if (bulletValue.StartAt == 1)
			{
				num = (state.Level = 1);
			}
			// The number gets string-table affixes chosen by scheme. Alpha and roman forms come
			// from ToAlphaNumber and ToRomanNumber, upper-cased for the Uc schemes; arabic forms
			// come from NumberFormatter.aped. Unlisted schemes give an empty bullet.
			switch (bulletValue.AutonumberScheme)
			{
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenBoth:
				return StringTable.xjd(-301355190) + ToAlphaNumber(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcParenR:
				return ToAlphaNumber(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaLcPeriod:
				return ToAlphaNumber(num) + StringTable.xjd(-301356944);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenBoth:
				return StringTable.xjd(-301355190) + ToAlphaNumber(num).ToUpper() + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcParenR:
				return ToAlphaNumber(num).ToUpper() + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.AlphaUcPeriod:
				return ToAlphaNumber(num).ToUpper() + StringTable.xjd(-301356944);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenBoth:
				return StringTable.xjd(-301355190) + NumberFormatter.aped(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicParenR:
				return NumberFormatter.aped(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPeriod:
				return NumberFormatter.aped(num) + StringTable.xjd(-301356944);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.ArabicPlain:
				return NumberFormatter.aped(num) + StringTable.xjd(-301353964);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenBoth:
				return StringTable.xjd(-301355190) + ToRomanNumber(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcParenR:
				return ToRomanNumber(num) + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanLcPeriod:
				return ToRomanNumber(num) + StringTable.xjd(-301356944);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenBoth:
				return StringTable.xjd(-301355190) + ToRomanNumber(num).ToUpper() + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcParenR:
				return ToRomanNumber(num).ToUpper() + StringTable.xjd(-301355198);
			case Aspose.Cells.Drawing.Texts.TextAutonumberScheme.RomanUcPeriod:
				return ToRomanNumber(num).ToUpper() + StringTable.xjd(-301356944);
			default:
				return string.Empty;
			}
		}
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Letters repeat instead of carrying: 1 gives "a", 26 gives "z", 27 gives "aa", 28 gives "bb",
	/// 52 gives "zz" and 53 gives "aaa".
	/// </summary>
	private static string ToAlphaNumber(int number)
	{
		int num = number % 26;
		if (num == 0)
		{
			num = 26;
		}
		int num2 = (number - 1) / 26 + 1;
		string text = string.Empty;
		char ch = (char)(96 + num);
		for (int i = 0; i < num2; i++)
		{
			text += ch.ToString();
		}
		return text;
	}

	/// <summary>
	/// Builds the numeral from string-table pieces: the ones digit, number % 10, picks an entry,
	/// and the tens range picks a prefix.
	/// </summary>
	private static string ToRomanNumber(int number)
	{
		int num = number % 10;
		string text = string.Empty;
		switch (num)
		{
		case 1:
			text = StringTable.xjd(-301453147);
			break;
		case 2:
			text = StringTable.xjd(-301454887);
			break;
		case 3:
			text = StringTable.xjd(-300958916);
			break;
		case 4:
			text = StringTable.xjd(-300958934);
			break;
		case 5:
			text = StringTable.xjd(-301452720);
			break;
		case 6:
			text = StringTable.xjd(-301410955);
			break;
		case 7:
			text = StringTable.xjd(-300958943);
			break;
		case 8:
			text = StringTable.xjd(-300958945);
			break;
		case 9:
			text = StringTable.xjd(-300964830);
			break;
		case 10:
			text = StringTable.xjd(-301208323);
			break;
		}
		// Up to 10 only the ones entry is used. 11 to 20, 21 to 30 and 40 to 49 each add one fixed
		// prefix, and 50 and above give an empty string.
		if (number <= 10)
		{
			return text;
		}
		if (number <= 20)
		{
			return StringTable.xjd(-301208323) + text;
		}
		if (number <= 30)
		{
			return StringTable.xjd(-300958956) + text;
		}
		// 31–39 combine the two lower tens prefixes with the ones digit.
		if (number < 40)
		{
			return StringTable.xjd(-300958956) + StringTable.xjd(-301208323) + text;
		}
		if (number <= 49)
		{
			return StringTable.xjd(-301090152) + text;
		}
		return string.Empty;
	}

	/// <summary>
	/// Adds one equation run, or two, for each paragraph in the list, in list order.
	/// </summary>
	private static void AddEquations(ArrayList equations, ShapeOptions2 options)
	{
		for (int i = 0; i < equations.Count; i++)
		{
			AddEquation((Aspose.Cells.Drawing.Equations.EquationNodeParagraph)equations[i], options);
		}
	}

	/// <summary>
	/// An equation becomes an empty-text run carrying the equation through bjal, centred unless its
	/// justification is Left or Right. When the equation's slice of the shape text equals a
	/// specific string-table value, a second Placeholder run is added with that text and a 1-point
	/// font of a string-table family.
	/// </summary>
	private static void AddEquation(Aspose.Cells.Drawing.Equations.EquationNodeParagraph equation, ShapeOptions2 options)
	{
		System.Drawing.Font drawingFont = DrawingUtils.ResolveFont(string.Empty, equation.Font, null, null);
		options.xbq(System.Drawing.Color.FromArgb(255, equation.Font.Color));
		SolidPen pen = CellGeometryHelpers.GetBaselineOffset(equation.Font);
		TextAlignmentType alignment = TextAlignmentType.Center;
		if (equation.Justification == EquationHorizontalJustificationType.Left)
		{
			alignment = TextAlignmentType.Left;
		}
		else if (equation.Justification == EquationHorizontalJustificationType.Right)
		{
			alignment = TextAlignmentType.Right;
		}
		TextRun2 run = new TextRun2(string.Empty, drawingFont, System.Drawing.Color.FromArgb(255, equation.Font.Color), pen, TextRunKind.Text, alignment);
		run.bjal(equation);
		options.xcy().Add(run);
		string text = string.Empty;
		if (equation.StartIndex + equation.Length <= options.xcx().Length)
		{
			text = options.xcx().Substring(equation.StartIndex, equation.Length);
		}
		if (text == StringTable.xjd(-301373166))
		{
			drawingFont = new System.Drawing.Font(StringTable.xjd(-300965483), 1f);
			run = new TextRun2(text, drawingFont, System.Drawing.Color.FromArgb(255, equation.Font.Color), pen, TextRunKind.Placeholder, alignment);
			options.xcy().Add(run);
		}
	}

	/// <summary>
	/// Copies a setting onto a run: the three spacing values from cfgj, cfgh and cfgi when present,
	/// then cfgk and cfgl, and paragraph flags from cfga(). LegacyFontSetting runs get bizs set.
	/// </summary>
	private static void ApplyRunSettings(TextRun2 run, Aspose.Cells.FontSetting setting)
	{
		run.bjal(setting.cfgb(false));
		LineSpacing spacing = setting.cfgj();
		if (spacing != null)
		{
			run.bjbf().CopyFrom(spacing);
		}
		spacing = setting.cfgh();
		if (spacing != null)
		{
			run.bjbb().CopyFrom(spacing);
		}
		spacing = setting.cfgi();
		if (spacing != null)
		{
			run.bjbd().CopyFrom(spacing);
		}
		// When bjbf spacing is non-zero and bjaq().Clipped() is true, the text is upper-cased, the
		// font shrunk to 80% and the spacing scaled. spaceValue 10 becomes 8, and an empty bjbd
		// spacing then takes half of that, 4, with the same sizeType.
		if (run.bjbf().spaceValue != 0 && run.bjaq().Clipped())
		{
			run.bjal(run.bjam().ToUpper());
			run.bjal(new System.Drawing.Font(run.bjan().FontFamily, run.bjan().Size * 0.8f, run.bjan().Style, run.bjan().Unit));
			spacing = run.bjbf();
			spacing.spaceValue = (int)((float)spacing.spaceValue * 0.8f);
			run.bjbf().CopyFrom(spacing);
			if (run.bjbd().spaceValue == 0)
			{
				spacing = run.bjbd();
				spacing.spaceValue = run.bjbf().spaceValue / 2;
				spacing.sizeType = run.bjbf().sizeType;
				run.bjbd().CopyFrom(spacing);
			}
		}
		run.bjam(setting.cfgk());
		run.bjan(setting.cfgl());
		if (setting.cfga() != null)
		{
			run.bizr = setting.cfga().ceue;
			run.bizx = setting.cfga().IsHangingPunctuation;
			run.bizy = setting.cfga().IsEastAsianLineBreak;
			run.bizz = setting.cfga().IsLatinLineBreak;
		}
		if (setting is LegacyFontSetting)
		{
			run.bizs = true;
		}
	}

	/// <summary>
	/// Compares name, size, bold, italic, strikeout and underline; a null font and a non-null one
	/// are unequal.
	/// </summary>
	private static bool FontsEqual(System.Drawing.Font first, System.Drawing.Font second)
	{
		if (first == null && second != null)
		{
			return false;
		}
		if (second == null && first != null)
		{
			return false;
		}
		if (first.Name != second.Name)
		{
			return false;
		}
		if (first.Size != second.Size)
		{
			return false;
		}
		if (first.Bold != second.Bold)
		{
			return false;
		}
		if (first.Italic != second.Italic)
		{
			return false;
		}
		if (first.Strikeout != second.Strikeout)
		{
			return false;
		}
		if (first.Underline != second.Underline)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A font counts as special when a subscript or superscript has a non-zero ScriptOffset, any
	/// caps type is set, or heights are normalised. One such setting after the first makes
	/// ApplyText keep per-run fonts.
	/// </summary>
	private static bool HasSpecialLayout(Aspose.Cells.Font font)
	{
		if ((font.IsSubscript || font.IsSuperscript) && font.ScriptOffset != 0.0)
		{
			return true;
		}
		if (font.CapsType != TextCapsType.None)
		{
			return true;
		}
		if (font.IsNormalizeHeights)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores the comment's column and row and the shape's upper-left column and row through xbu,
	/// xbv, xbr and xbs.
	/// </summary>
	private static void ApplyCommentPosition(CommentShape commentShape, ShapeOptions2 options)
	{
		options.xbu(commentShape.Comment.Column);
		options.xbv(commentShape.Comment.Row);
		options.xbr(commentShape.UpperLeftColumn);
		options.xbs(commentShape.UpperLeftRow);
	}
}
