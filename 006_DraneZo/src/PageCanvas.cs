using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// The <see cref="PageCanvas" /> class is an implementation of <see cref="DrawingElement" />
/// which records drawing operations as a tree of page elements.
/// </summary>
internal sealed class PageCanvas : DrawingElement, IBorderSettings
{
	/// <summary>
	/// Builds the encoder map once. A repeated FormatID keeps the last encoder listed.
	/// </summary>
	static PageCanvas()
	{
		imgEncoders = new Dictionary<Guid, ImageCodecInfo>();
		foreach (ImageCodecInfo currentEncoder in ImageCodecInfo.GetImageEncoders())
		{
			imgEncoders[currentEncoder.FormatID] = currentEncoder;
		}
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PageCanvas" /> class.
	/// </summary>
	public PageCanvas()
	{
		Initialize();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PageCanvas" /> class
	/// using the specified Size.
	/// </summary>
	/// <param name="size">The size of the data source.</param>
	public PageCanvas(Size size) : base(size)
	{
		Initialize();
	}

	/// <summary>
	/// The copy shares the page list, group stack, image cache and current page and group with the
	/// source. Only the matrices and the clip path are cloned, so a transform change on one
	/// instance leaves the other's matrices alone.
	/// </summary>
	internal PageCanvas(PageCanvas proxyState, bool clone) : base(proxyState)
	{
		m_bDecideClip = clone;
		ResourceSet = proxyState.ResourceSet;
		CurrentMatrix = proxyState.CurrentMatrix.Clone();
		if (proxyState.SavedMatrix != null)
		{
			SavedMatrix = proxyState.SavedMatrix.Clone();
		}
		
		clipPath = proxyState.clipPath != null ? (GraphicsPath) proxyState.clipPath.Clone() : null;
		closePathPending = proxyState.closePathPending;
		pages = proxyState.pages;
		StateDepth = proxyState.StateDepth;
		currentPage = proxyState.currentPage;
		currentGroup = proxyState.currentGroup;
		groupStack = proxyState.groupStack;
		imgCache = proxyState.imgCache;				
	}
	
	internal override void Reset()
	{
		base.Reset();
		Initialize();
	}

	/// <summary>
	/// Initializes fields of this instance.
	/// </summary>
	private void Initialize()
	{
		aoFlipPageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, Dimensions.Height);
		pages = new List<ResizableBox>();
		groupStack = new Stack<GroupElement2>();
		StateDepth = 0;
		CurrentMatrix = new Matrix();
		base.SetEffect(new FontInstance(FontManager.GetInstance().FindFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
		closePathPending = false;
		groupDepth = 0;
		m_bDecideClip = true;
	}

	/// <summary>
	/// Paints the background of the page.
	/// </summary>
	internal override void Flush()
	{
		// Blank pages only clear the tint and paint nothing.
		if (GetBool(BlankKey))
		{
			SetTint(Color.Empty);
		}
		else if (GetBool(ImageKey))
		{
			SetTint(GetColor(ImageColorKey));
			FillRectangleSolid(0, 0, GetDimensions().Width,
				GetDimensions().Height);
		}
		else
		{
			SetTint(Color.White);
			FillRectangleSolid(0, 0, GetDimensions().Width,
				GetDimensions().Height);
		}
	}

	internal override void BeginPage()
	{
		// The empty bookmark is ignored; the page takes the current dimensions.
		StartRun(string.Empty);
	}

	/// <summary>
	/// Stores the current page in the page list if it holds content.
	/// </summary>
	internal override void EndPage()
	{
		// Stores a page only if it has content and is not already the last stored page. The depth
		// is raised only when the first page is stored.
		if (currentPage != null && !IsEmptyPage(currentPage))
		{
			if (pages.Count > 0)
			{
				if (!pages[pages.Count - 1].Equals(currentPage))
				{
					FinishLine();
				}
			}
			else
			{
				FinishLine();
				StateDepth++;
			}
		}
	}

	/// <summary>
	/// Leaves the current group once if clipping is pending.
	/// </summary>
	internal override void BeginClip()
	{
		// Pops once per arming. The flag is cleared so later calls do nothing until StartRun or a
		// copy sets it again.
		if (m_bDecideClip)
		{
			PopGroup();
			m_bDecideClip = false;
		}
	}

	/// <summary>
	/// Converts the <see cref="TransformMatrix2"/> object to <see cref="T:System.Drawing.Drawing2D.Matrix"/>.
	/// </summary>
	/// <param name="matrix">The matrix to convert from.</param>
	/// <returns>The <see cref="T:System.Drawing.Drawing2D.Matrix"/> object.</returns>
	internal static Matrix ToSystemMatrix(TransformMatrix2 matrix)
	{
		// Both conversions use the order m11, m12, m21, m22, dx, dy.
		float[] e = matrix.GetElements();
		return new Matrix(e[0], e[1], e[2], e[3], e[4], e[5]);
	}

	/// <summary>
	/// Converts the <see cref="T:System.Drawing.Drawing2D.Matrix"/> object to <see cref="TransformMatrix2"/>.
	/// </summary>
	/// <param name="matrix">The <see cref="T:System.Drawing.Drawing2D.Matrix"/> object to convert from.</param>
	/// <returns>The <see cref="TransformMatrix2"/> representing the matrix.</returns>
	internal static TransformMatrix2 ToAffine(Matrix matrix)
	{
		float[] e = matrix.Elements;
		return new TransformMatrix2(e[0], e[1], e[2], e[3], e[4], e[5]);
	}

	/// <summary>
	/// Sets the size of the drawing surface.
	/// </summary>
	/// <param name="value">
	/// <see cref="Size"/> object defining the drawing surface.
	/// </param>
	internal override void SetDimensions(Size value)
	{
		// The flip transform picks up a new height only at the next Initialize or ResetPage.
		if (!Dimensions.Equals(value))
		{
			Dimensions = value;
		}
	}

	internal override bool CanEdit()
	{
		return false;
	}

	/// <summary>
	/// Clears the current state of the surface.
	/// </summary>
	internal override void EndClip()
	{
		ResetPage();
		pages.Clear();
		StateDepth = 0;
	}

	/// <summary>
	/// Lowers the depth by one without going below zero: 3 becomes 2, and 1 becomes 0.
	/// </summary>
	internal override void EndClip(bool initialize)
	{
		ResetPage();
		if (initialize)
		{
			pages.Clear();
			StateDepth = 0;
		}
		else
		{
			StateDepth = StateDepth > 1 ? StateDepth - 1 : 0;
		}
	}

	private void ResetPage() {
		currentPage = null;
		lastElement = null;
		aoFlipPageTransform = new TransformMatrix2(1,
			0,
			0,
			-1,
			0,
			GetDimensions().Height);
	}

	public void Finish() {
	}

	public bool StartRun(string bookmark)
	{
		return StartRun((float) GetDimensions().Width, (float) GetDimensions().Height);
	}	

	/// <summary>
	/// Starts a new page of the given size and places the page transform on it.
	/// </summary>
	/// <returns>
	/// True when the page is created.
	/// </returns>
	public bool StartRun(float width, float height)
	{
		Matrix viewTransform;
		Matrix viewBox;
		IntRect offset;
		GroupElement2 aoSubGraphicsState;
		string stretch = GetString(PageFormatKey);
		
		viewTransform = GetMatrix(StringTable5.Lookup(-845046069));
		if (viewTransform != null)
		{
			// Off-diagonal ±1 means a 90 or 270 degree rotation. The page format property is
			// overwritten here, so the branches below read it again through GetString instead of
			// using stretch.
			if (viewTransform.Elements[1] == 1 && viewTransform.Elements[2] == -1
				|| viewTransform.Elements[1] == -1 && viewTransform.Elements[2] == 1)
			{
				if (!stretch.Equals(StringTable5.Lookup(-845046046)))
				{
					GetProperties()[StringTable5.Lookup(-845046193)] = StringTable5.Lookup(-845046046);
				}
			}
		}
		float defaultWidth;
		float defaultHeight;

		ExportSettings pageSize = ColorConverter2.FitSize(new ExportSettings((int)width, (int)height), GetString(PageFormatKey));
		Size sizeViewBox = pageSize.GetSize();

		defaultWidth = 0;
		defaultHeight = 0;
		// The offset's Y feeds the horizontal shift and its X the vertical shift.
		offset = GetResource(StringTable5.Lookup(-845046351));
		if ((offset.Y != 0 || offset.X != 0))
		{
			offset = ColorConverter2.FitOffset(GetResource(StringTable5.Lookup(-845046351)), GetString(PageFormatKey));
			defaultWidth = offset.Y;
			defaultHeight = offset.X;
		}

		currentPage = new ResizableBox(sizeViewBox.Width, sizeViewBox.Height);
		// Flips the y axis onto the page and applies the offset. With height 842 and no offset,
		// y=0 maps to 842 and y=842 maps to 0.
		viewBox = new Matrix(1, 0,
		                     0, -1,
		                     -defaultWidth, sizeViewBox.Height + defaultHeight);
		// if transform is 90 or 270 degrees with flipping.
		if (viewTransform != null)
		{
			// m12=1, m21=-1 is a +90 degree rotation. A matching format applies the inverse
			// rotation, otherwise the rotation itself. The translation then moves the content back
			// onto the page by one side length.
			if (viewTransform.Elements[1] == 1 && viewTransform.Elements[2] == -1)
			{
				if (GetString(PageFormatKey).Equals(StringTable5.Lookup(-845046046)))
				{
					Matrix ctmWithFlip = viewTransform.Clone();
					ctmWithFlip.Invert();

					viewBox.Multiply(ctmWithFlip);
					viewBox.Translate(-sizeViewBox.Height, 0);
				}
				else
				{
					viewBox.Multiply(viewTransform);
					viewBox.Translate(-sizeViewBox.Width, 0);
				}
			}
			else if (viewTransform.Elements[1] == -1 && viewTransform.Elements[2] == 1)
			{
				if (GetString(PageFormatKey).Equals(StringTable5.Lookup(-845046046)))
				{
					Matrix ctmWithFlip = viewTransform.Clone();
					ctmWithFlip.Invert();

					viewBox.Multiply(ctmWithFlip);
					viewBox.Translate(0, sizeViewBox.Height);
				}
				else
				{
					viewBox.Multiply(viewTransform);
					viewBox.Translate(0, sizeViewBox.Width);
				}
			}
		}

		aoSubGraphicsState = new GroupElement2();

		currentPage.AddChild(aoSubGraphicsState);
		currentGroup = aoSubGraphicsState;

		Flush();

		currentGroup = new GroupElement2();
		currentGroup.SetTransform(ToAffine(viewBox));
		aoSubGraphicsState.AddChild(currentGroup);
		StateDepth++;

		// Only nested pages, from the second level on, re-arm the pending clip pop and reapply the
		// saved matrix.
		if (StateDepth > 1)
		{
			m_bDecideClip = true;
			if (SavedMatrix != null && !SavedMatrix.IsIdentity)
			{
				AppendTransform(SavedMatrix);
			}
		}

		return true;
	}

	public void FinishLine()
	{
		pages.Add(currentPage);
		CurrentMatrix = new Matrix();
	}

	/// <summary>
	/// Acts only at the given depth. An empty first page is not stored.
	/// </summary>
	internal void CommitPageAtDepth(int i)
	{
		if (StateDepth == i)
		{
			if ((pages.Count > 0 && !pages[pages.Count - 1].Equals(currentPage))
			    || (pages.Count == 0 && currentPage != null && !IsEmptyPage(currentPage)))
			{
				FinishLine();
			}
		}
	}

	internal void SaveMatrix()
	{
		SavedMatrix = CurrentMatrix.Clone();
	}

	/// <summary>
	/// Gets the nesting level.
	/// </summary>
	public int GetDepth()
	{
		return StateDepth;
	}

	public void CopyStateFrom(IBorderSettings fgs)
	{			
		// fgs must be a PageCanvas, or the cast throws InvalidCastException.
		pages = ((PageCanvas) fgs).pages; // shares the list.
		currentGroup = ((PageCanvas) fgs).currentGroup; // Copies the reference
		StateDepth = fgs.GetDepth();
		currentPage = ((PageCanvas) fgs).currentPage;
	}
	
	internal override DrawingElement Duplicate()
	{
		PageCanvas dgs = new PageCanvas(this, true);

		// The copy keeps drawing into the current group. This instance moves into a new child
		// group pushed on the shared stack.
		PushGroup();
		return dgs;
	}

	internal DrawingElement CloneState() {
		PageCanvas dgs = new PageCanvas(this, true);
		return dgs;
	}

	internal DrawingElement CloneTranslated(double x, double y, double width, double height) {
		PageCanvas dgs = new PageCanvas(this, true);
		dgs.MoveTo(x, y);
		return dgs;
	}

	internal void PushGroup()
	{
		groupStack.Push(currentGroup);

		GroupElement2 oag = new GroupElement2();
		currentGroup.AddChild(oag);
		currentGroup = oag;

		groupDepth++;
	}

	/// <summary>
	/// With nothing pushed, this only logs and leaves currentGroup unchanged.
	/// </summary>
	internal void PopGroup()
	{
		if (groupStack.Count <= 0)
		{
			Console.Error.WriteLine(StringTable5.Lookup(-845046030));
			return;
		}
		groupDepth--;

		currentGroup = groupStack.Pop();
	}

	/// <summary>
	/// Each call opens a new group. The previous one is left first only when it holds a clip path
	/// and was opened here; otherwise the groups nest.
	/// </summary>
	internal override void ClosePath()
	{
		if (currentGroup.GetClipPath() != null && closePathPending)
		{
			PopGroup();
			closePathPending = false;
		}
		PushGroup();
		closePathPending = true;
	}

	internal override void DrawPath(GraphicsPath path)
	{
		PathElement shapeToMap = new PathConverter().ToGeometry(path);
		if (shapeToMap == null)
		{
			return;
		}
		if (!GetOutlinePen().Transform.IsIdentity)
		{
			shapeToMap.SetTransform(new TransformMatrix2(GetOutlinePen().Transform.Elements[0],
			                                             GetOutlinePen().Transform.Elements[1],
			                                             GetOutlinePen().Transform.Elements[2],
			                                             GetOutlinePen().Transform.Elements[3],
			                                             GetOutlinePen().Transform.Elements[4],
			                                             GetOutlinePen().Transform.Elements[5]));
		}
		shapeToMap.SetStroke(PenConverter.ConvertPen(GetOutlinePen(),
		                                             GetFill()));
		currentGroup.AddChild(shapeToMap);
		lastElement = shapeToMap;
	}

	internal override void FillPath(GraphicsPath path)
	{
		PathElement shapeToMap = new PathConverter().ToGeometry(path);

		if (shapeToMap == null || shapeToMap.GetCount() == 0)
		{
			return;
		}

		shapeToMap = PathConverter.InflateSmallBounds(shapeToMap);
		shapeToMap.SetFill(BrushMapper.ConvertBrush(GetFill()));
		currentGroup.AddChild(shapeToMap);
		lastElement = shapeToMap;
	}

	internal override void DrawImage2(Bitmap img, Matrix matrix, Color fillColor) {
		ImageElement5 oat = CreateImage(img);
		if (oat != null) {
			DrawImage(oat, matrix);
		}
	}

	private ImageElement5 CreateImage(Bitmap img) {
		byte[] data = null;
		// 1bpp indexed images are encoded with the current fill colour. The fill must be a
		// SolidBrush, or the cast throws.
		if (img.PixelFormat == PixelFormat.Format1bppIndexed) {
			data = BitmapEncoder.ToPdfImageBytes(img, ((SolidBrush) GetFill()).Color);
		}
		else {
			data = BitmapEncoder.BitmapToBytes(img, ImageFormat.Png);
		}
		
		if (data == null || data.Length == 0) {
			return null;
		}
		
		return new ImageElement5(new PointF(), img.Size, data);
	}

	private void DrawImage(ImageElement5 imageElement, Matrix matrix) {
		// The transform lives on a wrapper group, so the image element stays at the origin with
		// its pixel size.
		GroupElement2 imageContainer = new GroupElement2();
		imageContainer.SetTransform(new TransformMatrix2(matrix.Elements[0], matrix.Elements[1],  
			matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5]));
		currentGroup.AddChild(imageContainer);
		imageContainer.AddChild(imageElement);
	}

	internal static void SaveJpeg(Bitmap image, ImageFormat format, Stream stream) {
		ImageCodecInfo cInfo = FindCodec(format);
		if (cInfo == null) {
			throw new IOException(typeof (PageCanvas).ToString() + StringTable5.Lookup(-845046109) + format.ToString() + StringTable5.Lookup(-845045948));
		}
		
		using (EncoderParameters eps = new EncoderParameters(1)) {
			// Quality is the only encoder parameter passed, whatever the format.
			EncoderParameter ep0 = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
			eps.Param[0] = ep0;
			image.Save(stream, cInfo, eps);
		}
	}

	/// <summary>
	/// Returns null for formats with no installed encoder; SaveJpeg then throws IOException.
	/// </summary>
	internal static ImageCodecInfo FindCodec(ImageFormat format) {
		if (!imgEncoders.ContainsKey(format.Guid)) {
			return null;
		}
		
		return imgEncoders[format.Guid];
	}
	
	internal override void DrawTagged(object imgData, string imgID, Bitmap img, Matrix matrix) {
		// Reuse depends on imgData equality and hash. A null imgData cannot be a dictionary key.
		if (!imgCache.ContainsKey(imgID)) {
			imgCache[imgID] = new Dictionary<object, ImageElement5>();
		}
		
		Dictionary<object, ImageElement5> smallCache = imgCache[imgID];
		ImageElement5 imgElement = null;
		if (smallCache != null) {
			if (smallCache.ContainsKey(imgData)) {
				imgElement = smallCache[imgData];
			}
			else {
				imgElement = CreateImage(img);
				// A null result is cached too, so a failed encoding is not retried for this key
				// and nothing is drawn.
				smallCache[imgData] = imgElement;
			}
		}
		
		if (imgElement != null) {
			DrawImage(imgElement, matrix);
		}
	}
	
	internal override void DrawText(string text, double width, double height)
	{
		StyledFont font = FontCache5.PrepareFont((FontInstance) GetFont(), ResourceSet, this);

		PenSettings background = PenConverter.ConvertPen(GetOutlinePen(),
		                                                 GetFill());
		BrushBase3 fill = background.GetSource();
		Matrix fontMatrix = GetFont().TransformMatrix();

		// Stroked text modes
		if (Blend == BlendMode6.Stroke ||
		    Blend == BlendMode6.FillStroke)
		{
			// Divides by the font matrix x scale because the enclosing layer applies that scale
			// again. For example, a Rotation of 2 with scale 10 gives a width of 0.2.
			background.SetWidth((float) Rotation / fontMatrix.Elements[0]);
			fill = null;
		}
		else // Text is filled
		{
			background = null;
			fill = BrushMapper.ConvertBrush(GetFill());

			// Modify a geometry scale pattern for text
			if (fill is GradientWrapper)
			{
				// Undoes the font scale, the y flip and the current matrix scale, so the gradient
				// is not stretched by the text transforms. Font scale 12 and current scale 2
				// shrink the gradient x by 1/24.
				Matrix geoEffect = fontMatrix.Clone();
				geoEffect.Scale(1, -1);
				geoEffect.Scale(
					CurrentMatrix.Elements[0],
					CurrentMatrix.Elements[3]);
				geoEffect.Invert();
				((GradientWrapper) fill).SetHandler(new TransformMatrix2(geoEffect.Elements[0], geoEffect.Elements[1], geoEffect.Elements[2], geoEffect.Elements[3], geoEffect.Elements[4], geoEffect.Elements[5]));
			}
		}
		
		SizeF s = font.MeasureSize(text);
		float fontSizeRaising = 0f;
		if (background != null)
		{
			fontSizeRaising = background.GetWidth();
		}
		
		// Synthetic fonts replace the passed height with the negative font height as the baseline
		// offset.
		if (((FontInstance) GetFont()).IsSynthetic())
		{
			height = -font.Height();
		}

		TextElement svgText = new TextElement(font, fill,
		                                      background, fontSizeRaising,
		                                      new PointF(0, 0),
		                                      text,
		                                      s,
		                                      0);

		// When Transform d is non-zero, the text keeps a unit diagonal and the layer uses the font
		// matrix as is. When d is zero, the text takes the Transform diagonal and the layer
		// negates the font matrix d.
		if (Transform.Elements[3] != 0)
		{
			svgText.ApplyTransform(new TransformMatrix2(1, Transform.Elements[1],
				-Transform.Elements[2], 1, 0, (float) height));
		}
		else
		{ 
			svgText.ApplyTransform(new TransformMatrix2(Transform.Elements[0], Transform.Elements[1],
				-Transform.Elements[2], Transform.Elements[3], 0, (float) height));
		}

		GroupElement2 currentLayer = new GroupElement2();

		if (Transform.Elements[3] != 0)
		{
			currentLayer.SetTransform(new TransformMatrix2(fontMatrix.Elements[0],
							fontMatrix.Elements[1],
							fontMatrix.Elements[2],
							fontMatrix.Elements[3],
							fontMatrix.Elements[4],
							fontMatrix.Elements[5]));
		}
		else
		{
			currentLayer.SetTransform(new TransformMatrix2(fontMatrix.Elements[0],
							fontMatrix.Elements[1],
							fontMatrix.Elements[2],
							-fontMatrix.Elements[3],
							fontMatrix.Elements[4],
							fontMatrix.Elements[5]));
		}

		currentGroup.AddChild(currentLayer);
		currentLayer.AddChild(svgText);

		lastElement = svgText;

		WriteText(text);
	}

	/// <summary>
	/// Picks one of three ways to add the matrix. An empty group with no clip path takes the matrix
	/// folded into its own transform. An empty clipped group gets a child group, so the clip stays
	/// in the group's space. A group that already has children gets a new sibling group, so the
	/// children drawn earlier keep their old transform. In that last case the parent must be a
	/// GroupElement2, or the cast throws InvalidCastException.
	/// </summary>
	internal void AppendTransform(Matrix matrix)
	{
		if (currentGroup.GetTransform() == null)
		{
			currentGroup.SetTransform(new TransformMatrix2());
		}

		if (currentGroup.GetCount() == 0)
		{
			if (currentGroup.GetClipPath() == null)
			{
				Matrix m = ToSystemMatrix(currentGroup.GetTransform());
				// Matrix.Multiply prepends by default, so the new matrix applies before the
				// group's existing transform, in the group's local coordinates.
				m.Multiply(matrix);

				currentGroup.SetTransform(new TransformMatrix2(m.Elements[0],
					m.Elements[1],
					m.Elements[2],
					m.Elements[3],
					m.Elements[4],
					m.Elements[5]));
			}
			else
			{
				GroupElement2 g = new GroupElement2();
				g.SetTransform(new TransformMatrix2(matrix.Elements[0],
					matrix.Elements[1],
					matrix.Elements[2],
					matrix.Elements[3],
					matrix.Elements[4],
					matrix.Elements[5]));

				currentGroup.AddChild(g);
				currentGroup = g;
			}
		}
		else
		{
			GroupElement2 tempSg = new GroupElement2();
			tempSg.SetTransform(currentGroup.GetTransform().Clone());
			tempSg.GetTransform().Multiply(
				new TransformMatrix2(matrix.Elements[0],
					matrix.Elements[1],
					matrix.Elements[2],
					matrix.Elements[3],
					matrix.Elements[4],
					matrix.Elements[5]));

			((GroupElement2) currentGroup.GetParent()).AddChild(tempSg);
			currentGroup = tempSg;
		}
	}

	internal override Matrix CreateMatrix()
	{
		return CurrentMatrix.Clone();
	}

	/// <summary>
	/// Appends only the difference between the current and the target matrix, val ×
	/// inverse(CurrentMatrix). For example, current translate(10,0) and target translate(30,0)
	/// append translate(20,0).
	/// </summary>
	internal override void ApplyMatrix(Matrix val) {
		Matrix afnNeg = CurrentMatrix.Clone();
		afnNeg.Invert();
		afnNeg.Multiply(val);

		AppendTransform(afnNeg);
		CurrentMatrix = val;
	}

	internal override void MultiplyTransform(Matrix matrix) {
		CurrentMatrix.Multiply(matrix);
		AppendTransform(matrix);
	}

	internal override void MoveTo(double tx, double ty) {
		CurrentMatrix.Translate((float)tx, (float)ty);
		AppendTransform(new Matrix(1f, 0f, 0f, 1f, (float)tx, (float)ty));
	}

	internal override void Rotate(double angle) {
		// The angle is in radians. CurrentMatrix.Rotate takes degrees, while the appended matrix
		// uses cos and sin directly. π/2 gives 90° and the matrix (0,1,-1,0).
		CurrentMatrix.Rotate((float)(angle * (180.0 / Math.PI)));
		AppendTransform(new Matrix((float)Math.Cos(angle), (float)Math.Sin(angle), 
			-(float)Math.Sin(angle), (float)Math.Cos(angle), 0, 0));
	}

	/// <summary>
	/// Scales by scaleX and scaleY, both in CurrentMatrix and in the group tree.
	/// </summary>
	internal override void LineTo(double scaleX, double scaleY) {
		CurrentMatrix.Scale((float)scaleX, (float)scaleY);
		AppendTransform(new Matrix((float)scaleX, 0f, 0f, (float)scaleY, 0f, 0f));
	}

	internal override void Shear(double shearX, double shearY) {
		CurrentMatrix.Shear((float)shearX, (float)shearY);
		// m12=shearY and m21=shearX, the same layout Matrix.Shear uses.
		AppendTransform(new Matrix(1f, (float)shearY,
			(float)shearX, 1f, 0f, 0f));
	}

	private GraphicsPath TransformClip(Matrix mtx, GraphicsPath path)
	{
		if (path == null)
		{
			return null;
		}
		
		GraphicsPath clipPath = (GraphicsPath) path.Clone();
		clipPath.Transform(mtx);
		return clipPath;
	}

	private GraphicsPath TransformClip(GraphicsPath path)
	{
		return TransformClip(CreateMatrix(), path);
	}

	/// <summary>
	/// Updates the clipping region of this <see cref="PageCanvas" /> object 
	/// to the portion of the drawing surface defined by the specified <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />.
	/// </summary>
	/// <param name="path"><see cref="T:System.Drawing.Drawing2D.GraphicsPath" /> that bounds the clipping area.</param>
	internal override void AddPath(GraphicsPath path)
	{
		IntersectClip(path);
	}

	/// <summary>
	/// Clips from specified path using Intersection.
	/// </summary>
	protected void IntersectClip(GraphicsPath path)
	{
		// The clip is kept in device space through the current matrix. Two clips intersect only by
		// their bounding rectangles: bounds (0,0,100,100) and (50,50,100,100) give (50,50,50,50).
		// A null path clears the stored clip.
		GraphicsPath clip = TransformClip(path);
		if (clipPath != null)
		{
			if (clip != null)
			{
				RectangleF rect = clipPath.GetBounds();
				rect.Intersect(clip.GetBounds());
				clipPath = new GraphicsPath();
				clipPath.AddRectangle(rect);
			}
			else
			{
				clipPath = null;
			}
		}
		else
		{
			clipPath = clip != null ? (GraphicsPath) clip.Clone() : null;
		}

		// The untransformed path goes into the tree, because the enclosing groups already carry
		// the transform.
		AddPathElement(path);
	}

	internal void AddPathElement(GraphicsPath path)
	{
		if (path == null) return;
		PathElement p = new PathConverter().ToGeometry(path);

		if (p == null) return; 

		// An empty, unclipped group takes the clip itself. Otherwise a nested group is opened, so
		// existing children stay unclipped and the new clip combines with the outer clip by
		// nesting.
		if (currentGroup.GetCount() == 0 && currentGroup.GetClipPath() == null)
		{
			currentGroup.SetClipPath(p);
		}
		else
		{
			GroupElement2 oie = new GroupElement2();
			oie.SetClipPath(p);
			currentGroup.AddChild(oie);
			currentGroup = oie;
		}
	}

	/// <summary>
	/// Sets the width of the outline pen of this <see cref="PageCanvas" /> object.
	/// </summary>
	/// <param name="width">Width, in world units, of the outline pen.</param>
	internal override void SetPenWidth(float width)
	{
		GetOutlinePen().Width = width;
	}

	/// <summary>
	/// Sets the <see cref="P:System.Drawing.Pen.StartCap" /> and <see cref="P:System.Drawing.Pen.EndCap" />
	/// properties of the outline pen to the specified <see cref="T:System.Drawing.Drawing2D.LineCap" />.
	/// </summary>
	/// <param name="cap"><see cref="T:System.Drawing.Drawing2D.LineCap" /> enumeration that represents the cap value for this pen.</param>
	internal override void SetLineCap(LineCap cap)
	{
		GetOutlinePen().StartCap = cap;
		GetOutlinePen().EndCap = cap;
	}

	/// <summary>
	/// Sets the <see cref="P:System.Drawing.Pen.LineJoin" /> property of the outline pen
	/// to the specified <see cref="T:System.Drawing.Drawing2D.LineJoin" />.
	/// </summary>
	/// <param name="join"><see cref="T:System.Drawing.Drawing2D.LineJoin" /> enumeration that specifies the join style for the ends of two consecutive lines drawn with <see cref="T:System.Drawing.Pen" />.</param>
	///
	/// <remarks>
	/// A join style determines how two consecutive lines or curves drawn with <see cref="T:System.Drawing.Pen" /> are joined together.
	/// </remarks>
	internal override void SetLineJoin(LineJoin join)
	{
		GetOutlinePen().LineJoin = join;
	}

	/// <summary>
	/// Sets the miter limit of the outline pen.
	/// </summary>
	/// <param name="miter">The miter limit.</param>
	internal override void SetMiterLimit(float miter)
	{
		GetOutlinePen().MiterLimit = miter;
	}

	/// <summary>
	/// Sets the line dash pattern for the outline pen.
	/// </summary>
	/// <param name="pattern">An array of numbers representing a dash pattern.</param>
	/// <param name="phase">A number representing phase offset.</param>
	/// <param name="cap">A <see cref="T:System.Drawing.Drawing2D.DashCap" /> enumeration representing dash cap style.</param>
	/// <param name="scale">A number representing pattern scale.</param>
	internal override void SetDashPattern(double[] pattern, double phase, DashCap cap, float scale)
	{
		float[] tempPattern = new float[pattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			tempPattern[i] = (float)pattern[i];
		}
        // An empty pattern switches to a solid line and leaves the offset and cap unchanged. A
        // null pattern throws NullReferenceException at Length.
        if (tempPattern.Length == 0)
        {
            GetOutlinePen().DashStyle = DashStyle.Solid;
            return;
        }
		GetOutlinePen().DashPattern = tempPattern;
		GetOutlinePen().DashOffset = (float)phase;
		GetOutlinePen().DashCap = cap;			
	}

	/// <summary>
	/// Sets the color of the outline pen to the color of the specified <see cref="T:System.Drawing.SolidBrush" />.
	/// </summary>
	/// <param name="brush"><see cref="T:System.Drawing.SolidBrush" /> object that defines the color.</param>
	internal override void ApplyBrush(SolidBrush brush)
	{
		GetOutlinePen().Color = brush.Color;
	}

	/// <summary>
	/// Sets the <see cref="P:System.Drawing.Pen.Brush" /> property of the outline pen
	/// to the specified <see cref="T:System.Drawing.Drawing2D.LinearGradientBrush" />.
	/// </summary>
	/// <param name="brush"><see cref="T:System.Drawing.Drawing2D.LinearGradientBrush" /> object that defines the characteristics of the pen.</param>
	internal override void ApplyBrush(LinearGradientBrush brush)
	{
		ApplyBrush((Brush) brush);
	}

	/// <summary>
	/// Sets the <see cref="P:System.Drawing.Pen.Brush" /> property of the outline pen
	/// to the specified <see cref="T:System.Drawing.TextureBrush" />.
	/// </summary>
	/// <param name="brush"><see cref="T:System.Drawing.TextureBrush" /> object that defines the characteristics of the pen.</param>
	internal override void ApplyBrush(TextureBrush brush)
	{
		ApplyBrush((Brush) brush);
	}

	/// <summary>
	/// Sets the <see cref="P:System.Drawing.Pen.Brush" /> property of the outline pen
	/// to the specified <see cref="T:System.Drawing.Brush" />.
	/// </summary>
	/// <param name="brush"><see cref="T:System.Drawing.Brush" /> object that defines the characteristics of the pen.</param>
	internal override void ApplyBrush(Brush brush)
	{
		GetOutlinePen().Brush = brush;
	}

	internal override void AddBookmark(string bookmark)
	{
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-845045941);
	}

	/// <summary>
	/// Rebuilds character maps only when the font changes. A registered name whose font has the
	/// same original name gets a new map that replaces the registered one; any other registered
	/// name reuses its map.
	/// </summary>
	internal override void SetEffect(ClipRegion2 font)
	{
		if (GetFont().GetHashCode2() != font.GetHashCode2())
		{
			base.SetEffect(font);
			ResourceSet = HandlerRegistry.GetInstance().Get(StringTable5.Lookup(-845045925));
			string[] languages = GetFont().GetLanguages();
			if (languages != null)
			{
				string fontName = font.GetName();
				bool isSubset = ((FontInstance) GetFont()).IsEmbeddedSubset();
				if (HandlerRegistry.GetInstance().Contains(fontName))
				{
					string originalName = ((FontInstance) GetFont()).GetOriginalName();
					if (originalName != null && originalName.Equals(fontName))
					{
						Dictionary<string, CodeMapping> mappings = GetFont().GetCodeMappings();
						ResourceSet = new CharacterMap(languages, mappings, originalName, isSubset);
						HandlerRegistry.GetInstance().Register(originalName, ResourceSet);
						return;
					}
					ResourceSet = HandlerRegistry.GetInstance().Get(fontName);
					return;
				}
				Dictionary<string, CodeMapping> codeMappings = GetFont().GetCodeMappings();
				ResourceSet = new CharacterMap(languages, codeMappings, fontName, isSubset);
				HandlerRegistry.GetInstance().Register(fontName, ResourceSet);
			}
		}
	}

	internal override void ReportError(string message)
	{
		// Errors are recorded only when the ResourceKeyA flag is set, and printed only when
		// logging is enabled.
		if (GetBool(ResourceKeyA))
		{
			if (Clip.IsLoggingEnabled())
			{
				Console.Error.WriteLine(message);
			}
			Clip.GetErrors().Add(new MessageException(StringTable5.Lookup(-845045908) + message));
		}
	}

	internal string GetPageName()
	{
		return ContentTextReader.ReadText(this);
	}

	internal override void ApplyEffect(ClipRegion2 font, string text)
	{
		TextElement lastText = lastElement as TextElement;
		if (lastText == null)
		{
			return;
		}
		// A lone 'ÿ' in a non-symbol font is replaced by a fixed table string.
		if (text.Length == 1 && text.Contains(new string(new char[] {'ÿ'})) && !((FontInstance) font).GetFontHandle().IsSymbolFont())
		{
			text = StringTable5.Lookup(-844756260);
		}
		lastText.ClearText();
		lastText.SetText(text, font.GetStyledFont().MeasureString(text));
	}

	internal List<ResizableBox> GetElements()
	{
		return pages;
	}

	private void WriteText(string text)
	{
		FontPatcher.WriteCheckedText(GetFont(), text, ResourceSet, this);
	}

	/// <summary>
	/// Stops at the first non-empty child. A bitmap exactly the size of the page counts as empty,
	/// as do zero-length quads, images with no bytes, unknown element types and containers without
	/// children.
	/// </summary>
	private bool IsEmptyPage(Container3 container)
	{
		bool isEmpty = true;
		for (int i = 0; i < container.GetCount(); i++)
		{
			Element4 child = container[i];
			if (child is Container3)
			{
				isEmpty = IsEmptyPage((Container3) child);
			}
			else if (child is TextElement)
			{
				TextElement textElement = (TextElement) child;
				isEmpty = textElement.GetText() == null || textElement.GetText().Length == 0;
			}
			else if (child is BitmapElement)
			{
				BitmapElement bitmap = (BitmapElement) child;
				BoundsCalculator4 calculator = new BoundsCalculator4();
				if (calculator.GetBounds(bitmap).Size != (SizeF) GetDimensions())
				{
					isEmpty = bitmap.GetItems() == null || bitmap.GetItems().Count == 0;
				}
			}
			else if (child is QuadShape)
			{
				QuadShape quad = (QuadShape) child;
				PointF start = quad.GetShape().GetStart();
				isEmpty = start == quad.GetShape().GetEnd();
			}
			else if (child is ImageElement5)
			{
				ImageElement5 image = (ImageElement5) child;
				isEmpty = image.GetBytes() == null || image.GetBytes().Length == 0;
			}
			else
			{
				isEmpty = true;
			}
			if (!isEmpty)
			{
				break;
			}
		}
		return isEmpty;
	}
	
	private static readonly string TypeName = typeof(PageCanvas).FullName;

	public static readonly string BlankKey = StringTable5.Lookup(-845046280);

	public static readonly string ImageKey = StringTable5.Lookup(-844740068);

	public static readonly string ImageColorKey = StringTable5.Lookup(-845046378);

	public static readonly string PageSizeKey = StringTable5.Lookup(-845046368);

	public static readonly string OffsetKey = StringTable5.Lookup(-845046351);

	public static readonly string PageFormatKey = StringTable5.Lookup(-845046193);
	public static readonly string PageTypeKey = StringTable5.Lookup(-845046179);
	public static readonly string OrientationKey = StringTable5.Lookup(-845046163);
	public static readonly string ResourceKeyA = TypeName + StringTable5.Lookup(-845046148);
	public static readonly string ResourceKeyB = TypeName + StringTable5.Lookup(-845046249);
	public static readonly string FontKey = StringTable5.Lookup(-845046236);
	internal bool m_bDecideClip = true;
	/// <summary>
	/// Cache of encoded images, keyed by image id and image data.
	/// </summary>
	private Dictionary<string, Dictionary<object, ImageElement5>> imgCache = new Dictionary<string, Dictionary<object, ImageElement5>>();
	/// <summary>
	/// Static, so all instances share it. Each Initialize or ResetPage overwrites it with the flip
	/// for that instance's height.
	/// </summary>
	private static TransformMatrix2 aoFlipPageTransform;
	internal System.Drawing.Drawing2D.Matrix CurrentMatrix;
	protected System.Drawing.Drawing2D.Matrix SavedMatrix;
	
	/// <summary>
	/// Stores the path used for clipping.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath clipPath;
	
	internal IValueFormatter ResourceSet;
	
	/// <summary>
	/// Nesting level
	/// </summary>
	protected int StateDepth;
	
	/// <summary>
	/// List used to hold pages.
	/// </summary>
	private System.Collections.Generic.List<ResizableBox> pages;

	/// <summary>
	/// Root container of the current page.
	/// </summary>
	private ResizableBox currentPage;

	/// <summary>
	/// Current container for manipulation.
	/// </summary>
	private GroupElement2 currentGroup;
	
	/// <summary>
	/// The last path or text element that was added.
	/// </summary>
	private Element4 lastElement;

	/// <summary>
	/// Enclosing containers.
	/// </summary>
	private System.Collections.Generic.Stack<GroupElement2> groupStack;

	private bool closePathPending;

	/// <summary>
	/// Container indent
	/// </summary>
	private int groupDepth;
	
	/// <summary>
	///  Cached image encoders
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<System.Guid, System.Drawing.Imaging.ImageCodecInfo> imgEncoders;
}
