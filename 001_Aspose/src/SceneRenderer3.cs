/// <summary>
/// Builds one PDF page: drawing operators go to a content-stream canvas, images and forms go to a
/// resource registry, links and shapes become annotations, and tagged content is recorded in the
/// document's structure tree. The constructor scales oversized pages with a user unit, saves a
/// graphics state and flips the y axis; PopTransform restores that saved state. Calls must come in
/// pairs: ApplyLineStyle then WriteMarker, and SetFill, then path appends, then WriteFillStyle,
/// because each pair saves and then restores graphics state. The pairs also share state:
/// currentShape and the marked-content id. Serialize writes the page dictionary, then the canvas.
/// </summary>
internal sealed class SceneRenderer3 : FontMetricsBase
{
	/// <summary>
	/// Largest page side allowed at user unit 1; a larger page is divided down by a bigger
	/// userUnit.
	/// </summary>
	private static readonly double MaxPageExtent = 14400.0;

	private float pageWidth;

	private float pageHeight;

	private Canvas2 canvas;

	/// <summary>
	/// Page scale factor; it stays 1 unless a side exceeds MaxPageExtent, and it is only written to
	/// the dictionary when above 1.
	/// </summary>
	private int userUnit = 1;

	/// <summary>
	/// Parent-tree key for this page's marked content; it stays -1 until the first tagged non-link
	/// element needs one.
	/// </summary>
	private int structParentsIndex = -1;

	/// <summary>
	/// Last marked-content id issued; NextId pre-increments, so the first id is 0, and -1 means
	/// none has been issued yet.
	/// </summary>
	private int markedContentId = -1;

	[FieldFlag]
	private FilledShape currentShape;

	private FillRenderer fillRenderer;

	private PathPainter pathPainter;

	private PathWriter pathWriter;

	private PdfGraphicsWriter graphicsWriter;

	private ResourceRegistry resources;

	/// <summary>
	/// Created on first use by GetAnnotations; while it is null, the dictionary has no annotation
	/// array.
	/// </summary>
	private ElementList2 annotations;

	private bool grayscale;

	public SceneRenderer3(BlockStore document, float width, float height, bool grayscale)
		: base(document)
	{
		// Scaling is skipped for PDF/A output, so such pages keep their full size with user unit
		// 1.
		if (!document.GetOptions().IsPdfACompliant())
		{
			// Example: width 20000 gives 20000 > 14400, so userUnit = (int)(20000/14400 + 1) = 2.
			// The height test then compares against 28800, so it can only raise the unit.
			if ((double)width > MaxPageExtent * (double)userUnit)
			{
				userUnit = (int)((double)width / MaxPageExtent + 1.0);
			}
			if ((double)height > MaxPageExtent * (double)userUnit)
			{
				userUnit = (int)((double)height / MaxPageExtent + 1.0);
			}
		}
		// Stored page size is in user units; for example, 20000 with userUnit 2 gives 10000.
		pageWidth = (float)((double)width / (double)userUnit);
		pageHeight = (float)((double)height / (double)userUnit);
		this.grayscale = grayscale;
		canvas = new Canvas2(Document);
		pathWriter = new PathWriter(null, canvas);
		resources = new ResourceRegistry();
		graphicsWriter = new PdfGraphicsWriter(document, resources);
		// The document holds the current graphics writer; DrawMetafile and DrawPicture swap it out
		// and restore this one.
		document.SetGraphicsWriter(graphicsWriter);
		fillRenderer = new FillRenderer(Document, Document.GetResourceCache(), resources, graphicsWriter, canvas);
		pathPainter = new PathPainter(Document, Document.GetResourceCache(), resources, graphicsWriter, canvas);
		pathPainter.SetGrayscale(grayscale);
		// Saves the state that PopTransform restores, then maps (x, y) to (x/u, pageHeight − y/u).
		// This scales by the user unit and turns y-down drawing coordinates into PDF's bottom-left
		// origin.
		graphicsWriter.SaveState(canvas);
		graphicsWriter.ApplyMatrix(new System.Drawing.Drawing2D.Matrix((float)(1.0 / (double)userUnit), 0f, 0f, (float)(-1.0 / (double)userUnit), 0f, pageHeight), canvas, 9);
	}

	public void PopTransform()
	{
		graphicsWriter.RestoreState(canvas);
	}

	public void ApplyLineStyle(DrawingElement element)
	{
		LineStyle2 anchor = element.GetAnchor();
		// Only anchors whose kind is not None open marked content; WriteMarker writes the matching
		// close.
		if (anchor != null && anchor.GetKind() != LineCapKind.None)
		{
			// Artifact and Background get fixed openers without an id. Every other kind takes a
			// fresh id from NextId, and WriteMarker later records that id through markedContentId.
			if (anchor.GetKind() == LineCapKind.Artifact)
			{
				canvas.Write(StringTable.Get(-301289646));
			}
			else if (anchor.GetKind() == LineCapKind.Background)
			{
				canvas.Write(StringTable.Get(-301290340));
			}
			else
			{
				canvas.Write(StringTable.Get(-301290368) + NumberFormatter.Format(NextId()) + StringTable.Get(-301290250));
			}
		}
		// Saved state is undone by RestoreTransform at the start of WriteMarker.
		PushTransform((Transformable)element);
	}

	private ArrayExpression GetStructureParent(LineStyle2 anchor)
	{
		// The root is the structure tree's first element; only its last child is reused, and only
		// when that child's group equals the anchor's group.
		ArrayExpression root = (ArrayExpression)Document.GetStructureTree().GetElements()[0];
		if (root.GetItems().Count > 0)
		{
			int index = root.GetItems().Count - 1;
			ContainerNode last = (ContainerNode)root.GetItems()[index];
			if (last.GetGroup() == anchor.GetGroup())
			{
				// A group with no container, such as one made for a Section, is itself the parent.
				if (!last.HasContainer())
				{
					return last;
				}
				ChildContainer container = (ChildContainer)last.GetItems()[0];
				if (anchor.GetKind() != LineCapKind.Cell)
				{
					return container;
				}
				// PrimaryIndex and SecondaryIndex are the lowest and highest row indices the
				// container holds; a negative PrimaryIndex means no rows exist yet.
				if (container.PrimaryIndex >= 0)
				{
					ArrayExpression row;
					// In range: with PrimaryIndex 2, SecondaryIndex 5 and index 4, the row is
					// child 4 − 2 = 2.
					if (anchor.GetIndex() <= container.SecondaryIndex)
					{
						if (anchor.GetIndex() >= container.PrimaryIndex)
						{
							row = (ArrayExpression)container.GetChildren()[anchor.GetIndex() - container.PrimaryIndex];
						}
						else
						{
							// Below range: with PrimaryIndex 5 and index 2, blank rows for 4 and 3
							// are inserted at the front, then row 2, so children stay ordered by
							// index.
							for (int num = container.PrimaryIndex - 1; num > anchor.GetIndex(); num--)
							{
								container.InsertChild(0, new ArrayExpression(Document, StringTable.Get(-301290271)));
							}
							row = new ArrayExpression(Document, StringTable.Get(-301290271));
							container.InsertChild(0, row);
							container.PrimaryIndex = anchor.GetIndex();
						}
					}
					else
					{
						// Above range: with SecondaryIndex 5 and index 8, blank rows 6 and 7 are
						// appended, then row 8.
						for (int i = container.SecondaryIndex + 1; i < anchor.GetIndex(); i++)
						{
							container.AddChild(new ArrayExpression(Document, StringTable.Get(-301290271)));
						}
						row = new ArrayExpression(Document, StringTable.Get(-301290271));
						container.AddChild(row);
						container.SecondaryIndex = anchor.GetIndex();
					}
					// Each call adds a new cell to the chosen row, qualified with this page's
					// reference.
					ArrayExpression cell = new ArrayExpression(Document, StringTable.Get(-301290273));
					cell.SetQualifier(GetReference());
					row.AddElement(cell);
					return cell;
				}
				ArrayExpression firstRow = new ArrayExpression(Document, StringTable.Get(-301290271));
				container.AddChild(firstRow);
				container.PrimaryIndex = anchor.GetIndex();
				container.SecondaryIndex = anchor.GetIndex();
				ArrayExpression firstCell = new ArrayExpression(Document, StringTable.Get(-301290273));
				firstCell.SetQualifier(GetReference());
				firstRow.AddElement(firstCell);
				return firstCell;
			}
		}
		// A section is a bare group without a container, so a later matching anchor returns it at
		// the HasContainer check.
		if (anchor.GetKind() == LineCapKind.Section)
		{
			ContainerNode section = new ContainerNode(Document, StringTable.Get(-301290283), anchor.GetGroup());
			root.AddElement(section);
			return section;
		}
		// Other kinds get a group holding one ChildContainer; a Cell also gets its first row and
		// cell at once.
		ContainerNode group = new ContainerNode(Document, StringTable.Get(-301290437), anchor.GetGroup());
		root.AddElement(group);
		ChildContainer newContainer = new ChildContainer(Document);
		group.AddElement(newContainer);
		group.SetHasContainer(true);
		if (anchor.GetKind() != LineCapKind.Cell)
		{
			return newContainer;
		}
		ArrayExpression newRow = new ArrayExpression(Document, StringTable.Get(-301290271));
		newContainer.AddChild(newRow);
		newContainer.PrimaryIndex = anchor.GetIndex();
		newContainer.SecondaryIndex = anchor.GetIndex();
		ArrayExpression newCell = new ArrayExpression(Document, StringTable.Get(-301290273));
		newCell.SetQualifier(GetReference());
		newRow.AddElement(newCell);
		return newCell;
	}

	private static string GetTagName(LineCapKind kind)
	{
		// Several kinds share tag strings: Paragraph with Section, and Artifact with Formula,
		// Caption, Note, Quote and Code. Any other kind throws.
		return kind switch
		{
			LineCapKind.Cell => StringTable.Get(-301290454), 
			LineCapKind.Paragraph => StringTable.Get(-301290463), 
			LineCapKind.Section => StringTable.Get(-301290463), 
			LineCapKind.Heading => StringTable.Get(-301290468), 
			LineCapKind.Figure => StringTable.Get(-301290481), 
			LineCapKind.Background => StringTable.Get(-301290375), 
			LineCapKind.Artifact => StringTable.Get(-301290391), 
			LineCapKind.Formula => StringTable.Get(-301290391), 
			LineCapKind.Caption => StringTable.Get(-301290391), 
			LineCapKind.Note => StringTable.Get(-301290391), 
			LineCapKind.Quote => StringTable.Get(-301290391), 
			LineCapKind.Code => StringTable.Get(-301290391), 
			_ => throw new System.ArgumentException(StringTable.Get(-301290395)), 
		};
	}

	public void WriteMarker(DrawingElement element)
	{
		// Undoes the state that ApplyLineStyle pushed for the same element.
		RestoreTransform((Transformable)element);
		DrawableNode annotation = null;
		// Only a link built from the style is kept as annotation; the node built from an outline
		// is not, so that element takes the plain-content branch below.
		if (element.GetOutline() != null)
		{
			CreateShapeNode(element.GetOutline());
		}
		else if (element.GetStyle() != null)
		{
			annotation = CreateTextNode(element.GetStyle());
		}
		LineStyle2 anchor = element.GetAnchor();
		if (anchor != null && anchor.GetKind() != LineCapKind.None)
		{
			// The close is written for every tagged kind; Artifact and Background then return, so
			// they never enter the structure tree.
			canvas.Write(StringTable.Get(-301290056));
			if (anchor.GetKind() == LineCapKind.Artifact || anchor.GetKind() == LineCapKind.Background)
			{
				return;
			}
			ArrayExpression parent = GetStructureParent(anchor);
			if (annotation != null)
			{
				// Link structure: a tagged element holds a link node, and that link node holds an
				// object reference to the annotation and a marked-content entry carrying the
				// current id.
				ArrayExpression tagged = new ArrayExpression(Document, GetTagName(anchor.GetKind()));
				tagged.SetQualifier(GetReference());
				tagged.SetUri(anchor.GetUri());
				parent.AddElement(tagged);
				ArrayExpression linkNode = new ArrayExpression(Document, StringTable.Get(-301290058));
				linkNode.SetQualifier(GetReference());
				tagged.AddElement(linkNode);
				ReferenceNode reference = new ReferenceNode(Document);
				reference.SetObject(annotation.GetReference());
				reference.SetPage(GetReference());
				linkNode.AddNode((FontMetricsBase)reference);
				// The annotation gets its own parent-tree key only once; later elements that share
				// it reuse that key.
				if (annotation.GetStructParent() < 0)
				{
					annotation.SetStructParent(Document.GetStructureTree().NextParentKey());
					Document.GetStructureTree().GetParentTree().Add((object)linkNode.GetReference());
				}
				ArrayExpression contentNode = new ArrayExpression(Document, StringTable.Get(-301290391));
				contentNode.SetQualifier(GetReference());
				contentNode.AddNumber(markedContentId);
				linkNode.AddElement(contentNode);
				// The first tagged element on the page allocates the page's parent-tree key with
				// an empty list. Every later element appends its reference to that same list in
				// call order.
				if (structParentsIndex < 0)
				{
					structParentsIndex = Document.GetStructureTree().NextParentKey();
					Document.GetStructureTree().GetParentTree().Add((object)new System.Collections.ArrayList());
				}
				((System.Collections.ArrayList)Document.GetStructureTree().GetParentTree()[structParentsIndex]).Add((object)contentNode.GetReference());
			}
			else
			{
				ArrayExpression content = new ArrayExpression(Document, GetTagName(anchor.GetKind()));
				content.SetQualifier(GetReference());
				content.SetUri(anchor.GetUri());
				content.AddNumber(markedContentId);
				parent.AddElement(content);
				if (structParentsIndex < 0)
				{
					structParentsIndex = Document.GetStructureTree().NextParentKey();
					Document.GetStructureTree().GetParentTree().Add((object)new System.Collections.ArrayList());
				}
				((System.Collections.ArrayList)Document.GetStructureTree().GetParentTree()[structParentsIndex]).Add((object)content.GetReference());
			}
		}
	}

	public void RenderText(TextDecoration text)
	{
		// Fill and effect are drawn inside the element's own transform and clip, and the state is
		// restored afterwards.
		PushTransform((Transformable)text);
		fillRenderer.Render(text);
		if (text.GetEffect() != null)
		{
			CreateTextNode(text.GetEffect());
		}
		RestoreTransform((Transformable)text);
	}

	public void SetFill(FilledShape shape)
	{
		// Leaves the pushed state open; WriteFillStyle paints the path and restores it, so path
		// appends must come between the two calls.
		PushTransform((Transformable)shape);
		if (HasVisibleFill(shape))
		{
			pathPainter.WriteBrush(shape.GetBrush(), false);
		}
		if (shape.GetPen() != null)
		{
			pathPainter.WriteStroke(shape.GetPen());
		}
		// Remembered so that GetPaintOperator can choose the paint operator from this shape's
		// brush, pen, closure and fill rule.
		currentShape = shape;
	}

	public void WriteFillStyle(FilledShape shape)
	{
		// Paints the path built since SetFill, then restores the state that SetFill pushed.
		canvas.Write(GetPaintOperator());
		RestoreTransform((Transformable)shape);
	}

	public void AppendPathPoint(ShapePath2 path)
	{
		pathWriter.Visit(path);
	}

	public void EndPath(ShapePath2 path)
	{
		pathWriter.Leave(path);
	}

	public void AppendPathCommand(BoundsGeometry geometry)
	{
		pathWriter.Visit(geometry);
	}

	public void AppendPathCurve(BezierSegment2 segment)
	{
		pathWriter.Visit(segment);
	}

	public void AppendPathLine(ArcData arc)
	{
		pathWriter.Visit(arc);
	}

	public void DrawImage(RenderRequest request, AbstractTextRenderer renderer, bool grayscaleMode)
	{
		// A request with the default image type draws nothing, not even its link.
		if (request.GetImageType() == default(Aspose.Cells.Drawing.ImageType))
		{
			return;
		}
		try
		{
			if (request.GetLink() != null)
			{
				CreateTextNode(request.GetLink());
			}
			// Images are cached by request key, so a repeated image reuses its existing XObject.
			XObjectNode cached = Document.GetResourceCache().GetXObject(request.Key);
			if (cached != null)
			{
				pathPainter.WriteResource(cached, request.GetLocation(), request.GetSize());
				return;
			}
			if (request.GetImageType() == Aspose.Cells.Drawing.ImageType.Emf || request.GetImageType() == Aspose.Cells.Drawing.ImageType.Wmf)
			{
				DrawMetafile(request, renderer, grayscaleMode);
			}
			else
			{
				DrawRaster(request, renderer);
			}
		}
		catch (System.Exception ex)
		{
			// The failure is reported, then rethrown to the caller.
			ExceptionFormatter.ReportException(ex);
			throw ex;
		}
	}

	private void DrawMetafile(RenderRequest request, AbstractTextRenderer renderer, bool grayscaleMode)
	{
		// The metafile is rendered from its own bytes at the origin and becomes a form XObject
		// stored under the request key.
		RenderRequest metafileRequest = new RenderRequest(new System.Drawing.PointF(0f, 0f), new System.Drawing.SizeF(-1f, -1f), request.GetImageBytes());
		PageRenderer2 pageRenderer = new PageRenderer2(renderer);
		DrawingElement drawing = pageRenderer.Render(metafileRequest, grayscaleMode);
		// The previous writer is restored after the visitor draws into the form, so later page
		// drawing goes to the page again.
		PdfGraphicsWriter previousWriter = Document.GetGraphicsWriter();
		FormXObjectResource form = Document.GetResourceCache().CreateForm(metafileRequest, grayscale, request.Key);
		resources.AddXObject((XObjectNode)form);
		System.Drawing.SizeF targetSize = request.GetSize();
		System.Drawing.SizeF sourceSize = metafileRequest.GetSize();
		// Scales the metafile's own size to the target size, then combines that with the previous
		// writer's current matrix; the result is set on whatever writer the document holds after
		// CreateForm.
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(targetSize.Width / sourceSize.Width, 0f, 0f, targetSize.Height / sourceSize.Height, 0f, 0f);
		matrix.Multiply(previousWriter.GetCurrentState().GetMatrix().Clone());
		Document.GetGraphicsWriter().GetCurrentState().SetMatrix(matrix);
		// The clip extends one source size past each side: a 100×50 source gives (−100, −50, 300,
		// 150).
		System.Drawing.RectangleF clipRectangle = new System.Drawing.RectangleF(0f - sourceSize.Width, 0f - sourceSize.Height, sourceSize.Width + 2f * sourceSize.Width, sourceSize.Height + 2f * sourceSize.Height);
		form.SetBounds(clipRectangle);
		DrawingVisitor visitor = new DrawingVisitor(form, renderer, Document.GetOptions());
		visitor.SetGrayscale(grayscaleMode);
		drawing.Accept((ShapeVisitor)visitor);
		Document.SetGraphicsWriter(previousWriter);
		pathPainter.WriteResource((XObjectNode)form, request.GetLocation(), request.GetSize());
	}

	private void DrawRaster(RenderRequest request, AbstractTextRenderer renderer)
	{
		// JPEG bytes are passed through without decoding.
		if (request.GetImageType() == Aspose.Cells.Drawing.ImageType.Jpeg)
		{
			pathPainter.WriteImageBytes(request.GetImageBytes(), request.GetLocation(), request.GetSize(), request.Key);
			return;
		}
		using System.IO.MemoryStream input = new System.IO.MemoryStream(request.GetImageBytes());
		System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(input);
		// 32-bit ARGB and RGB bitmaps are written as they are; other pixel formats are first
		// copied by ImageFormatHelper, and the original is disposed.
		if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb || bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb)
		{
			pathPainter.WriteBitmap(bitmap, request.GetLocation(), request.GetSize(), request.Key);
			return;
		}
		System.Drawing.Bitmap converted = ImageFormatHelper.CloneBitmap(bitmap);
		bitmap.Dispose();
		pathPainter.WriteBitmap(converted, request.GetLocation(), request.GetSize(), request.Key);
	}

	public override void Serialize(PdfWriter2 writer)
	{
		// The page dictionary comes first, then the content stream that it references.
		WriteDictionary(writer);
		canvas.Serialize(writer);
	}

	private void WriteDictionary(PdfWriter2 writer)
	{
		writer.BeginObject((FontMetricsBase)this);
		writer.BeginDictionary();
		writer.Write(StringTable.Get(-301245151), StringTable.Get(-301290078));
		// Writes the page-tree reference, the content-stream reference and a rectangle of the page
		// size in user units.
		writer.Write(StringTable.Get(-301289715), Document.GetPageTree().GetReference());
		writer.Write(StringTable.Get(-301247342), canvas.GetReference());
		writer.Write(StringTable.Get(-301290082), new System.Drawing.RectangleF(0f, 0f, pageWidth, pageHeight));
		if (!Document.GetOptions().IsLegacyMode())
		{
			writer.Write(StringTable.Get(-301290098), StringTable.Get(-301289991));
		}
		// The parent-tree key is written only for tagged output and only once some element has
		// allocated it.
		if (Document.GetOptions().IsTagged() && structParentsIndex >= 0)
		{
			writer.Write(StringTable.Get(-301290048), structParentsIndex);
		}
		if (annotations != null)
		{
			writer.Write(StringTable.Get(-301290197));
			annotations.WriteTo(writer);
		}
		// The user unit is written only when the page was scaled down.
		if (userUnit > 1)
		{
			writer.Write(StringTable.Get(-301290203), userUnit);
		}
		writer.Write(StringTable.Get(-301290885));
		writer.BeginDictionary();
		// Resources gathered during drawing, such as XObjects and shadings, are written as a
		// nested dictionary.
		resources.WriteAll(writer);
		writer.EndDictionary();
		writer.EndDictionary();
		writer.EndObject((FontMetricsBase)this);
	}

	private void PushTransform(Transformable element)
	{
		// Elements that need no state get neither a save here nor a restore in RestoreTransform,
		// because both methods test the same rule, so they stay balanced.
		if (!TransformRules.NeedsState(element))
		{
			return;
		}
		graphicsWriter.SaveState(canvas);
		if (TransformRules.HasTransform(element))
		{
			graphicsWriter.ApplyMatrix(element.GetTransform(), canvas);
		}
		if (TransformRules.HasClip(element))
		{
			// The clip path is written under the clip's own transform, and then the inverse is
			// applied, so the element itself draws under its own transform only.
			if (TransformRules.HasTransform(element.GetClip()))
			{
				graphicsWriter.ApplyMatrix(element.GetClip().GetTransform(), canvas);
			}
			graphicsWriter.WritePath(element.GetClip(), canvas);
			if (TransformRules.HasTransform(element.GetClip()))
			{
				System.Drawing.Drawing2D.Matrix matrix = element.GetClip().GetTransform().Clone();
				matrix.Invert();
				graphicsWriter.ApplyMatrix(matrix, canvas);
			}
		}
	}

	private void RestoreTransform(Transformable element)
	{
		if (TransformRules.NeedsState(element))
		{
			graphicsWriter.RestoreState(canvas);
		}
	}

	private string GetPaintOperator()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// The operator depends on currentShape, so SetFill must have run first.
		bool hasFill = HasVisibleFill(currentShape);
		// Fill plus stroke: the closed and open variants differ, and an even-odd fill rule appends
		// '*'.
		if (hasFill && currentShape.GetPen() != null)
		{
			stringBuilder.Append(currentShape.IsClosed() ? StringTable.Get(-301371544) : StringTable.Get(-301290760));
			if (currentShape.GetFillRule() == FillRule.EvenOdd)
			{
				stringBuilder.Append('*');
			}
		}
		else if (hasFill)
		{
			// A two-point gradient fill registers a shading resource and paints through its
			// resource name, with no plain fill operator.
			if (currentShape.GetBrush() is TwoPointGradientBrush)
			{
				stringBuilder.Append(StringTable.Get(-301290768));
				ShadingShape shading = Document.GetResourceCache().CreateShading(currentShape.GetBrush());
				resources.AddShading(shading);
				stringBuilder.Append(StringTable.Get(-301357307) + shading.GetResourceName() + StringTable.Get(-301290781));
			}
			else
			{
				stringBuilder.Append('f');
				if (currentShape.GetFillRule() == FillRule.EvenOdd)
				{
					stringBuilder.Append('*');
				}
			}
		}
		else if (currentShape.GetPen() != null)
		{
			stringBuilder.Append(currentShape.IsClosed() ? StringTable.Get(-301457276) : StringTable.Get(-301452729));
		}
		else
		{
			// With no fill and no pen, 'n' ends the path without painting it.
			stringBuilder.Append('n');
		}
		return stringBuilder.ToString();
	}

	public DrawableNode CreateTextNode(TextElement element)
	{
		// The link rectangle is mapped through the current graphics state into page space, then
		// listed in this page's annotations and registered with the document.
		LinkElement link = new LinkElement(Document, graphicsWriter.TransformRectangle(element.GetBounds()), element.GetDestination(), element.GetAddress());
		GetAnnotations().Add(link.GetReference());
		Document.GetLinkRegistry().Register((DrawableNode)link);
		Document.GetLinkRegistry().Register(element.GetDestination(), link.GetTarget());
		return link;
	}

	public DrawableNode CreateShapeNode(PictureData picture)
	{
		// In legacy mode or when a restriction is set, no shape annotation is made and null is
		// returned.
		if (Document.GetOptions().IsLegacyMode() || Document.GetOptions().GetRestriction() != null)
		{
			return null;
		}
		BarcodeShape shape = new BarcodeShape(Document, graphicsWriter.TransformRectangle(picture.GetBounds()), picture.GetName(), picture.GetImageBytes(), picture.GetAltText());
		shape.SetBoundsWriter(new ShapeBoundsWriter(Document, picture.GetBounds()));
		GetAnnotations().Add(shape.GetReference());
		Document.GetLinkRegistry().Register((DrawableNode)shape);
		return shape;
	}

	public void AddComment(TextAtPoint comment)
	{
		// The page index is the page count minus one, so this page is taken to be the last page
		// added.
		PositionedInfo value = new PositionedInfo(Document.GetPageTree().GetCount() - 1, graphicsWriter.TransformPoint(comment.GetLocation()), Document);
		Document.GetLinkRegistry().Register(comment.GetText(), value);
	}

	public void AddLinkArea(PositionedLabel label)
	{
		PositionedInfo value = new PositionedInfo(Document.GetPageTree().GetCount() - 1, graphicsWriter.TransformPoint(label.GetLocation()), Document);
		Document.GetOutlines().AddEntry(label.GetText(), label.GetLevel(), (IDrawable)value, label.IsSelected());
	}

	public void DrawPicture(ShapeFormat3 format, AbstractTextRenderer renderer)
	{
		// A form already cached for this format index is reused without drawing it again.
		FormXObjectResource cached = Document.GetResourceCache().GetForm(format.GetIndex());
		if (cached != null)
		{
			pathPainter.WriteVectorImage(cached);
			return;
		}
		IDrawable2 border = format.GetBorder();
		// Formats without a border draw nothing.
		if (border != null)
		{
			PdfGraphicsWriter previousWriter = Document.GetGraphicsWriter();
			FormXObjectResource form = Document.GetResourceCache().CreateForm(format, grayscale);
			resources.AddXObject((XObjectNode)form);
			form.SetBounds(format.GetBounds());
			// Without a shadow, the effect is built from the fill's text, font and color; with a
			// shadow, the effect is empty.
			if (format.GetShadow() == null)
			{
				TextDecoration fill = format.GetFill();
				form.SetEffect(new ShadowEffect2(Document, fill.GetText(), fill.GetFont().GetName(), fill.GetFont().GetSize(), fill.GetColor()));
			}
			else
			{
				form.SetEffect(new ShadowEffect2(Document));
			}
			form.GetEffect().SetOpacity(format.GetScale());
			// Form opacity is set only when the scale is below 1 and the output is not PDF/A; the
			// effect always gets the scale.
			if ((double)format.GetScale() < 1.0 && !Document.GetOptions().IsPdfACompliant())
			{
				form.SetOpacity(format.GetScale());
			}
			DrawingVisitor visitor = new DrawingVisitor(form, renderer, Document.GetOptions());
			border.Accept((ShapeVisitor)visitor);
			Document.SetGraphicsWriter(previousWriter);
			pathPainter.WriteVectorImage(form);
		}
	}

	internal void WriteTitle(LineShape2 line)
	{
		// Draws one stroked segment from StartPoint to EndPoint inside its own saved state, so the
		// stroke style does not leak.
		graphicsWriter.SaveState(canvas);
		pathPainter.WriteStroke(line.Style);
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(16);
		IHeaderWriter.AppendPoint(line.StartPoint, stringBuilder);
		stringBuilder.Append(StringTable.Get(-301290219));
		canvas.Write(stringBuilder.ToString());
		stringBuilder.Length = 0;
		IHeaderWriter.AppendPoint(line.EndPoint, stringBuilder);
		stringBuilder.Append(StringTable.Get(-301290228));
		canvas.Write(stringBuilder.ToString());
		canvas.Write(StringTable.Get(-301452729));
		graphicsWriter.RestoreState(canvas);
	}

	private bool HasVisibleFill(FilledShape shape)
	{
		if (shape.GetBrush() == null)
		{
			return false;
		}
		// For PDF/A, a fully transparent solid brush counts as no fill.
		if (Document.GetOptions().IsPdfACompliant() && shape.GetBrush() is System.Drawing.SolidBrush && ((System.Drawing.SolidBrush)shape.GetBrush()).Color.A == 0)
		{
			return false;
		}
		return true;
	}

	public int NextId()
	{
		markedContentId++;
		return markedContentId;
	}

	public bool HasId()
	{
		// True once any marked-content id has been issued on this page.
		return markedContentId != -1;
	}

	public PdfGraphicsWriter GetTransform()
	{
		return graphicsWriter;
	}

	private ElementList2 GetAnnotations()
	{
		// Created lazily, so pages without links or shapes write no annotation array.
		if (annotations == null)
		{
			annotations = new ElementList2();
		}
		return annotations;
	}
}
