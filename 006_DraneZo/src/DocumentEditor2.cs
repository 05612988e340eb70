using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed partial class DocumentEditor2 : ITableModel, IGraphicsContext3
	{
		/// <summary>
		/// Runs Initialize after storing the owner, so GetBrush returns the owner while the helper
		/// objects are built.
		/// </summary>
		internal DocumentEditor2(ContentHandler owner)
		{
			this.host = owner;
			this.Initialize();
		}
		private void Initialize()
		{
			// The canvas is built first because the shape, image writer, font cache and glyph
			// canvas all read from it or from this editor, and the shape takes its center from the
			// canvas size.
			this.canvas = new Canvas4(this.fontStyle);
			this.currentShape.SetCenter(this.canvas.GetSize());
			this.currentShape.SetFill(this.textRun);
			this.imageWriter = new ScanlineImageWriter(this.canvas);
			this.fontCache = new FontCache((IGraphicsContext3)this, true);
			this.chunkAssembler = new ChunkAssembler(this);
			this.glyphCanvas = new gni(this, this.fontCache);
			this.lookup = new LayeredLookup(this);
		}
		[SpecialName]
		public ScriptHostBase GetBrush()
		{
			return this.host;
		}
		/// <summary>
		/// Returns false only when an open inspector meets a graphics object that is not a
		/// DefaultPlugin. The inspector is then dropped and the shape stack popped once through
		/// EndRow, so every BeginRow and ClearRows pairing must expect this pop.
		/// </summary>
		public bool Contains(IBinaryData data)
		{
			bool result;
			// With no inspector active, the data goes onto the data stack and is visited directly.
			if (this.Inspector == null)
			{
				this.PushData(data);
				result = true;
			}
			else if (!(data is GraphicsObjectBase))
			{
				this.Inspector.Contains(data);
				result = true;
			}
			else
			{
				if (data is DefaultPlugin)
				{
					result = true;
				}
				else
				{
					this.Inspector = null;
					this.EndRow();
					result = false;
				}
			}
			return result;
		}
		public void MoveHorizontally(float amount, bool extend)
		{
			if (extend)
			{
				PageGeometry.ExtendItemEdge(this.canvas, amount);
			}
			else
			{
				PageGeometry.ShiftItemByAmount(this.canvas, amount);
			}
		}
		public void SetRotation(float amount, bool fromBottom)
		{
			if (fromBottom)
			{
				PageGeometry.ExtendItemFromBottom(this.canvas, amount);
			}
			else
			{
				PageGeometry.ShiftItemByMargin(this.canvas, amount);
			}
			PointF pointF = this.canvas.GetSize();
			// The new X and Y are the current canvas size scaled by GetOpacity2 and by a layout
			// factor per axis. For example, a size of (100, 50) with an opacity of 2 and factors
			// 0.5 and 1 becomes (100, 100).
			float num = pointF.X * this.canvas.GetOpacity2() * this.currentShape.GetLayout().cbio();
			pointF = this.canvas.GetSize();
			float num2 = pointF.Y * (this.canvas.GetOpacity2() * this.currentShape.GetLayout().cbiq());
			this.canvas.SetSize(new PointF(num, num2));
			// The glyph origin is recomputed after the resize so that glyphs drawn next start from
			// the moved point.
			this.glyphCanvas.SetOrigin(PageGeometry.ComputeRotatedPoint(this.canvas, this.currentShape, 0f, 0f));
		}
		public void Save()
		{
			TextFont font = this.fontCache.Resolve(this.CurrentTextRun());
			PageGeometry.RetreatItemPosition(this.canvas, font.GetLineGap());
		}
		public void Restore()
		{
			TextFont font = this.fontCache.Resolve(this.CurrentTextRun());
			// Moves back by half a line gap. With a line gap of 12 this is 6, against 12 in Save.
			PageGeometry.RetreatItemPosition(this.canvas, font.GetLineGap() * 0.5f);
		}
		public void BeginPath()
		{
			PageGeometry.NormalizeItemPosition(this.canvas);
		}
		public void ClosePath()
		{
			if (this.textBlock == null)
			{
				PageGeometry.OffsetItemByCount(this.canvas, 1);
			}
			else
			{
				RectangleF rectangleF = this.textBlock.__n6af84b3f20a278ddab8c2cbc();
				RectangleF rect = new RectangleF(rectangleF.Left, rectangleF.Top, rectangleF.Width, rectangleF.Height);
				PointF pointF = this.textBlock.GetLocation();
				// Tests whether the cursor sits on the bottom edge of the current text block. If
				// it does, the text is appended to that block and the cursor moves right by the
				// height factor; otherwise the cursor only moves by one item.
				if (!PageGeometry.IsPointInBottomEdge(this.canvas, this.currentShape.GetLayout().cbim(), rect, new PointF(pointF.X, pointF.Y), this.textBlock.GetFont().GetLineGap(), this.textBlock.GetFont().GetSize(), this.CurrentTextRun().GetAdvance()))
				{
					PageGeometry.OffsetItemByCount(this.canvas, 1);
				}
				else
				{
					float num = PageGeometry.TextHeightFactor(this.canvas.GetWidth());
					this.textBlock.AppendText(StringDecoder2.DecodeString(1580706615), num);
					PageGeometry.ShiftItemByAmount(this.canvas, num);
				}
			}
		}
		public void Fill()
		{
			PageGeometry.ReverseOffsetItem(this.canvas);
		}
		public void Stroke()
		{
			PageGeometry.OffsetItemByCount(this.canvas, EditorDefaults.PaddingSize);
		}
		public void SetWrap(bool value)
		{
		}
		public void SetFlipped(bool value)
		{
		}
		public void SetMode(int value)
		{
		}
		public void BeginText()
		{
		}
		public void EndText()
		{
		}
		public void ClipPath()
		{
		}
		public bool IsEnabled()
		{
			return true;
		}
		public void ResetTransform()
		{
		}
		public void Flush()
		{
			this.RefreshCanvas();
			this.currentNode = null;
			this.textBlock = null;
			// A new stack replaces the old one, so anything still holding the previous stack keeps
			// its entries.
			this.dataStack = new Stack<IBinaryData>();
		}
		public void SetLineWidth(int value)
		{
			this.SetAutoClose(true);
			this.lookup.ClearLocal();
		}
		public void Reset()
		{
			this.FlushStyle();
			SizedItem item = new SizedItem(0f, 0f);
			item.SetEnabled(true);
			((ContentHandler)this.GetBrush()).Dispatch(item);
		}
		public void SetOpacity(int value)
		{
		}
		public void SetAntiAlias(bool value)
		{
		}
		public void SetDash(int value)
		{
			this.BeginImage();
			this.AppendCurrentNode();
		}
		/// <summary>
		/// The first row written without an image state starts an image implicitly, using the
		/// writer's own data format.
		/// </summary>
		public void WriteBytes(byte[] data, int count, bool last)
		{
			if (this.imageState == null)
			{
				this.SetDash(this.imageWriter.GetDataFormat());
			}
			this.imageWriter.WriteRow(data, count, last);
		}
		public void CommitImage(bool useAlternate)
		{
			// Does nothing unless the current node is a StyledElement3. Callers such as
			// FinishImage and SetPrecision rely on this when no image is open.
			if (this.currentNode != null && this.currentNode is StyledElement3 && this.imageState != null)
			{
				StyledElement3 element = (StyledElement3)this.currentNode;
				if (useAlternate)
				{
					this.imageState.SetPayload(this.imageWriter.__n6b8ee3565c668b6cefdeee4a(true));
				}
				else
				{
					this.imageState.SetPayload(this.imageWriter.GetOutputBytes(true));
				}
				PointF pointF = this.imageWriter.GetOffset();
				this.imageState.__n6020beddc5f618727eb18fb8(pointF.X);
				pointF = this.imageWriter.GetOffset();
				this.imageState.__n289151f50fb5b89e3804966d(pointF.Y);
				this.imageState.SetHandler(this.imageWriter.Options().__n2930845df8d4cfad490cf268());
				// A handler value above 1 takes the step as priority; 0 or 1 takes the phase.
				if ((int)this.imageWriter.Options().__n2930845df8d4cfad490cf268() > 1)
				{
					this.imageState.SetPriority(this.imageWriter.Options().GetStep());
				}
				else
				{
					this.imageState.SetPriority(this.imageWriter.Options().GetPhase());
				}
				this.imageState.SetStyle(this.imageWriter.Options().GetEmitter());
				this.imageState.SetDepth(this.imageWriter.GetMatrix().__ndc22d179fc8d5b0314c32028());
				this.imageState.SetIsVisible(this.currentShape.GetEnabledFlag());
				float num = this.imageWriter.GetScaleX();
				float num2 = this.imageWriter.GetScaleY();
				ImageUtil.CreateFrame(this.imageState, element, (float)num, (float)num2, this.imageWriter.GetStatus());
				// When the image has a parent brush and the shape is hidden, a second, invisible
				// frame filled with white (255, 255, 255) is built and appended as well.
				if (this.imageState.GetParent() != null && !this.currentShape.GetEnabledFlag())
				{
					RenderState9 state = (RenderState9)this.imageState.GetValue();
					state.SetParent(new ColorValue8((short)255, (short)255, (short)255));
					state.SetIsVisible(false);
					this.currentNode = ImageUtil.CreateFrame(state, num, num2, this.imageWriter.GetStatus());
					this.AppendCurrentNode();
				}
			}
		}
		public void SetCell(int key, LayerScope scope)
		{
			// BeginImage always replaces imageState, so the null test below never fails after it.
			this.BeginImage();
			if (this.imageState != null)
			{
				PenSettings newValue = new PenSettings(key, this.imageWriter.GetHeight(), this.imageWriter.GetWidth());
				newValue.SetThickness(this.imageWriter.GetScaleX());
				newValue.SetMiter(this.imageWriter.GetScaleY());
				newValue.__nfcf142247f95e8b8dfdb5964(this.currentShape.__n39792d4a81a69be6a89bfead());
				// The offset is copied only when it is not the empty point, so a zero offset
				// leaves the pen's own value unchanged.
				if (this.currentShape.GetOffset() != PointF.Empty)
				{
					newValue.__n84c18ed2576093837c385803(this.currentShape.GetOffset());
				}
				// The pen is registered under its key in the map for the given scope, then made
				// current.
				this.lookup.GetMapFor(scope).Add(key, newValue);
				this.lookup.Current(newValue);
			}
		}
		public void FinishImage()
		{
			this.CommitImage(false);
			if (this.imageState != null)
			{
				RenderState9 state = this.imageState;
				// Applies the payload only when CommitImage produced one. The current lookup entry
				// is cast to PenSettings, so SetCell must have run first.
				if (state.GetPayload() != null)
				{
					PenSettings pen = (PenSettings)this.lookup.__n616ba30ffde7fc00819c949b();
					pen.__naa07cca2c9e8540f4c946294(state.GetPayload());
					pen.__nfcf142247f95e8b8dfdb5964(state.GetIsVisible());
					pen.SetGradient(state.GetContext());
				}
			}
		}
		private void AddNode(StyledElement3 node)
		{
			this.imageState = null;
			this.currentNode = node;
			this.AppendCurrentNode();
		}
		private void BeginImage()
		{
			this.imageWriter.BeginJob(this.currentShape);
			this.imageState = new occ();
			this.imageState.SetIsVisible(false);
			if (this.imageWriter.GetDepth() > 0)
			{
				this.imageState.SetOffsetY(this.imageWriter.GetDepth());
			}
			// Only an RGB fill brush becomes the image's parent. Other kinds leave the parent
			// unset.
			if (this.currentShape.GetFillBrush() != null && this.currentShape.GetFillBrush().GetKind() == PixelFormat3.Rgb)
			{
				this.imageState.SetParent(this.currentShape.GetFillBrush());
				this.imageState.SetIsVisible(false);
			}
			StyledElement3 node = new StyledElement3();
			this.currentNode = node;
		}
		private void PushData(IBinaryData data)
		{
			this.dataStack.Push(data);
			// Any data except a Placeholder ends the open text block, so the next text starts a
			// new block.
			if (!(data is Placeholder))
			{
				this.textBlock = null;
			}
			data.Accept(this);
		}
		public void Render(char[] characters, int[] glyphs, int[] widths, bool force)
		{
			char[] array = characters;
			// For text that comes from a source needing it, the characters are shifted and recoded
			// before rendering. Glyph ids are remapped only for keyed sources and only when glyph
			// ids exist.
			if (this.CurrentTextRun().IsFromSource() && this.CurrentTextRun().GetTextSource().fjbn())
			{
				array = FontCache.ShiftCharacters(characters);
				array = this.CurrentTextRun().GetTextSource().fjbp(array);
				if (glyphs != null && glyphs.Length != 0 && this.CurrentTextRun().GetTextSource() is KeyedItemList2)
				{
					this.MapGlyphs(array, glyphs, (KeyedItemList2)this.CurrentTextRun().GetTextSource());
				}
			}
			// Uses the non-short-circuit |, so UseGlyphRendering is always evaluated. Force alone
			// is enough to choose the glyph path.
			if (this.UseGlyphRendering(glyphs, widths) | force)
			{
				this.glyphCanvas.DrawGlyphs(array, glyphs, widths, force);
			}
			else
			{
				string text = new string(array);
				TextFont font = this.fontCache.Resolve(this.CurrentTextRun());
				SizeF size = this.measurer.MeasureSize(text, font);
				if (this.textBlock == null)
				{
					this.AddText(text, size, font, glyphs);
				}
				else
				{
					this.AddText(text, size, font, glyphs);
				}
				// This branch reads the last character, so the text must be non-empty. A final
				// character at or below '\r', such as a line feed or carriage return, moves the
				// cursor down a line; any other character moves it right by the measured width.
				if (text[text.Length - 1] <= '\r')
				{
					PageGeometry.AdvanceItemPosition(this.canvas, font.GetLineGap());
				}
				else
				{
					PageGeometry.ShiftItemByAmount(this.canvas, (float)size.Width);
				}
			}
		}
		private string Recode(string text, string encodingName)
		{
			string result;
			// Recoding goes through Encoding.Default bytes, so characters that the default
			// encoding cannot represent are lost before decoding.
			if (encodingName != EditorDefaults.DefaultLabel)
			{
				byte[] bytes = Encoding.Default.GetBytes(text);
				result = Encoding.GetEncoding(encodingName).GetString(bytes);
			}
			else
			{
				result = text;
			}
			return result;
		}
		public void BeginRow()
		{
			if (this.Inspector == null)
			{
				this.Inspector = new TextDocumentController((ContentHandler)this.GetBrush());
				this.Inspector.SetFlagQ(true);
			}
			// A pending style change is reported to the inspector so it can mark the row.
			if (this.styleChanged)
			{
				this.Inspector.SetFlagR(true);
			}
			this.Inspector.SetPendingEos(this.pendingItem);
			this.Inspector.SetRenderTarget(this.Renderer);
			this.Inspector.GetBlend().SetSize(this.canvas.GetSize());
		}
		private bool UseGlyphRendering(int[] glyphs, int[] widths)
		{
			bool result;
			// Uses glyph rendering when there are widths or when the shape is selected. Glyph ids
			// alone do not decide.
			if ((widths == null || widths.Length == 0) && !this.currentShape.IsSelected())
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		private void AppendCurrentNode()
		{
			if (this.currentNode != null)
			{
				// The pending style is flushed before the first node after a change, so the
				// renderer receives the style ahead of the node that uses it.
				if (this.styleChanged)
				{
					this.FlushStyle();
					this.styleChanged = false;
				}
				this.Renderer.AddChild(this.currentNode);
			}
		}
		private bool ChildrenAreEmpty(CompositeNode4 parent)
		{
			int num = 0;
			// Only composite children are checked. A non-composite child never makes the result
			// false, and a parent with no children counts as empty.
			while (num < parent.GetChildCount())
			{
				Node5 child = parent[num];
				if (child is CompositeNode4)
				{
					CompositeNode4 composite = (CompositeNode4)child;
					if (composite.GetChildCount() != 0)
					{
						return false;
					}
				}
				num++;
			}
			return true;
		}
		private TextRun2 CurrentTextRun()
		{
			return this.textRun;
		}
		private void RefreshCanvas()
		{
			this.canvas.Fill();
		}
		public IStyleSetter GetFontState()
		{
			return this.fontCache;
		}
		public TextRun2 GetTextRun(bool value)
		{
			return this.textRun;
		}
		public void SetFont(TextRun2 run, bool value)
		{
			this.textRun = run;
			this.currentShape.SetFill(run);
		}
		public void SetTextStyle(TextRun2 run)
		{
			this.textRun = run;
		}
		public TextRun2 GetTextStyle()
		{
			return this.textRun;
		}
		public void SetStrokeStyle(TextRun2 run)
		{
			this.textRun = run;
		}
		public TextRun2 GetStrokeStyle()
		{
			return this.textRun;
		}
		public Encoding GetEncoding(bool value)
		{
			return Encoding.ASCII;
		}
		public void SetEncoding(Encoding encoding, bool value)
		{
		}
		public IStyleSheet CurrentRow()
		{
			return this.currentShape;
		}
		/// <summary>
		/// The level counts from the bottom, and depth is the current level. The enumerator moves
		/// depth − level steps into the stack. For example, with a depth of 3 and a level of 1, it
		/// moves two steps to the second saved layer. A level above depth returns Current before
		/// any MoveNext.
		/// </summary>
		public IStyleSheet GetRow(int level)
		{
			IStyleSheet result;
			if (level == this.depth)
			{
				result = this.currentShape;
			}
			else
			{
				Stack<ShapeLayer>.Enumerator enumerator = this.shapeStack.GetEnumerator();
				for (int i = this.depth; i > level; i--)
				{
					enumerator.MoveNext();
				}
				result = enumerator.Current;
			}
			return result;
		}
		public void SetStackDepth(int value)
		{
			this.depth = value;
		}
		public int RowCount()
		{
			return this.depth;
		}
		/// <summary>
		/// Pushes the current layer's tag and raises depth. EndRow undoes this by popping and
		/// restoring the canvas size that was saved as the center here.
		/// </summary>
		public void ClearRows()
		{
			this.currentShape.SetCenter(this.canvas.GetSize());
			this.shapeStack.Push((ShapeLayer)this.currentShape.GetTag());
			this.lookup.PruneEmpty();
			this.depth++;
		}
		public void EndRow()
		{
			this.lookup.PruneEmpty();
			// Pop throws when the stack is empty, so every EndRow needs an earlier ClearRows.
			this.currentShape = this.shapeStack.Pop();
			this.canvas.SetSize(this.currentShape.GetCenter());
			this.depth--;
		}
		public void ResetCursor()
		{
			this.currentShape = new ShapeLayer();
		}
		public void SetTransform(ColorState2 value)
		{
		}
		public ColorState2 GetTransform()
		{
			return null;
		}
		public void SetMarginLeft(int value)
		{
		}
		public void SetMarginTop(int value)
		{
		}
		public void Commit()
		{
		}
		public void PopState()
		{
		}
		public IDictionary<int, ColorState2> GetStateMap()
		{
			return null;
		}
		public Stack<ColorState2> GetStateStack()
		{
			return null;
		}
		public void TrimStack(int value)
		{
		}
		public void SetCount(int value)
		{
		}
		public int GetCount()
		{
			return 0;
		}
		public void SetVisible(bool value)
		{
			this.currentShape.SetEnabledFlag(value);
		}
		public bool IsVisible()
		{
			return this.currentShape.GetEnabledFlag();
		}
		/// <summary>
		/// Throws unless the state is a FontStyle2. The canvas is reattached and refreshed so the
		/// new style applies at once.
		/// </summary>
		public void SetClipRegion(IDrawingState2 state)
		{
			FontStyle2 style = state as FontStyle2;
			if (style == null)
			{
				throw new ArgumentException(StringDecoder2.DecodeString(1581201235));
			}
			this.fontStyle = style;
			this.canvas.Attach(state);
			this.RefreshCanvas();
		}
		public IDrawingState2 GetClipRegion()
		{
			return this.fontStyle;
		}
		public void SetIndex(int value)
		{
			// A repeated index is ignored, so the registry lookup and canvas refresh happen only
			// on a change.
			if (this.currentIndex != value)
			{
				this.currentIndex = value;
				this.fontStyle = (FontStyle2)ChartRegistry.GetEntry(this.fontStyle.__n8ea227529a12db7ebad00658(), this.currentIndex);
				this.canvas.Attach(this.fontStyle);
				this.RefreshCanvas();
			}
		}
		public int GetIndex()
		{
			return this.currentIndex;
		}
		public void SetLayer(ChartGroup value)
		{
			this.layer = value;
		}
		public ChartGroup GetLayer()
		{
			return this.layer;
		}
		public void SetBlend(IShape shape)
		{
			if (!(shape is Canvas4))
			{
				throw new ArgumentException(StringDecoder2.DecodeString(1581201270));
			}
			this.canvas = (Canvas4)shape;
		}
		public IShape GetBlend()
		{
			return this.canvas;
		}
		public void SetBytes(byte[] value)
		{
			this.bytes = value;
		}
		public byte[] GetBytes()
		{
			return this.bytes;
		}
		public void AddHandler(WordBlock block)
		{
			// Here flag tracks changes that need the canvas restroked and refilled, while
			// styleChanged tracks changes that need the style flushed. Choosing a layer group sets
			// neither.
			bool flag = false;
			if (block.GetWordO() >= 0 && block.GetWordO() != this.currentIndex)
			{
				this.currentIndex = block.GetWordO();
				flag = true;
				this.styleChanged = true;
			}
			if (block.GetWordA() >= 0 && block.GetWordA() != this.fontStyle.__n8ea227529a12db7ebad00658())
			{
				this.fontStyle = (FontStyle2)ChartRegistry.GetEntry(block.GetWordA(), this.currentIndex).Scale(this.canvas.GetAlpha());
				this.canvas.Attach(this.fontStyle);
				flag = true;
				this.styleChanged = true;
			}
			FontStyle2 entry = null;
			// The lookup by name is used only when no numeric entry was given. When it fails and
			// both values are positive, a new entry is created. That new entry is not attached to
			// the canvas and sets no flag.
			if (block.GetWordA() < 0 && block.GetLabel() != null)
			{
				entry = ChartRegistry.GetEntryByName(block.GetLabel(), this.currentIndex);
				if (entry != null)
				{
					this.fontStyle = (FontStyle2)entry.Scale(this.canvas.GetAlpha());
					this.canvas.Attach(this.fontStyle);
					flag = true;
					this.styleChanged = true;
				}
			}
			if (block.GetWordA() < 0 && entry == null && block.GetFirstValue() > 0f && block.GetSecondValue() > 0f)
			{
				this.fontStyle = ChartRegistry.CreateEntry(block.GetFirstValue(), block.GetSecondValue(), block.GetLabel(), this.currentIndex);
			}
			if (block.GetWordH() >= 0)
			{
				ChartGroup group = ChartRegistry.GetGroup(block.GetWordH());
				if (this.layer != group)
				{
					this.layer = group;
				}
			}
			if (this.styleChanged)
			{
				this.FlushStyle();
				this.styleChanged = false;
			}
			if (flag)
			{
				this.canvas.Stroke();
				this.canvas.Fill();
				this.RefreshCanvas();
			}
		}
		public void SetPrecision(int value)
		{
			// Any open image is committed before the padding changes, so it keeps the earlier
			// geometry.
			this.CommitImage(false);
			TextRun2 run = this.CurrentTextRun();
			this.canvas.SetPadding(value, run.GetFontSize(), run.__n35e40b7213b4a923384ebbe8(), run.GetLeading(), run.__nece59742d877d59970b2b33c());
		}
		public void SetShadow(IStreamState state)
		{
			if (!(state is ScanlineImageWriter))
			{
				throw new ArgumentException(StringDecoder2.DecodeString(1581201175));
			}
			this.imageWriter = (ScanlineImageWriter)state;
		}
		public IStreamState GetShadow()
		{
			return this.imageWriter;
		}
		public IGraphicsState4 GetGraphicsState()
		{
			return this.glyphCanvas;
		}
		public void SetGraphicsMode(int value)
		{
			this.glyphCanvas.__nc3bb5ff30d0adac000802d9f(value);
		}
		public void SetAutoClose(bool moveToOrigin)
		{
			// Does nothing unless the glyph canvas is visible. Each glyph element is appended in
			// series order through AddNode.
			if (this.glyphCanvas.IsVisible3())
			{
				if (moveToOrigin)
				{
					this.canvas.SetSize(new PointF(this.glyphCanvas.GetOrigin().X, this.glyphCanvas.GetOrigin().Y));
				}
				using (IEnumerator<StyledElement3> enumerator = this.glyphCanvas.GetSeries().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						StyledElement3 current = enumerator.Current;
						this.AddNode(current);
					}
				}
			}
		}
		public void SetElement(ElementRef element)
		{
		}
		public void SetGradient(BoxBounds bounds)
		{
		}
		public BoxBounds GetGradient()
		{
			return null;
		}
		public StreamSession GetImage()
		{
			return this.chunkAssembler;
		}
		public IDisplayState GetDisplayState()
		{
			return this.lookup;
		}
		public void SetCompressed(bool value)
		{
		}
		public bool IsCompressed()
		{
			return false;
		}
		public ItemContainer4 GetTextCursor()
		{
			return null;
		}
		public void Sort()
		{
			this.canvas.SetFill(Canvas4.dwla);
			// Sort resets the canvas fill and sets alpha to 300, then clears every lookup layer.
			this.canvas.SetAlpha(300f);
			this.lookup.ClearAll();
		}
		private ScriptHostBase host;
		private int depth;
		private ChartGroup layer;
		private Canvas4 canvas;
		private ScanlineImageWriter imageWriter;
		private gni glyphCanvas;
		private ChunkAssembler chunkAssembler;
		private LayeredLookup lookup;
		private SizedItem pendingItem;
		internal StyledElement3 Renderer;
		private Node5 currentNode;
		private RenderState9 imageState;
		private TextBlock2 textBlock;
		private FontCache fontCache;
		private byte[] bytes;
		private bool pendingFlag;
		internal TextDocumentController Inspector;
		/// <summary>
		/// Each editor gets its own copy of the default font, so changes to the run do not reach
		/// the shared default.
		/// </summary>
		private TextRun2 textRun = EditorDefaults.DefaultFont.Clone();
		private Stack<ShapeLayer> shapeStack = new Stack<ShapeLayer>();
		private ShapeLayer currentShape = new ShapeLayer();
		private bool styleChanged = true;
		private FontStyle2 fontStyle = ChartRegistry.GetEntry(EditorDefaults.DefaultAlignment, EditorDefaults.DefaultOffset);
		private int currentIndex = EditorDefaults.DefaultOffset;
		public static readonly float DefaultZoom = PageGeometry.PixelScaleFactor();
		private TextMeasurer4 measurer = new TextMeasurer4();
		private string label = EditorDefaults.DefaultLabel;
		private Stack<IBinaryData> dataStack = new Stack<IBinaryData>();
		private IList<PointF> points = new List<PointF>();
		private bool autoFlag = true;
	}
