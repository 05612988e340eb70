/*
 * Collects content-stream operator objects in one ordered list and, on CreateLayer, serializes
 * them, Flate-encodes the bytes and writes them into a stream reached through the parent object.
 * Each builder facet returned by the Get accessors is this same instance, so calls made through
 * any facet append to the shared list in call order. Text methods split their input on CR and LF
 * and encode each line. Unless a text block is already open, they wrap the output in begin/end
 * text operators, and textBlockOpen tracks that state. Color methods are gated by allowColors, and
 * AddRange hands out operators appended since its previous call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

internal sealed class ContentBuilder : INode, IGraphicsFactory, IPathBuilder6, IMatrixBuilder, IPathBuilder, IPathBuilder7, IStyleBuilder, IImageStreamSource, IPathBuilder8, INodeCollection
{
	private IPdfObject parent;

	private IResourceDictionary style;

	/// <summary>
	/// True after ClosePath appends BeginTextOperator, and false again after Stroke or CreateLayer.
	/// ClosePath throws while it is true, so a second begin-text cannot be emitted inside an open
	/// block.
	/// </summary>
	private bool textBlockOpen;

	/// <summary>
	/// Becomes false only through the three-argument constructor. After that, every color setter
	/// throws before appending anything. Path, text and state operators are not affected.
	/// </summary>
	private readonly bool allowColors = true;

	/// <summary>
	/// Pending operators in emission order. CreateLayer clears the list after writing, so the next
	/// CreateLayer serializes only operators added afterwards.
	/// </summary>
	private readonly List<IReadableStream> operators = new List<IReadableStream>();

	/// <summary>
	/// Index of the last operator already handed out by AddRange. The starting value of -1 makes
	/// the first AddRange begin at index 0.
	/// </summary>
	private int lastCollectedIndex = -1;

	/// <summary>
	/// When the page contents have no parent yet, an empty Flate-filtered stream is created,
	/// wrapped in a content stream and a list node under the table's next object id, and installed.
	/// This means the builder always has a parent to write into.
	/// </summary>
	public ContentBuilder(PageDictionary page)
	{
		if (page.GetContents().GetParent() == null)
		{
			IStreamTransform filter = ObjectRegistry.GetFilter(NullMarker.FlateDecode);
			IDictionaryNode dictionary = PdfObjectFactory.CreateDictionary(page, null);
			IStreamArchive archive = PdfObjectFactory.CreateStream(filter, dictionary, new byte[0]);
			ICompositeList contents = PdfObjectFactory.CreateContentStream(page, archive);
			IListNode node = PdfObjectFactory.CreateListNode(page, page.XrefTable().NextObjectId(), 0, contents);
			page.GetContents().SetContentNode(node);
		}
		SetParent(page.GetContents().GetParent());
		SetStyle(page.GetContents().GetStyle());
	}

	/// <summary>
	/// Uses the given contents and resources as they are, with colors allowed.
	/// </summary>
	public ContentBuilder(ICompositeList contents, IResourceDictionary resources)
	{
		SetStyle(resources);
		SetParent(contents);
	}

	public ContentBuilder(ICompositeList contents, IResourceDictionary resources, bool disableColors)
	{
		SetStyle(resources);
		SetParent(contents);
		allowColors = !disableColors;
	}

	public List<IReadableStream> GetChildren()
	{
		return operators;
	}

	public IResourceDictionary GetStyle()
	{
		return style;
	}

	public void SetStyle(IResourceDictionary value)
	{
		style = value;
	}

	public IPdfObject GetParent()
	{
		return parent;
	}

	public void SetParent(IPdfObject value)
	{
		parent = value;
	}

	public IPathBuilder6 GetCanvas()
	{
		return this;
	}

	public IMatrixBuilder GetCursor()
	{
		return this;
	}

	public IPathBuilder GetContext()
	{
		return this;
	}

	public IPathBuilder7 GetStateBuilder()
	{
		return this;
	}

	public IStyleBuilder GetPen()
	{
		return this;
	}

	public IImageStreamSource GetFont()
	{
		return this;
	}

	public IPathBuilder8 GetFormat()
	{
		return this;
	}

	INode IGraphicsFactory.GetLayer()
	{
		return this;
	}

	/// <summary>
	/// With tryToOptimize set and a non-empty list, the operators are wrapped in save/restore
	/// unless the first already reports HasPending and the last reports IsClosing. An empty list is
	/// never wrapped. If the parent has neither a rect list nor a stream, the encoded bytes go
	/// nowhere, but the operators are still cleared.
	/// </summary>
	public INode CreateLayer(bool tryToOptimize = true)
	{
		if (tryToOptimize && operators.Count > 0 && (!operators[0].HasPending() || !operators[operators.Count - 1].IsClosing()))
		{
			operators.Insert(0, new SaveStateOperator());
			operators.Add(new RestoreStateOperator());
		}
		MemoryStream memoryStream = new MemoryStream();
		using (ContentWriter writer = PdfObjectFactory.CreateWriter(memoryStream))
		{
			// The stream is newly created, so seeking to its end leaves the writer at position 0.
			writer.Seek(0L, SeekOrigin.End);
			foreach (IReadableStream item in operators)
			{
				item.WriteRecord(writer);
			}
		}
		IStreamTransform filter = ObjectRegistry.GetFilter(NullMarker.FlateDecode);
		memoryStream.Seek(0L, SeekOrigin.Begin);
		// The serialized operators are Flate-encoded here, and the stream archive receives these
		// already-encoded bytes together with the Flate filter.
		byte[] array = TransformFactory.Create(NullMarker.FlateDecode).Encode(memoryStream.ToArray());
		memoryStream.Dispose();
		if (GetParent().GetRect() != null)
		{
			IObjectList list = GetParent().GetRect();
			// The content reached through the last entry of the rect list is the target, so the
			// bytes go into the last of the parent's content streams.
			ICompositeList contents = (ICompositeList)list[list.GetCount() - 1].GetDefaultColorSpace().GetNext();
			contents.GetItems2().Write(filter, contents.GetItems2().GetDictionary(), new MemoryStream(array));
			contents.GetItems2().Dispose();
		}
		else if (GetParent().GetStream() != null)
		{
			IStreamArchive archive = GetParent().GetStream().GetItems2();
			archive.Write(filter, archive.GetDictionary(), new MemoryStream(array));
			archive.Dispose();
		}
		// After this the builder starts from an empty sequence with no open text block, so
		// ClosePath may be called again.
		operators.Clear();
		textBlockOpen = false;
		return this;
	}

	/// <summary>
	/// Discards pending operators, adopts the given list, and writes it at once with optimization
	/// on, so the result may gain a save/restore pair.
	/// </summary>
	public INode ReplaceContent(List<IReadableStream> newOperators)
	{
		operators.Clear();
		operators.AddRange(newOperators);
		CreateLayer();
		return this;
	}

	/// <summary>
	/// Emits begin-image, the inline image header, and then the image data. The data is
	/// Flate-encoded here, so callers pass raw samples.
	/// </summary>
	public IImageStreamSource AddImage(int width, int height, IImageData colorSpace, int bitsPerComponent, byte[] data)
	{
		operators.Add(new BeginImageOperator());
		operators.Add(new InlineImage(width, height, colorSpace, bitsPerComponent));
		operators.Add(new PageRenderer2(TransformFactory.Create(NullMarker.FlateDecode).Encode(data)));
		return this;
	}

	public IStyleBuilder WithName(string expr)
	{
		operators.Add(new PaintXObjectOperator(expr));
		return this;
	}

	/// <summary>
	/// Saves state, concatenates a translation [1 0 0 1 tx ty] and then a scale [hscale 0 0 leading
	/// 0 0], paints the named object and restores state. Because the scale is concatenated after
	/// the translation, it acts in the translated space. With tx=100, ty=50, hscale=2 and
	/// leading=3, the object point (1,1) lands at (102,53).
	/// </summary>
	public IStyleBuilder PlaceObject(string expr, int tx, int ty, int hscale, int leading)
	{
		GetStateBuilder().Close();
		CurveTo(1.0, 0.0, 0.0, 1.0, tx, ty);
		CurveTo(hscale, 0.0, 0.0, leading, 0.0, 0.0);
		WithName(expr);
		GetStateBuilder().Reset();
		return this;
	}

	/// <summary>
	/// Same sequence as the int overload, with the floats widened to double.
	/// </summary>
	public IStyleBuilder PlaceObject(string expr, float tx, float ty, float hscale, float leading)
	{
		GetStateBuilder().Close();
		CurveTo(1.0, 0.0, 0.0, 1.0, tx, ty);
		CurveTo(hscale, 0.0, 0.0, leading, 0.0, 0.0);
		WithName(expr);
		GetStateBuilder().Reset();
		return this;
	}

	/// <summary>
	/// Opens a text block by appending BeginTextOperator, and throws when one is already open.
	/// </summary>
	public IPathBuilder6 ClosePath()
	{
		if (textBlockOpen)
		{
			throw new InvalidOperationException(StringDecoder.Decode(-1297314513));
		}
		textBlockOpen = true;
		operators.Add(new BeginTextOperator());
		return this;
	}

	/// <summary>
	/// Closes the text block without checking that one was open.
	/// </summary>
	public IPathBuilder6 Stroke()
	{
		textBlockOpen = false;
		operators.Add(new TextEndHandler());
		return this;
	}

	public IPathBuilder6 MoveTo(double x, double y)
	{
		operators.Add(new MoveTextOperator(x, y));
		return this;
	}

	public IPathBuilder6 LineTo(double x, double y)
	{
		operators.Add(new MoveTextSetLeadingOperator(x, y));
		return this;
	}

	public IPathBuilder6 Fill()
	{
		operators.Add(new NextLineOperator());
		return this;
	}

	public IPathBuilder6 CurveTo4(double x1, double y1, double x2, double y2, double x3, double y3)
	{
		operators.Add(new TextMatrixOperator(x1, y1, x2, y2, x3, y3));
		return this;
	}

	/// <summary>
	/// Uses a font size of 12.
	/// </summary>
	public IPathBuilder6 ShowText(string word, double x, double y, ITextFont font)
	{
		ShowText(word, x, y, font, 12.0);
		return this;
	}

	/// <summary>
	/// No font operator is emitted, so the text uses whatever font is current in the text state.
	/// Splitting on CR and LF separately turns "a\r\nb" into "a", "" and "b". WriteLines skips the
	/// empty entry, so "b" is shown on the next line.
	/// </summary>
	public IPathBuilder6 ShowText(string s, double x, double y)
	{
		string[] array = s.Split('\r', '\n');
		IBookmarkItem[] array2 = new IBookmarkItem[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = PdfObjectFactory.EncodeText(array[i], GetStyle());
		}
		if (!textBlockOpen)
		{
			ClosePath();
			WriteLines(x, y, array2);
			Stroke();
		}
		else
		{
			WriteLines(x, y, array2);
		}
		return this;
	}

	/// <summary>
	/// Registers the font in the resources to obtain its resource name. ShowEncodedLines then emits
	/// a font operator before the lines.
	/// </summary>
	public IPathBuilder6 ShowText(string word, double x, double y, ITextFont fontManager, double size)
	{
		INumericValue resourceName = PdfObjectFactory.CreateNumber(size);
		INamedValue font = GetStyle().RegisterFont(fontManager);
		string[] array = word.Split('\r', '\n');
		IBookmarkItem[] array2 = new IBookmarkItem[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = PdfObjectFactory.EncodeText(array[i], GetStyle());
		}
		ShowEncodedLines(x, y, font, resourceName, array2);
		return this;
	}

	/// <summary>
	/// Finds the font program by alias, then reuses its existing resource name or adds it. Each
	/// line is turned into a glyph item by name, and the lookup's result is stored whatever
	/// TryGetGlyphByName returns.
	/// </summary>
	public IPathBuilder6 ShowTextWithFont2(string word, double x, double y, string alias, double size)
	{
		IFontProgram fontProgram = GetStyle().XrefTable().GetFontCache().FindFont(alias);
		if (!GetStyle().TryGetFontName(fontProgram, out var font))
		{
			font = GetStyle().AddFontProgram(fontProgram);
		}
		string[] array = word.Split('\r', '\n');
		IBookmarkItem[] array2 = new IBookmarkItem[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			fontProgram.TryGetGlyphByName(array[i], out IBookmarkItem result, null);
			array2[i] = result;
		}
		ShowEncodedLines(x, y, font, PdfObjectFactory.CreateNumber(size), array2);
		return this;
	}

	/// <summary>
	/// A TextFontException from resolving or encoding falls back to ShowText, which emits no font
	/// operator and so uses the current font.
	/// </summary>
	public IPathBuilder6 ShowTextWithFont(string word, double x, double y, string alias, double size)
	{
		try
		{
			INumericValue resourceName = PdfObjectFactory.CreateNumber(size);
			IFontProgram fontProgram = GetStyle().XrefTable().GetFontCache().ResolveFont(alias);
			INamedValue font;
			if (!GetStyle().TryGetFontName(fontProgram, out font))
			{
				font = GetStyle().AddFontProgram(fontProgram);
			}
			string[] array = word.Split('\r', '\n');
			IBookmarkItem[] array2 = new IBookmarkItem[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = PdfObjectFactory.EncodeText(array[i], GetStyle(), false, ITextFlags.Standard);
			}
			ShowEncodedLines(x, y, font, resourceName, array2);
		}
		catch (TextFontException)
		{
			ShowText(word, x, y);
		}
		return this;
	}

	/// <summary>
	/// Like ShowTextWithFont2, except that the font program is passed in rather than looked up by
	/// alias.
	/// </summary>
	public IPathBuilder6 ShowTextWithProgram(string word, double x, double y, IFontProgram fontResource, double size)
	{
		INumericValue resourceName = PdfObjectFactory.CreateNumber(size);
		INamedValue font;
		if (!GetStyle().TryGetFontName(fontResource, out font))
		{
			font = GetStyle().AddFontProgram(fontResource);
		}
		string[] array = word.Split('\r', '\n');
		IBookmarkItem[] array2 = new IBookmarkItem[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			fontResource.TryGetGlyphByName(array[i], out IBookmarkItem result, null);
			array2[i] = result;
		}
		ShowEncodedLines(x, y, font, resourceName, array2);
		return this;
	}

	/// <summary>
	/// This setter and the six below each append exactly one text-state operator. The operator
	/// class decides which one: here it is character spacing, then word spacing, horizontal
	/// scaling, leading, font, render mode and rise.
	/// </summary>
	public IPathBuilder6 SetLineWidth(double charSpace)
	{
		operators.Add(new CharSpacingOperator(charSpace));
		return this;
	}

	public IPathBuilder6 SetMiterLimit(double val)
	{
		operators.Add(new WordSpacingOperator(val));
		return this;
	}

	public IPathBuilder6 SetFlatness(double val)
	{
		operators.Add(new HorizontalScaling(val));
		return this;
	}

	public IPathBuilder6 SetTextSpacing(double wordSpace)
	{
		operators.Add(new TextLeadingOperator(wordSpace));
		return this;
	}

	public IPathBuilder6 SetFont(string alias, double size)
	{
		operators.Add(new FontState(alias, size));
		return this;
	}

	public IPathBuilder6 SetTextRendering(TextRenderingMode mode)
	{
		operators.Add(new TextRenderModeOperator(mode));
		return this;
	}

	public IPathBuilder6 SetWordSpacing(double rate)
	{
		operators.Add(new TextRiseOperator(rate));
		return this;
	}

	/// <summary>
	/// Every listed kind appends a stroke color-space operator built from the raw data. Any other
	/// kind throws ArgumentOutOfRangeException.
	/// </summary>
	public IPathBuilder AppendLine(IImageData stroking)
	{
		EnsureColorsAllowed();
		switch (stroking.GetPalette())
		{
		case ColorSpaceKind.Separation:
		case ColorSpaceKind.DeviceN:
		case ColorSpaceKind.Pattern:
		case ColorSpaceKind.Indexed:
		case ColorSpaceKind.ICCBased:
		case ColorSpaceKind.Lab:
		case ColorSpaceKind.CalRGB:
		case ColorSpaceKind.CalGray:
		case ColorSpaceKind.DeviceCMYK:
		case ColorSpaceKind.DeviceRGB:
		case ColorSpaceKind.DeviceGray:
			operators.Add(new StrokeColorSpaceOperator(stroking.GetRawData()));
			return this;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Fill counterpart of AppendLine, with the same accepted kinds and the same exception.
	/// </summary>
	public IPathBuilder InsertLine(IImageData nonStroking)
	{
		EnsureColorsAllowed();
		switch (nonStroking.GetPalette())
		{
		case ColorSpaceKind.Separation:
		case ColorSpaceKind.DeviceN:
		case ColorSpaceKind.Pattern:
		case ColorSpaceKind.Indexed:
		case ColorSpaceKind.ICCBased:
		case ColorSpaceKind.Lab:
		case ColorSpaceKind.CalRGB:
		case ColorSpaceKind.CalGray:
		case ColorSpaceKind.DeviceCMYK:
		case ColorSpaceKind.DeviceRGB:
		case ColorSpaceKind.DeviceGray:
			operators.Add(new FillColorSpaceOperator(nonStroking.GetRawData()));
			return this;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// The stroke operator is chosen by color space. DeviceGray takes a single gray value.
	/// DeviceRGB through Indexed take the IColorValue value. Separation, DeviceN, Pattern and
	/// ICCBased take the child components. Other kinds throw.
	/// </summary>
	public IPathBuilder AppendCurve(IChildCollection stroking)
	{
		EnsureColorsAllowed();
		switch (stroking.GetContent())
		{
		case ColorSpaceKind.DeviceGray:
			operators.Add(new GrayStrokeOperand((stroking as IColorValue).GetValue()));
			break;
		case ColorSpaceKind.DeviceRGB:
		case ColorSpaceKind.DeviceCMYK:
		case ColorSpaceKind.CalGray:
		case ColorSpaceKind.CalRGB:
		case ColorSpaceKind.Lab:
		case ColorSpaceKind.Indexed:
			operators.Add(new StrokeColorOperator((stroking as IColorValue).GetValue()));
			break;
		default:
			throw new ArgumentOutOfRangeException();
		case ColorSpaceKind.Separation:
		case ColorSpaceKind.DeviceN:
		case ColorSpaceKind.Pattern:
		case ColorSpaceKind.ICCBased:
			operators.Add(new StrokeColorNOperator(stroking.GetChildren()));
			break;
		}
		return this;
	}

	/// <summary>
	/// Fill counterpart of AppendCurve. Unlike the stroke side, DeviceRGB through Indexed pass the
	/// child components to FillColorOperator.
	/// </summary>
	public IPathBuilder InsertCurve(IChildCollection nonStroking)
	{
		EnsureColorsAllowed();
		switch (nonStroking.GetContent())
		{
		case ColorSpaceKind.DeviceGray:
			operators.Add(new GrayOperand((nonStroking as IColorValue).GetValue()));
			break;
		case ColorSpaceKind.DeviceRGB:
		case ColorSpaceKind.DeviceCMYK:
		case ColorSpaceKind.CalGray:
		case ColorSpaceKind.CalRGB:
		case ColorSpaceKind.Lab:
		case ColorSpaceKind.Indexed:
			operators.Add(new FillColorOperator(nonStroking.GetChildren()));
			break;
		default:
			throw new ArgumentOutOfRangeException();
		case ColorSpaceKind.ICCBased:
		case ColorSpaceKind.Pattern:
		case ColorSpaceKind.Separation:
		case ColorSpaceKind.DeviceN:
			operators.Add(new FillColorNOperator(nonStroking.GetChildren()));
			break;
		}
		return this;
	}

	public IPathBuilder SetStrokeRgb(double r, double g, double b)
	{
		EnsureColorsAllowed();
		operators.Add(new StrokeRgbOperator(r, g, b));
		return this;
	}

	public IPathBuilder CubicRelativeTo(double r, double g, double b)
	{
		EnsureColorsAllowed();
		operators.Add(new FillRgbOperator(r, g, b));
		return this;
	}

	public IPathBuilder SetStrokeGray(double gray)
	{
		EnsureColorsAllowed();
		operators.Add(new GrayStrokeOperand(gray));
		return this;
	}

	public IPathBuilder SetGray(double gray)
	{
		EnsureColorsAllowed();
		operators.Add(new GrayOperand(gray));
		return this;
	}

	public IPathBuilder SetStrokeCmyk(double c, double m, double y, double k)
	{
		EnsureColorsAllowed();
		operators.Add(new StrokeCmykOperator(c, m, y, k));
		return this;
	}

	public IPathBuilder QuadRelativeTo(double c, double m, double y, double k)
	{
		EnsureColorsAllowed();
		operators.Add(new FillCmykOperator(c, m, y, k));
		return this;
	}

	/// <summary>
	/// Appends a rectangle. This and the path methods below each append one path-construction or
	/// path-painting operator, whatever their names suggest.
	/// </summary>
	public IMatrixBuilder WithBounds(double c, double m, double y, double k)
	{
		operators.Add(new RectangleOperator(c, m, y, k));
		return this;
	}

	public IMatrixBuilder WithOffset(double dx, double dy)
	{
		operators.Add(new MoveToOperator(dx, dy));
		return this;
	}

	public IMatrixBuilder WithScale(double x, double y)
	{
		operators.Add(new LineToOperator(x, y));
		return this;
	}

	public IMatrixBuilder WithAffine(double a, double b, double c, double d, double e, double f)
	{
		operators.Add(new CurveOperator(a, b, c, d, e, f));
		return this;
	}

	public IMatrixBuilder WithRotationBounds(double x1, double y1, double x3, double y3)
	{
		operators.Add(new CurveToFinalOperator(x1, y1, x3, y3));
		return this;
	}

	public IMatrixBuilder WithSkewBounds(double x2, double y2, double x3, double y3)
	{
		operators.Add(new CurveFromCurrentOperator(x2, y2, x3, y3));
		return this;
	}

	/// <summary>
	/// From here to Finish, each method appends one closing, painting or clipping operator and
	/// takes no operands.
	/// </summary>
	public IMatrixBuilder Begin()
	{
		operators.Add(new ClosePathOperator());
		return this;
	}

	public IMatrixBuilder Translate()
	{
		operators.Add(new StrokePathOperator());
		return this;
	}

	public IMatrixBuilder Rotate()
	{
		operators.Add(new CloseStrokePathOperator());
		return this;
	}

	public IMatrixBuilder Scale()
	{
		operators.Add(new FillPathOperator());
		return this;
	}

	public IMatrixBuilder Shear()
	{
		operators.Add(new FillEvenOddOperator());
		return this;
	}

	public IMatrixBuilder Invert()
	{
		operators.Add(new FillStrokeOperator());
		return this;
	}

	public IMatrixBuilder Multiply()
	{
		operators.Add(new FillStrokeEvenOddOperator());
		return this;
	}

	public IMatrixBuilder Identity()
	{
		operators.Add(new CloseFillStrokeOperator());
		return this;
	}

	public IMatrixBuilder Reverse()
	{
		operators.Add(new CloseFillStrokeEvenOddOperator());
		return this;
	}

	public IMatrixBuilder Normalize()
	{
		operators.Add(new EndPathOperator());
		return this;
	}

	public IMatrixBuilder Build()
	{
		operators.Add(new ClipOperator());
		return this;
	}

	public IMatrixBuilder Finish()
	{
		operators.Add(new ClipEvenOddOperator());
		return this;
	}

	/// <summary>
	/// Close and Reset append save and restore operators. Callers keep them balanced, as
	/// PlaceObject does.
	/// </summary>
	public IPathBuilder7 Close()
	{
		operators.Add(new SaveStateOperator());
		return this;
	}

	public IPathBuilder7 Reset()
	{
		operators.Add(new RestoreStateOperator());
		return this;
	}

	public IPathBuilder7 CurveTo(double a, double b, double c, double d, double e, double f)
	{
		operators.Add(new ConcatMatrixOperator(a, b, c, d, e, f));
		return this;
	}

	public IPathBuilder7 LineTo(double rise)
	{
		operators.Add(new LineWidthOperand(rise));
		return this;
	}

	public IPathBuilder7 SetFill(IDashPattern intent)
	{
		operators.Add(new LineCapOperand(intent));
		return this;
	}

	public IPathBuilder7 SetLineJoin(IRenderMode flatnessTolerance)
	{
		operators.Add(new LineJoinOperand(flatnessTolerance));
		return this;
	}

	public IPathBuilder7 SetWidth(double lineWidth)
	{
		operators.Add(new MiterLimitOperand(lineWidth));
		return this;
	}

	/// <summary>
	/// The dash operator also receives the resource dictionary.
	/// </summary>
	public IPathBuilder7 SetDash(double[] dashPhase, double phase)
	{
		operators.Add(new OperatorArguments(dashPhase, phase, style));
		return this;
	}

	public IPathBuilder7 AddTransform(IGraphicsState5 lineCapStyle)
	{
		operators.Add(new GraphicsStateOperator(lineCapStyle));
		return this;
	}

	public IPathBuilder7 RotateBy(double medLim)
	{
		operators.Add(new RealOperand(medLim));
		return this;
	}

	public IPathBuilder7 AppendText(string name)
	{
		operators.Add(new RenderingIntentOperator(name));
		return this;
	}

	/// <summary>
	/// The four methods below append marked-content begin, end, point and properties operators.
	/// </summary>
	public IPathBuilder8 SetFontRef(INamedValue font)
	{
		operators.Add(new BeginMarkedContentOperator(font));
		return this;
	}

	public IPathBuilder8 EndTextBlock()
	{
		operators.Add(new EndMarkedContentOperator());
		return this;
	}

	public IPathBuilder8 SetFontObject(INamedValue XObject)
	{
		operators.Add(new MarkedContentPointOperator(XObject));
		return this;
	}

	public IPathBuilder8 AddFont(INamedValue XObject, IDictionaryNode color)
	{
		operators.Add(new MarkedContentPropertiesOperator(XObject, color));
		return this;
	}

	/// <summary>
	/// Throws InvalidOperationException when colors are disabled. Every color setter calls it
	/// before appending, so nothing is added on failure.
	/// </summary>
	private void EnsureColorsAllowed()
	{
		if (!allowColors)
		{
			throw new InvalidOperationException(StringDecoder.Decode(-1297314534));
		}
	}

	/// <summary>
	/// A font operator is emitted on every call, even inside an already open block. When no block
	/// is open, the call becomes a self-contained begin/font/lines/end sequence.
	/// </summary>
	private void ShowEncodedLines(double x, double y, INamedValue font, INumericValue resourceName, IBookmarkItem[] encodedBytes)
	{
		if (!textBlockOpen)
		{
			ClosePath();
			SetFont(font.GetName(), resourceName.GetDouble());
			WriteLines(x, y, encodedBytes);
			Stroke();
		}
		else
		{
			SetFont(font.GetName(), resourceName.GetDouble());
			WriteLines(x, y, encodedBytes);
		}
	}

	/// <summary>
	/// The first line is positioned at (x,y) and shown even if it is empty. Later lines use
	/// next-line-show and are skipped when empty or starting with CR or LF. String.Split always
	/// returns at least one element, so index 0 exists.
	/// </summary>
	private void WriteLines(double x, double y, IBookmarkItem[] encodedBytes)
	{
		MoveTo(x, y);
		operators.Add(new ShowTextOperator(encodedBytes[0]));
		for (int i = 1; i < encodedBytes.Length; i++)
		{
			if (encodedBytes[i].Value() != string.Empty && encodedBytes[i].Value()[0] != '\r' && encodedBytes[i].Value()[0] != '\n')
			{
				operators.Add(new NextLineShowTextOperator(encodedBytes[i]));
			}
		}
		// Records a usage entry on the resources after the text operators have been added.
		PdfObjectFactory.RegisterUsage(GetStyle(), StringDecoder.Decode(-1297719555));
	}

	/// <summary>
	/// Hands this builder to the visitor.
	/// </summary>
	void INodeCollection.AddNode(IOperatorVisitor visitor)
	{
		visitor.Visit(this);
	}

	/// <summary>
	/// Copies the operators after lastCollectedIndex into the result, then sets the index to the
	/// last operator. With 5 operators and index -1, items 0 to 4 are copied and the index becomes
	/// 4. After 2 more are added, the next call copies items 5 and 6, and the index becomes 6.
	/// </summary>
	public void AddRange(List<IReadableStream> resultingContentStreamOperations)
	{
		int num = GetCount();
		for (int i = num + 1; i < operators.Count; i++)
		{
			resultingContentStreamOperations.Add(operators[i]);
		}
		SetCount(operators.Count - 1);
	}

	/// <summary>
	/// Delegates to AddRange, so it copies operators rather than removing them, and it advances the
	/// same index.
	/// </summary>
	public void RemoveRange(List<IReadableStream> resultingContentStreamOperations)
	{
		AddRange(resultingContentStreamOperations);
	}

	/// <summary>
	/// Returns the last collected index, not a count.
	/// </summary>
	public int GetCount()
	{
		return lastCollectedIndex;
	}

	public void SetCount(int value)
	{
		lastCollectedIndex = value;
	}
}
