/*
 * Turns a stream of operator objects into positioned text runs, underline segments, images and
 * canvas elements, and appends them to a render target. Contains is the entry point. While
 * recording is on (between MoveNext and Restart), operators are stored in the page cache.
 * Read-only chunk operators are decoded with fontEncoding and laid out line by line. Every other
 * operator calls back into this controller's public methods through Accept. Each finished element
 * is placed in forms and added by appendErrorParagraph, and SetLineWidth later hands the pending
 * contents to the host. The shared state is the geometry object gs, the current text position it
 * holds, the encoding and style chosen by fixFontName, and the current color state with its push
 * stack and numbered map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed partial class TextDocumentController : IGraphicsContext3, IStateMachine2
{
	private ScriptHostBase host;
	/// <summary>
	/// Encoding used to decode text that is written to the stream.
	/// </summary>
	private Encoding fontEncoding;
	private byte[] htmlContents;
	/// <summary>
	/// When true, text runs and positive character spacing also draw a horizontal line under the
	/// span they cover, via offset. Set by SetCompressed.
	/// </summary>
	private bool isOffsetTd;
	private ChartGroup lineCap;
	private IShape gs;
	private RenderState9 clipper;
	private RasterEncoder2 defaultTransformRenderer;
	private TurtleCanvas selector;
	private StreamSession hole;
	private FontCache textHandler;
	/// <summary>
	/// Key into somegraphicsstate used by TrimStack cases 2 and 6.
	/// </summary>
	private int currentGSNumber;
	/// <summary>
	/// Most recently built element; appendErrorParagraph adds it to renderTarget.
	/// </summary>
	private Node5 forms;
	/// <summary>
	/// Pending item that SetLineWidth dispatches to the host.
	/// </summary>
	private SizedItem contents;
	private StyledElement3 renderTarget;
	/// <summary>
	/// Open text block that later lines may be appended to; cleared by Flush and after any executed
	/// operator that is not a Placeholder.
	/// </summary>
	private TextBlock2 newTextPhrase;
	private bool isPath;
	private bool drawText;
	/// <summary>
	/// True between MoveNext and Restart; during that time Contains records operators into pen
	/// instead of running them.
	/// </summary>
	private bool isLogProcessing;
	private PageCache pen;
	private bool useTaggedContent;
	private int mediaType;
	private bool transform3d;
	private bool autoTransform;
	private TextRun2 tempDrawText = EditorDefaults.DefaultFont.Clone();
	private TextRun2 defaultDrawObject = EditorDefaults.DefaultFont.Clone();
	/// <summary>
	/// Indicator whether the text substitution font should be used.
	/// </summary>
	private bool fixFontName = true;
	private Encoding textEncoding = Encoding.GetEncoding(EditorDefaults.DefaultLabel);
	private Encoding ansiEncodingFontEncoding = Encoding.GetEncoding(EditorDefaults.DefaultLabel);
	/// <summary>
	/// True means the next appended element must first open a new block.
	/// </summary>
	private bool newLine = true;
	private Stack<IBinaryData> operatorsStack = new Stack<IBinaryData>();
	/// <summary>
	/// Stack of saved text positions with the top at index 0; BeginText inserts and EndText
	/// removes.
	/// </summary>
	private IList<PointF> pathPoints = new List<PointF>();
	private int clippingPathFillType = EditorDefaults.DefaultOffset;
	private BoxBounds currentTextPen = new BoxBounds();
	private ColorState2 currentTextState = new ColorState2(1);
	/// <summary>
	/// Color states saved under caller-chosen numbers.
	/// </summary>
	private IDictionary<int, ColorState2> somegraphicsstate = new Dictionary<int, ColorState2>();
	private Stack<ColorState2> currentTextStates = new Stack<ColorState2>();
	private bool autoAdjustTextHeight = true;
	/// <summary>
	/// Stays true until a non-empty element is produced; while it is true, SetLineWidth dispatches
	/// nothing.
	/// </summary>
	private bool skipSomeAppending = true;
	private PageMargins defaultTransform = PaperSizeTable.GetPaperSize(EditorDefaults.DefaultAlignment, EditorDefaults.DefaultOffset);
	private TextMeasurer4 tempGraphics = new TextMeasurer4();
	private ImageCache extractor = new ImageCache();
	private bool layoutEnabled = true;

	/// <summary>
	/// The processor is kept as the host and is later cast back to ContentHandler for Dispatch.
	/// </summary>
	internal TextDocumentController(ContentHandler processor)
	{
		host = processor;
		Init();
	}

	private void Init()
	{
		// Matches fixFontName's initial true value, which pairs fontEncoding with textEncoding.
		this.fontEncoding = this.textEncoding;
		// gs must exist first because the renderer wraps it, and the other helpers call back into
		// this controller.
		gs = new ViewportLayout(defaultTransform);
		defaultTransformRenderer = new RasterEncoder2(gs);
		hole = new StreamSession(this);
		textHandler = new FontCache((IGraphicsContext3)this);
		selector = new TurtleCanvas(this);
		pen = new PageCache();
	}

	public ScriptHostBase GetBrush()
	{
		return host;
	}

	/// <summary>
	/// Always returns true. Any exception raised while handling one operator goes to the host's
	/// OnError, so the caller keeps feeding the rest of the stream.
	/// </summary>
	public bool Contains(IBinaryData oper)
	{
		operatorsStack.Push(oper);
		try
		{
			if (isLogProcessing)
			{
				// While recording, only a SwitchOperand with index 1 falls through to normal
				// handling; every other operator is stored in pen.
				if (!(oper is SwitchOperand) || ((SwitchOperand)oper).GetIndex() != 1)
				{
					if (oper.IsReadOnly())
					{
						ChunkMessage chunk = (ChunkMessage)oper;
						extractTextToStore(chunk.GetPayload());
					}
					pen.AddItem(oper);
					return true;
				}
			}

			// The payload is decoded with fontEncoding and split with ReadLine, which drops the
			// terminators. For example, "ab\ncd" becomes the runs "ab" and "cd", and each of them
			// ends on a letter, so each one advances the position to the right.
			if (oper.IsReadOnly())
			{
				ChunkMessage chunk = (ChunkMessage)oper;
				StringReader reader = new StringReader(extractTextToStore(chunk.GetPayload()));
				string line = null;
				while ((line = reader.ReadLine()) != null)
				{
					createSubstitutedText(line);
				}
				reader.Close();

				return true;
			}

			oper.Accept(this);

			// Text chunks return before this point, so concatenation into newTextPhrase survives
			// only across text and Placeholder operators.
			if (!(oper is Placeholder))
				newTextPhrase = null;
		}
		catch (Exception ex)
		{
			GetBrush().OnError(ex);
		}
		return true;
	}

	private string extractTextToStore(byte[] input)
	{
		return fontEncoding.GetString(input);
	}

	/// <summary>
	/// Verifies whether the current text render mode keeps the default width.
	/// </summary>
	/// <returns><b>true</b>, if current text render mode does not relate to some font side effects, otherwise <b>false</b>.</returns>
	private bool doesTextRenderModeDefault()
	{
		// With a render mode set, the mode counts as default only when gs width equals
		// OneTwentyOverValue of the style's cached size.
		if (GetActiveStyle().HasRenderMode())
		{
			return gs.GetWidth() == PageGeometry.OneTwentyOverValue(GetActiveStyle().GetCachedSize());
		}
		else
		{
			// Other text render modes does not relate to fonts
			return true;
		}
	}

	/// <summary>
	/// Adds a line of text at the current position.
	/// </summary>
	private void createSubstitutedText(string line)
	{
		if (GetActiveStyle().IsFromSource()
		 && GetActiveStyle().GetTextSource().GetGlyph(32) != null)
			line = line.Replace(' ', '\u00FF');

		TextFont font = textHandler.Resolve(GetActiveStyle());

		// Gets the size of the text.
		SizeF fontSize = tempGraphics.MeasureSize(line, font);

		// In a non-default render mode, every line starts its own block because per-character
		// widths are set for each block.
		if (newTextPhrase == null || !doesTextRenderModeDefault())
		{
			fontSize = createNewTextPhrase(line, fontSize, font);
		}
		else if (!PageGeometry.IsPointInRightEdge(gs, newTextPhrase.GetBounds(), newTextPhrase.GetLocation(), newTextPhrase.GetFont().GetLineGap(), newTextPhrase.GetFont().GetSize()))
		{
			// cannot concatenate text
			createNewTextPhrase(line, fontSize, font);
		}
		else
		{
			// concatenate text
			newTextPhrase.AppendText(line, fontSize.Width);
		}

		// The underline runs from the current X to X plus the width, because offset adds the two
		// values when adjusted is false. For example, X 100 and width 40 give 100..140.
		if (isOffsetTd)
		{
			offset(gs.GetSize().X, fontSize.Width, false);
		}

		// A last character above '\r' keeps the position on the same line and moves it right by
		// the text width; a line ending in '\r' or a lower control character moves to the next
		// line instead. An empty line also moves to the next line.
		if (line.Length > 0 && line[line.Length - 1] > '\r')
		{
			PageGeometry.ShiftItemByAmount(gs, fontSize.Width);
			return;
		}
		PageGeometry.AdvanceItemPosition(gs, font.GetLineGap());
	}

	private SizeF createNewTextPhrase(string line, SizeF fontSize, TextFont font)
	{
		float[] matrixElements;
		bool isDefaultFontSize;
		ScaledSource fillBrush;
		float width;
		TransformMatrix4 renderingMatrix;
		// The anchor is derived from the current position using the negated ascent and descent and
		// the measured width.
		PointF phraseOrigin = PageGeometry.GetAnchorPoint(gs, -font.GetAscent(), -font.GetDescent(), fontSize.Width);

		fillBrush = BrushFactory2.CreateBrush(extractor.ApplyStep(currentTextState.GetColor()));

		isDefaultFontSize = doesTextRenderModeDefault();
		// In a non-default render mode, the width becomes the character count times
		// TextHeightFactor of gs width. For example, 5 characters at factor 6 give 30; the
		// measured height is kept.
		if (!isDefaultFontSize)
		{
			width = line.Length * PageGeometry.TextHeightFactor(gs.GetWidth());
			fontSize = new SizeF(width, fontSize.Height);
		}

		newTextPhrase = new TextBlock2(font, fillBrush, (StrokeStyle5)null, new PointF(phraseOrigin.X, phraseOrigin.Y), line, new SizeF(fontSize.Width, fontSize.Height), 0f);
		invalidateTextRenderModeFlags(newTextPhrase, isDefaultFontSize);

		// A nonzero ZOrder rotates the block by its negative, in degrees, about the anchor.
		// Matrix.Elements supplies the six affine values in m11, m12, m21, m22, dx, dy order.
		if (gs.GetZOrder() != 0)
		{
			System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
			m.RotateAt(-gs.GetZOrder(), new PointF(phraseOrigin.X, phraseOrigin.Y));

			matrixElements = m.Elements;

			renderingMatrix = new TransformMatrix4(matrixElements[0], matrixElements[1], matrixElements[2], matrixElements[3], matrixElements[4], matrixElements[5]);

			newTextPhrase.SetAnnotation(renderingMatrix);
		}

		forms = newTextPhrase;

		appendErrorParagraph();

		// Whitespace-only lines are still added, but they do not make the content count as
		// dispatchable.
		if (line.Trim().Length > 0)
			skipSomeAppending = false;

		return fontSize;
	}

	private void invalidateTextRenderModeFlags(TextBlock2 newTextObject, bool isDefaultFontSize)
	{
		if (isDefaultFontSize)
			// No need to invalidate current render mode
			return;

		SizeF bounds = newTextObject.GetSize();

		// The block width is split evenly across characters. For example, width 30 over 5
		// characters gives five entries of 6. An empty text yields a non-finite average, but the
		// loop then adds no entries.
		float averageWidth = bounds.Width / newTextObject.GetText().Length;

		ChannelData.ChannelBuilder singleUnitWidths = new ChannelData.ChannelBuilder();
		for (int index = 0; index < newTextObject.GetText().Length; index++)
		{
			singleUnitWidths.Add(averageWidth);
		}

		newTextObject.SetResource(singleUnitWidths.Build());
	}

	public void ApplyCharacterSpacing(float characterSpace, bool adjusted)
	{
		// With underlining on, the X before and after the move is passed to offset so the gap can
		// be drawn.
		if (isOffsetTd && characterSpace > 0)
		{
			PointF startPos = gs.GetSize();
			float start = startPos.X;
			if (adjusted)
				PageGeometry.ExtendItemEdge(gs, characterSpace);
			else
				PageGeometry.ShiftItemByAmount(gs, characterSpace);
			startPos = gs.GetSize();
			float end = startPos.X;
			offset(start, end, adjusted);
		}
		else
		{
			if (adjusted)
				PageGeometry.ExtendItemEdge(gs, characterSpace);
			else
				PageGeometry.ShiftItemByAmount(gs, characterSpace);
		}
	}

	public void SetRotation(float wordSpace, bool adjusted)
	{
		if (adjusted)
			PageGeometry.ExtendItemFromBottom(gs, wordSpace);
		else
			PageGeometry.ShiftItemByMargin(gs, wordSpace);
		// If an image is being built, the renderer is moved to its device origin after the
		// position change.
		if (clipper != null)
			defaultTransformRenderer.SkipToDeviceOrigin();
	}

	public void Save()
	{
		// The transform3d and autoTransform flags stop Save and BeginPath from calling each other
		// forever. With mediaType 3, for example, Save sets autoTransform, so the nested BeginPath
		// skips its own Save.
		if (mediaType > 1 && !transform3d)
		{
			autoTransform = true;
			BeginPath();
			autoTransform = false;
		}

		float lineHeight = textHandler.Resolve(GetActiveStyle()).GetSize();
		if (lineHeight > GetActiveStyle().GetMaxHeight())
		{
			if (GetActiveStyle().HasRenderMode())
			{
				lineHeight = GetActiveStyle().GetMaxHeight();
			}
		}
		// The actual retreat distance is LineSpacingFactor of the geometry height.
		lineHeight = PageGeometry.LineSpacingFactor(gs.GetHeight());
		PageGeometry.RetreatItemPosition(gs, lineHeight);
	}

	public void Restore()
	{
		float fontHeight = textHandler.Resolve(GetActiveStyle()).GetLineGap();
		if (fontHeight > GetActiveStyle().GetMaxHeight())
		{
			if (GetActiveStyle().HasRenderMode())
			{
				fontHeight = GetActiveStyle().GetMaxHeight();
			}
		}

		// The move is half the font's line gap, capped at the style's max height when a render
		// mode is set. For example, gap 14 with max 12 gives 6.
		PageGeometry.RetreatItemPosition(gs, fontHeight * 0.5f);
	}

	public void BeginPath()
	{
		PageGeometry.NormalizeItemPosition(gs);
		if (mediaType == 1 || mediaType == 3)
		{
			if (!autoTransform)
			{
				transform3d = true;
				Save();
				transform3d = false;
			}
		}
	}

	public void ClosePath()
	{
		// With no open text block, or when the block no longer fits at the right edge, only the
		// position is offset. Otherwise a decoded string of width TextHeightFactor(gs width) is
		// appended and the position shifts by that width.
		if (newTextPhrase == null)
		{
			PageGeometry.OffsetItemByCount(gs, 1);
			return;
		}
		RectangleF o1, o2;
		o2 = newTextPhrase.GetBounds();
		o1 = new RectangleF(o2.Left, o2.Top, o2.Width, o2.Height);
		if (!PageGeometry.IsPointInRightEdge(gs, o1, new PointF(newTextPhrase.GetLocation().X, newTextPhrase.GetLocation().Y), newTextPhrase.GetFont().GetLineGap(), newTextPhrase.GetFont().GetSize()))
		{
			PageGeometry.OffsetItemByCount(gs, 1);
			return;
		}
		float fontMemo = PageGeometry.TextHeightFactor(gs.GetWidth());
		newTextPhrase.AppendText(StringDecoder2.GetString(1580706615), fontMemo);
		PageGeometry.ShiftItemByAmount(gs, fontMemo);
	}

	public void Fill()
	{
		PageGeometry.ReverseOffsetItem(gs);
	}

	public void Stroke()
	{
		PageGeometry.OffsetItemByCount(gs, EditorDefaults.PaddingSize);
	}

	public void SetLayoutMode(bool feature)
	{
		// gs.End runs only when the setting actually changes.
		if (layoutEnabled == feature)
			return; // Nothing to do.
		layoutEnabled = feature;

		gs.End();
	}

	public void SetFlipped(bool feature)
	{
		useTaggedContent = feature;
	}

	public void SetMediaType(int mediaType)
	{
		this.mediaType = mediaType;
	}

	public void BeginText()
	{
		pathPoints.Insert(0, gs.GetSize());
	}

	public void EndText()
	{
		// Throws ArgumentOutOfRangeException if no matching BeginText saved a position.
		gs.SetSize(pathPoints[0]);
		pathPoints.RemoveAt(0);
	}

	public void ClipPath()
	{
		// Switches to the text style paired with textEncoding. ResetTransform switches to the
		// stroke style paired with the ANSI encoding, and both recompute the width through
		// SetAntiAlias.
		fixFontName = true;
		SetAntiAlias(fixFontName);
		fontEncoding = textEncoding;
	}

	public void ResetTransform()
	{
		fixFontName = false;
		SetAntiAlias(fixFontName);
		fontEncoding = ansiEncodingFontEncoding;
	}

	public bool IsEnabled()
	{
		return fixFontName;
	}

	public void Flush()
	{
		// After a flush, the next element starts a new block and no text is concatenated onto the
		// old one.
		resetLine();
		forms = null;
		newTextPhrase = null;
		operatorsStack = new Stack<IBinaryData>();
	}

	private void resetLine()
	{
		newLine = true;
		gs.Fill();
	}

	public void SetAntiAlias(bool fix)
	{
		TextRun2 f = GetTextStyle();
		if (fix == false) f = GetStrokeStyle();

		float tjust = f.GetAdvance();

		TextFont ff;
		if (tjust.Equals(0f))
		{
			ff = textHandler.Resolve(f);
			tempGraphics.MeasureSize(StringDecoder2.GetString(1580706615), ff);
		}

		// The chosen style's advance is snapped to a grid derived from gs alpha and becomes gs
		// width, which doesTextRenderModeDefault later compares against.
		float fs = PageGeometry.SnapToRoundedGrid(tjust, (int)gs.GetAlpha());
		gs.SetWidth(fs);
	}

	/// <summary>
	/// Starts an image. If one is already open, only the emitter activation takes effect.
	/// </summary>
	public void SetDash(int onlyStroke)
	{
		currentTextState.GetEmitter().SetActive(true);

		if (clipper != null) return;
		defaultTransformRenderer.Options(currentTextState);
		defaultTransformRenderer.SetPosition(onlyStroke);
		// If the image will not fit within the anchor, the current block is closed so the image
		// starts a new one.
		if (!PageGeometry.CanFitWithinAnchor(defaultTransformRenderer, gs))
		{
			Flush();
		}
		clipper = new RenderState9();
		clipper.SetIsVisible(autoAdjustTextHeight);
		if (defaultTransformRenderer.GetDepth() > 0)
		{
			clipper.SetOffsetY(defaultTransformRenderer.GetDepth());
		}
		// An uncompressed tile gives the image the current color as its parent and forces it
		// visible, regardless of autoAdjustTextHeight.
		if (extractor.GetTile().IsCompressed() == false)
		{
			clipper.SetParent(extractor.ApplyStep(currentTextState.GetColor()));
			clipper.SetIsVisible(true);
		}

		// An empty element is appended now to hold the image's place in the block;
		// CommitSelectionRun fills it later through forms.
		StyledElement3 path = new StyledElement3();
		forms = path;
		appendErrorParagraph();
	}

	public void WriteBytes(byte[] data, int length, bool last)
	{
		if (clipper != null)
		{
			defaultTransformRenderer.WriteRow(data, length, last);
		}
	}

	public void EndImage(bool encode)
	{
		CommitSelectionRun(encode, true);
	}

	internal void CommitSelectionRun(bool encode, bool final)
	{
		// Does nothing unless an image was started and forms is still a StyledElement3.
		if (forms == null || !(forms is StyledElement3) || clipper == null)
			return;
		RenderState9 background;
		float height, width;
		StyledElement3 element = (StyledElement3)forms;
		// encode chooses between the renderer's encoded output for the final flag and its raw
		// array.
		clipper.SetPayload(encode ? defaultTransformRenderer.Encode(final) : defaultTransformRenderer.ToArray2());
		if (clipper.GetPayload() != null && clipper.GetPayload().Length != 0)
		{
			skipSomeAppending = false;
		}
		clipper.SetX(defaultTransformRenderer.GetOffset().X);
		clipper.SetY(defaultTransformRenderer.GetOffset().Y);
		clipper.SetScale(defaultTransformRenderer.GetMiterLimit());
		clipper.SetHandler(defaultTransformRenderer.Options().GetMode());
		int priority;
		// Modes above 1 take their priority from the step, and lower modes take it from the phase.
		if ((int)defaultTransformRenderer.Options().GetMode() > 1)
			priority = defaultTransformRenderer.Options().GetStep();
		else
			priority = defaultTransformRenderer.Options().GetPhase();
		clipper.SetPriority(priority);
		clipper.SetStyle(defaultTransformRenderer.Options().GetEmitter());
		clipper.SetDepth(defaultTransformRenderer.GetMatrix().GetBitDepth());
		height = defaultTransformRenderer.GetHeight();
		width = defaultTransformRenderer.GetWidth();
		ImageUtil.CreateFrame(clipper, element, height, width, defaultTransformRenderer.GetStatus());
		// When the image has a color parent and autoAdjustTextHeight is false, a second, invisible
		// frame with a white parent is appended after it.
		if (clipper.GetParent() != null && !autoAdjustTextHeight)
		{
			background = (RenderState9)clipper.GetValue();
			background.SetParent(new ColorValue8((short)255, (short)255, (short)255));
			background.SetIsVisible(false);
			forms = ImageUtil.CreateFrame(background, height, width, defaultTransformRenderer.GetStatus());
			appendErrorParagraph();
		}
		defaultTransformRenderer.ResetAutoSize();
		// Clearing clipper lets the next SetDash start a new image and makes WriteBytes ignore
		// data until then.
		clipper = null;
	}

	private void setPhrase(StyledElement3 phrase)
	{
		forms = phrase;
		appendErrorParagraph();
	}

	public PageCache GetCurrent()
	{
		return pen;
	}

	public void MoveNext()
	{
		pen.BeginEntry();
		isLogProcessing = true;
	}

	public void Restart()
	{
		pen.CommitEntry();
		isLogProcessing = false;
	}

	/// <summary>
	/// Replays the operators recorded under the selected id through Contains, in their stored
	/// order; a null list means nothing to replay.
	/// </summary>
	public void SetFinal(bool continueBrackets)
	{
		IList<IBinaryData> commands = pen.GetItems(pen.GetSelectedId());
		if (commands == null)
			return;

		foreach (IBinaryData c in commands)
		{
			this.Contains(c);
		}
	}

	public void SetOpacity(int i)
	{
		// Values 1 and 2 leave the current block open; any other value makes the next element
		// start a new block.
		switch (i)
		{
			case 1:
			case 2:
				break;
			default:
				resetLine();
				break;
		}
	}

	public IStyleSetter GetFontState()
	{
		return textHandler;
	}

	public TextRun2 GetStyle(bool text)
	{
		if (text)
			return tempDrawText;
		return defaultDrawObject;
	}

	public void SetFont(TextRun2 drawer, bool text)
	{
		if (text)
		{
			tempDrawText = drawer;
		}
		else
		{
			defaultDrawObject = drawer;
		}
	}

	public void SetTextStyle(TextRun2 drawer)
	{
		tempDrawText = drawer;
	}

	public TextRun2 GetTextStyle()
	{
		return tempDrawText;
	}

	public void SetStrokeStyle(TextRun2 drawer)
	{
		defaultDrawObject = drawer;
	}

	public TextRun2 GetStrokeStyle()
	{
		return defaultDrawObject;
	}

	public Encoding GetEncoding(bool second)
	{
		if (second)
			return textEncoding;
		return ansiEncodingFontEncoding;
	}

	public void SetEncoding(Encoding enc, bool first)
	{
		// The comparison uses code pages, so an encoding with the same code page is ignored.
		int comparedTo = first ? textEncoding.CodePage : ansiEncodingFontEncoding.CodePage;

		if (enc.CodePage == comparedTo)
			return;

		if (first)
		{
			textEncoding = enc;

			// fontEncoding changes only when the replaced encoding is the one selected by
			// fixFontName.
			if (fixFontName)
				fontEncoding = textEncoding;
		}
		else
		{
			ansiEncodingFontEncoding = enc;

			if (!fixFontName)
				fontEncoding = ansiEncodingFontEncoding;
		}
	}

	public ColorState2 GetTransform()
	{
		return currentTextState;
	}

	public void SetTransform(ColorState2 state)
	{
		this.currentTextState = state;
	}

	public void SetMarginLeft(int gsNumber)
	{
		// Numbers with no saved state are ignored. Otherwise CopyStateTo runs from the current
		// state onto the stored object, which then becomes current.
		if (!somegraphicsstate.ContainsKey(gsNumber))
			return;
		ColorState2 existing = somegraphicsstate[gsNumber];

		currentTextState.CopyStateTo(existing);
		currentTextState = existing;
	}

	public void SetMarginTop(int gsNumber)
	{
		somegraphicsstate[gsNumber] = currentTextState;
	}

	public void PushState()
	{
		currentTextStates.Push(currentTextState);
	}

	public void PopState()
	{
		// Stack.Pop throws InvalidOperationException when nothing was pushed.
		ColorState2 backup = currentTextStates.Pop();

		if (backup == null)
			return;

		currentTextState.CopyStateTo(backup);
		currentTextState = backup;
	}

	public IDictionary<int, ColorState2> GetStateMap()
	{
		return this.somegraphicsstate;
	}

	public Stack<ColorState2> GetStateStack()
	{
		return currentTextStates;
	}

	public void TrimStack(int cursor)
	{
		// Case 0 clears every numbered state and resets both the current state and the number.
		// Case 1 clears only the push stack. Case 2 drops the entry for a nonzero current number
		// and resets the current state. Case 6 stores a clone under the current number. Other
		// values do nothing.
		switch (cursor)
		{
			case 0:
				somegraphicsstate.Clear();
				currentTextState = new ColorState2(1);
				currentGSNumber = 0;
				return;

			case 1:
				currentTextStates.Clear();
				return;

			case 2:
				if (currentGSNumber != 0 && somegraphicsstate.ContainsKey(currentGSNumber))
					somegraphicsstate.Remove(currentGSNumber);
				currentTextState = new ColorState2(1);
				return;

			case 6:
				break;

			default:
				return;
		}

		// A clone is stored so later changes to the current state leave the saved one intact. For
		// example, number 4 keeps a snapshot at key 4.
		ColorState2 current = (ColorState2)currentTextState.Clone();
		somegraphicsstate[currentGSNumber] = current;
	}

	public void SetCount(int gsNumber)
	{
		this.currentGSNumber = gsNumber;
	}

	public int GetCount()
	{
		return currentGSNumber;
	}

	public void SetVisible(bool isTrue)
	{
		autoAdjustTextHeight = isTrue;
	}

	public bool IsVisible()
	{
		return autoAdjustTextHeight;
	}

	public void SetDrawingState(IDrawingState2 m)
	{
		// Only PageMargins is accepted because it becomes defaultTransform and is attached to gs.
		if (!(m is PageMargins))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581200634));
		}
		defaultTransform = (PageMargins)m;

		gs.Attach(m);

		resetLine();
	}

	public IDrawingState2 GetClipRegion()
	{
		return defaultTransform;
	}

	public void SetIndex(int winding)
	{
		if (clippingPathFillType == winding) return;
		clippingPathFillType = winding;

		// Rebuilds the margins for the current paper kind with the new fill type; unlike
		// AddHandler, no alpha scaling is applied.
		defaultTransform = PaperSizeTable.GetPaperSize(defaultTransform.GetPaperKind(), clippingPathFillType);
		gs.Attach(defaultTransform);
		resetLine();
	}

	public int GetIndex()
	{
		return clippingPathFillType;
	}

	public void SetLayer(ChartGroup cap)
	{
		this.lineCap = cap;
	}

	public ChartGroup GetLayer()
	{
		return lineCap;
	}

	public void SetBlend(IShape gs)
	{
		this.gs = gs;
	}

	public IShape GetBlend()
	{
		return gs;
	}

	public void SetBytes(byte[] contents)
	{
		this.htmlContents = contents;
	}

	public byte[] GetBytes()
	{
		return htmlContents;
	}

	public void AddHandler(WordBlock param)
	{
		bool needUpdateTransform = false;

		//
		// 1. Set paper size if need
		//

		if (param.GetWordO() >= 0)
		{
			if (param.GetWordO() != clippingPathFillType)
			{
				clippingPathFillType = param.GetWordO();

				defaultTransform = (PageMargins)PaperSizeTable.GetPaperSize(defaultTransform.GetPaperKind(), clippingPathFillType).Scale((int)gs.GetAlpha());
				gs.Attach(defaultTransform);
				needUpdateTransform = true;
			}
		}

		//
		// 2. Set paper kind if need
		//

		if (param.GetWordA() >= 0 && param.GetWordA() != defaultTransform.GetPaperKind())
		{
			defaultTransform = (PageMargins)PaperSizeTable.GetPaperSize(param.GetWordA(), clippingPathFillType).Scale((int)gs.GetAlpha());
			gs.Attach(defaultTransform);
			needUpdateTransform = true;
		}

		//
		// 3. Set line cap if need
		//

		if (param.GetWordH() >= 0)
		{
			int lcs = PaperSizeTable.GetRotation(param.GetWordH());
			// GetRotation returning -1 leaves the line cap as it is.
			if (lcs != -1 && (int)lineCap != lcs)
			{
				lineCap = (ChartGroup)lcs;
			}
		}

		// gs may also request the update. When it does, the geometry is stroked and filled, and
		// the next element starts a new block.
		needUpdateTransform = gs.TestHit(param, needUpdateTransform);

		if (needUpdateTransform)
		{
			gs.Stroke();
			gs.Fill();
			resetLine();
		}
	}

	public void SetPrecision(int rotate)
	{
		TextFont fm = textHandler.Resolve(GetActiveStyle());
		gs.SetPadding(rotate, fm.GetSize(), fm.GetAscent(), fm.GetDescent(), fm.GetLineGap());
	}

	public void SetShadow(IStreamState rndr)
	{
		if (!(rndr is RasterEncoder2))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581200542) + rndr.GetType().Name + StringDecoder2.GetString(1581200547));
		}
		defaultTransformRenderer = (RasterEncoder2)rndr;
	}

	public IStreamState GetShadow()
	{
		return defaultTransformRenderer;
	}

	public IGraphicsState4 GetCanvas()
	{
		return selector;
	}

	public void StartCanvas(int first)
	{
		// A negative mode first switches the fill type to 3. If the canvas box falls outside the
		// page, the block is flushed unless the mode is exactly -1.
		if (first < 0)
		{
			SetIndex(3);
		}

		selector.SetColorSpace(currentTextState);
		selector.SetMode(first);

		if (!PageGeometry.IsBoxInsidePage(selector, gs))
		{
			if (first != -1)
			{
				Flush();
			}
		}
	}

	public void SetAutoClose(bool useCache)
	{
		// The canvas's color space becomes the current color state. With useCache, the position
		// returns to the canvas start point.
		SetTransform(selector.GetColorSpace());

		if (useCache)
			gs.SetSize(selector.GetStartPoint());

		IList<StyledElement3> obj = selector.GetSeries();
		if (obj.Count > 0)
		{
			if (obj[0].GetChildCount() > 0)
			{
				skipSomeAppending = false;
			}
		}

		foreach (StyledElement3 p in obj)
		{
			setPhrase(p);
		}

		if (obj.Count > 0 && obj[0].GetChildCount() > 0)
		{
			skipSomeAppending = false;
		}

		// A negative channel count switches the fill type back to 0.
		if (selector.GetChannelCount() < 0)
			SetIndex(0);
	}

	public void SetGradient(BoxBounds a)
	{
		currentTextPen = a;
	}

	public BoxBounds GetGradient()
	{
		return currentTextPen;
	}

	public void DrawImage(ElementRef c)
	{
		ImageTile info1 = extractor.CreateSource(c);
		info1.SetStyle(currentTextState.GetColor());
		ColorValue8 cs = info1.CreateStyle();

		// The pen is placed at the current text position. It is skipped only when both width and
		// height are non-positive, so one positive side is enough to draw.
		currentTextPen.SetX(gs.GetSize().X);
		currentTextPen.SetY(gs.GetSize().Y);

		if (currentTextPen.GetWidth() <= 0
				&& currentTextPen.GetHeight() <= 0)
			return;

		TurtleCanvas old = selector;
		PointF loc3 = new PointF(old.GetOffsetX(), old.GetOffsetY());

		ScaledSource brush = BrushFactory2.CreateBrush(cs);
		StyledElement3 phrase = currentTextPen.CreateElement(brush, gs.GetZOrder(), loc3);

		setPhrase(phrase);
		if (phrase.GetChildCount() > 0)
		{
			skipSomeAppending = false;
		}
	}

	public StreamSession GetImage()
	{
		return hole;
	}

	public IDisplayState GetImageCache()
	{
		return extractor;
	}

	public void SetCompressed(bool subsAllowed)
	{
		this.isOffsetTd = subsAllowed;
		// The same flag also sets bold in the font handler.
		textHandler.SetBold(subsAllowed);
	}

	public bool IsCompressed()
	{
		return isOffsetTd;
	}

	public ItemContainer4 GetTextCursor()
	{
		return null;
	}

	private void offset(float start, float end, bool adjusted)
	{
		// For character spacing, end arrives as a length and is turned into an absolute X; when
		// start is not less than end, nothing is drawn.
		if (!adjusted) // if it is a CharSpacing operator
			end = start + end;

		if (start >= end)
			return;

		PointF pp = gs.GetSize();
		float y = pp.Y + 1.1999999f;
		// Thickness is the font size over 11, times 1.2 for the special kind. The line sits
		// 1.1999999 plus half the thickness below the current Y. For example, size 22 gives
		// thickness 2 at Y + 2.1999999.
		float height = GetActiveStyle().GetFontSize() / 11;
		if (GetActiveStyle().IsSpecialKind())
		{
			height *= 1.2f;
		}
		y += height / 2;
		GraphicsPath2 path = GraphicsPath2.FromLine(new PointF(start, y), new PointF(end, y));
		path.SetFillPaint(new StrokeStyle5(BrushFactory2.GetColor(currentTextState.GetColor()), height));
		forms = path;
		appendErrorParagraph();
	}

	private void appendErrorParagraph()
	{
		// A null element is ignored. The first element after a line reset opens a new block before
		// it is added.
		if (forms == null)
			return;
		if (newLine)
		{
			StartNewBlock();
			newLine = false;
		}

		renderTarget.AddChild(forms);
	}

	public void SetLineWidth(int tag)
	{
		// With nothing pending, or nothing non-empty produced, the flag is kept set and nothing is
		// sent.
		if (contents == null || skipSomeAppending)
		{
			skipSomeAppending = true;
			return;
		}

		// A recorded entry that is still active is replayed before dispatch, so its output is
		// included.
		if (pen.GetActiveKey() != -1)
		{
			SetFinal(false);
		}

		((ContentHandler)GetBrush()).Dispatch(contents);
		// Setting the flag again means the next dispatch needs new non-empty content.
		skipSomeAppending = true;
	}

	public void Reset()
	{
		// Resets the font cache and sends any pending content, then dispatches an enabled
		// zero-size item.
		textHandler.Reset();
		SetLineWidth(1);
		SizedItem op = new SizedItem(0f, 0f);
		op.SetEnabled(true);
		((ContentHandler)GetBrush()).Dispatch(op);
	}

	internal bool GetFlagQ()
	{
		return isPath;
	}

	internal void SetFlagQ(bool isClip)
	{
		isPath = isClip;
	}

	internal bool GetFlagR()
	{
		return drawText;
	}

	internal void SetFlagR(bool drawText)
	{
		this.drawText = drawText;
	}

	internal void SetPendingEos(SizedItem contents)
	{
		this.contents = contents;
	}

	internal void SetRenderTarget(StyledElement3 target)
	{
		this.renderTarget = target;
	}

	private TextRun2 GetActiveStyle()
	{
		// fixFontName selects the text style; otherwise the stroke style drives measuring and
		// metrics.
		if (fixFontName)
			return tempDrawText;
		return defaultDrawObject;
	}
}
