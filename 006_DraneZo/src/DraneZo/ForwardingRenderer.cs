/*
 * Walks a tree of content nodes and forwards each one to a PdfSigner. Entering and leaving a page
 * opens and closes a signer page with a running index, paths and their shapes go to drawing calls
 * on the current page, and text labels go to the signer's appearance. A drawCurrentPath flag,
 * decided when a path is entered, gates that path's shape callbacks until the path is left. Text
 * blocks are either passed on as they are, after their offset is moved into their matrices, or
 * redrawn as a frame path plus a copy of the text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo;

/// <summary>
///     <para>A visitor which processes graphical objects in the document contents.</para>
/// </summary>
internal sealed class ForwardingRenderer : NodeVisitor8
{
	/// <summary>
	/// Incremented before BeginPage, so the first page gets index 1.
	/// </summary>
	private int pageIndex;

	private readonly PdfSigner signer;

	/// <summary>
	/// Passed to each image's Transform call in VisitHk.
	/// </summary>
	private readonly ResultCache resultCache = new ResultCache();

	/// <summary>
	/// False only while a path rejected by ShouldDrawPath is entered. The shape callbacks check it,
	/// and leaving a path sets it back to true.
	/// </summary>
	private bool drawCurrentPath = true;

	public ForwardingRenderer(PdfSigner signer)
	{
		this.signer = signer;
	}

	/// <summary>
	/// A ValidationError thrown while the node is handed this visitor is caught and dropped.
	/// Dispatch then returns normally, and whatever already reached the signer stays.
	/// </summary>
	public void Dispatch(Node5 node)
	{
		try
		{
			node.__n8434553e4cedd6c23429b2a2(this);
		}
		catch (ValidationError)
		{
		}
	}

	public void Flush()
	{
		signer.Finish();
	}

	public override void EnterEos(SizedItem page)
	{
		SizeF size = page.GetSize();
		pageIndex++;
		signer.BeginPage(size, pageIndex);
	}

	public override void LeaveEos(SizedItem page)
	{
		signer.EndPage();
	}

	public override void EnterRwd(StyledElement3 element)
	{
		signer.GetCurrentPage().ApplyElement(element);
	}

	public override void LeaveRwd(StyledElement3 element)
	{
		signer.GetCurrentPage().ApplyGroup(element);
	}

	/// <summary>
	/// A block goes to the page unchanged when it has no resource and neither its style source nor
	/// its run brush has a nonzero source kind. Any other block becomes a frame path, which is
	/// visited through this renderer, followed by a copy of the text.
	/// </summary>
	public override void VisitZkg(TextBlock2 block)
	{
		if (block.GetStyleSource() == null || (int)block.GetStyleSource().GetSource() == 0)
		{
			if (block.GetTextRun() == null || block.GetTextRun().Brush() == null || (int)block.GetTextRun().Brush().GetSource() == 0)
			{
				if (!block.HasResource())
				{
					// Records the matrix, frame matrix, location, border and padding, so that the
					// temporary changes below can be undone after the page has the block.
					TransformSnapshot snapshot = new TransformSnapshot(block);
					block.SetAnnotation(block.GetTree() ?? new TransformMatrix4());
					TransformMatrix4 matrix = block.GetTree();
					PointF location = block.GetLocation();
					// The location is applied to the block's matrix with Prepend, and
					// SetLocation(PointF.Empty) below then removes it from the block itself.
					matrix.ffsg(location.X, location.Y, MatrixOrder.Prepend);
					if (block.__n9706d7f453362f6b42adca51() != null)
					{
						// The frame gets a matrix if it has none, then receives the negated
						// location.
						block.__n9706d7f453362f6b42adca51().SetMatrix(block.__n9706d7f453362f6b42adca51().GetTree() ?? new TransformMatrix4());
						TransformMatrix4 frameMatrix = block.__n9706d7f453362f6b42adca51().GetTree();
						location = block.GetLocation();
						frameMatrix.ffsg(-location.X, -location.Y, MatrixOrder.Prepend);
					}
					if (block.GetBorder() != null)
					{
						ElementKey border = block.GetBorder();
						RectangleF bounds = border.GetBounds();
						location = block.GetLocation();
						// Shifts the border into block-relative coordinates and keeps its size. A
						// border at (30, 40) on a block at (10, 15) becomes (20, 25).
						block.SetBorder(new ElementKey(border, new RectangleF(bounds.Left - location.X, bounds.Top - location.Y, bounds.Width, bounds.Height)));
					}
					block.SetLocation(PointF.Empty);
					signer.GetCurrentPage().ApplyImage(block);
					// Puts the saved values back, so the block leaves this branch as it came in.
					snapshot.Restore();
					return;
				}
			}
		}
		// Outline mode applies when mask 2 is set in the font's value but not in the nested value,
		// or when mask 1 is set the same way. For example, 3 against 1 gives true through mask 2.
		bool asOutline = ((int)block.GetFont().foab() & 2) == 2 && ((int)block.GetFont().foaa().fuyy() & 2) != 2 || ((int)block.GetFont().foab() & 1) == 1 && ((int)block.GetFont().foaa().fuyy() & 1) != 1;
		GraphicsPath2 path = block.CreateFrame(asOutline);
		// The path gets DeepCopy of the frame rather than the frame itself, because the matrix
		// work below edits the path's frame.
		path.SetNode((block.__n9706d7f453362f6b42adca51() == null) ? null : block.__n9706d7f453362f6b42adca51().DeepCopy());
		// Only a non-null matrix for which ffry() is false is applied to the path. The path's
		// frame, style brush and run brush then each get the block matrix passed with Append into
		// their own matrix, and a matrix is created for any of them that has none.
		if (block.GetTree() != null && !block.GetTree().ffry())
		{
			path.ApplyMatrix(block.GetTree());
			if (path.__n9706d7f453362f6b42adca51() != null)
			{
				GraphicsPath2 innerPath = path.__n9706d7f453362f6b42adca51();
				TransformMatrix4 innerMatrix = path.__n9706d7f453362f6b42adca51().GetTree() ?? new TransformMatrix4();
				innerPath.SetMatrix(innerMatrix);
				innerMatrix.ffsh(block.GetTree(), MatrixOrder.Append);
				path.__n9706d7f453362f6b42adca51().ApplyMatrix(path.__n9706d7f453362f6b42adca51().GetTree());
				path.__n9706d7f453362f6b42adca51().SetMatrix(null);
			}
			if ((object)block.GetStyleSource() is WrappedBrush styleBrush)
			{
				TransformMatrix4 styleMatrix = styleBrush.GetTransform() ?? new TransformMatrix4();
				styleBrush.SetTransform(styleMatrix);
				styleMatrix.ffsh(block.GetTree(), MatrixOrder.Append);
			}
			if (block.GetTextRun() != null && (object)block.GetTextRun().Brush() is WrappedBrush runBrush)
			{
				TransformMatrix4 runMatrix = runBrush.GetTransform() ?? new TransformMatrix4();
				runBrush.SetTransform(runMatrix);
				runMatrix.ffsh(block.GetTree(), MatrixOrder.Append);
			}
		}
		path.SetClipPath(block.GetBorder());
		path.SetName(block.GetName());
		// Visiting the path through this renderer runs it through ShouldDrawPath and the shape
		// callbacks like any other path, before the text copy is drawn.
		path.__n8434553e4cedd6c23429b2a2(this);
		// The copy keeps the font, location, text, size, order, border, padding and name, but has
		// a solid ColorValue9.ggdg brush and no stroke. Without a block matrix it gets the matrix
		// (1, 0, 0, 1, 0, 0.1); otherwise it gets ffsu() of the block matrix.
		TextBlock2 textBlock = new TextBlock2(block.GetFont(), new SolidFillBrush(ColorValue9.ggdg), (StrokeStyle5)null, block.GetLocation(), block.GetText(), block.GetSize(), block.GetTolerance());
		textBlock.SetOrder(block.GetOrder());
		textBlock.SetFrame((block.__n9706d7f453362f6b42adca51() == null) ? null : block.__n9706d7f453362f6b42adca51().DeepCopy());
		textBlock.SetBorder(block.GetBorder());
		textBlock.SetPadding(block.GetPadding());
		textBlock.SetName(block.GetName());
		textBlock.SetAnnotation((block.GetTree() == null) ? new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0.1f) : block.GetTree().ffsu());
		signer.GetCurrentPage().ApplyImage(textBlock);
	}

	/// <summary>
	/// While the flag is false, entering another path does nothing. Otherwise ShouldDrawPath sets
	/// the flag for this path.
	/// </summary>
	public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
	{
		if (!drawCurrentPath)
		{
			return;
		}
		drawCurrentPath = ShouldDrawPath(path);
		if (drawCurrentPath)
		{
			// When the context is enabled, a stroke of width 0, or a solid stroke brush with alpha
			// 0, clears the fill paint. PageRenderer6 then visits the path before the page draws
			// it.
			if (signer.GetContext().IsEnabled())
			{
				StrokeStyle5 stroke = path.__n667b7d698a93aeaba841b06a();
				if (stroke != null)
				{
					if (stroke.Width() == 0f)
					{
						path.SetFillPaint(null);
					}
					// The cast to SolidFillBrush is only reached when the brush source kind is 0,
					// and it relies on that kind being a solid brush.
					if ((int)stroke.Brush().GetSource() == 0 && ((SolidFillBrush)(object)stroke.Brush()).GetSource3().GetAlpha() == 0)
					{
						path.SetFillPaint(null);
					}
				}
				new PageRenderer6().Dispatch(path);
			}
			signer.GetCurrentPage().DrawPath(path);
		}
	}

	/// <summary>
	/// Leaving resets the flag whether or not the path was drawn, and only drawn paths are rebuilt
	/// on the page.
	/// </summary>
	public override void LeaveAajf(GraphicsPath2 path)
	{
		if (drawCurrentPath)
		{
			signer.GetCurrentPage().RebuildPath(path);
			drawCurrentPath = true;
			return;
		}
		drawCurrentPath = true;
	}

	/// <summary>
	/// This callback and the three after it forward shapes to the current page only while the
	/// entered path is being drawn.
	/// </summary>
	public override void EnterDwp(ClosedPath shape)
	{
		if (drawCurrentPath)
		{
			signer.GetCurrentPage().FillShape(shape);
		}
	}

	public override void LeaveDwp(ClosedPath shape)
	{
		if (drawCurrentPath)
		{
			signer.GetCurrentPage().StrokeShape(shape);
		}
	}

	public override void VisitUby(PointPath shape)
	{
		if (drawCurrentPath)
		{
			signer.GetCurrentPage().ClipShape(shape);
		}
	}

	public override void VisitWzo(PathShape3 shape)
	{
		if (drawCurrentPath)
		{
			signer.GetCurrentPage().ApplyTransform(shape);
		}
	}

	/// <summary>
	/// When the context is enabled and the image has transparent pixels, PageRenderer6 snapshots it
	/// first. A null result from Transform means nothing is drawn.
	/// </summary>
	public override void VisitHk(EditableImage image)
	{
		if (signer.GetContext().IsEnabled() && HasTransparency(image))
		{
			image = new PageRenderer6().Snapshot(image);
		}
		image = image.Transform(this, resultCache, true, GetContext().GetContext().GetSettings().ehha());
		if (image != null)
		{
			signer.GetCurrentPage().DrawImage(image);
		}
	}

	/// <summary>
	/// Formats without alpha return false without scanning pixels. Otherwise fjtl() on the pixel
	/// data decides, and the ManagedImage is disposed either way.
	/// </summary>
	private static bool HasTransparency(EditableImage image)
	{
		using (ManagedImage managedImage = new ManagedImage(image.GetBytes()))
		{
			if (!System.Drawing.Image.IsAlphaPixelFormat(((System.Drawing.Image)managedImage.GetBitmap()).PixelFormat))
			{
				return false;
			}
			return managedImage.ToPixelData(false, false).fjtl();
		}
	}

	/// <summary>
	/// Points and positioned labels go straight to the current page. The three label visitors below
	/// go to the signer's appearance together with that page.
	/// </summary>
	public override void VisitPty(LabeledPoint point)
	{
		signer.GetCurrentPage().AddTextElement(point);
	}

	public override void VisitVqw(PositionedLabel label)
	{
		signer.GetCurrentPage().AddPointElement(label);
	}

	public override void VisitMzu(TextBlock text)
	{
		signer.GetAppearance().AddEntry(text, signer.GetCurrentPage());
	}

	public override void VisitXhb(MultiLineLabel label)
	{
		signer.GetAppearance().AddEntry(label, signer.GetCurrentPage());
	}

	public override void VisitWfc(TextLabel label)
	{
		signer.GetAppearance().AddEntry(label, signer.GetCurrentPage());
	}

	/// <summary>
	/// Rejects a path only when the context is enabled, the settings match Host2.itg, and the path
	/// has a stroke but no stroke paint, and then only if that stroke has width 0 or a solid brush
	/// with alpha 0. For example, width 0.5 with alpha 255 is kept.
	/// </summary>
	private bool ShouldDrawPath(GraphicsPath2 path)
	{
		if (signer.GetContext().IsEnabled() && signer.GetContext().GetSettings().ehgo().fkce() == Host2.itg && path.__n667b7d698a93aeaba841b06a() != null && path.GetStrokePaint() == null)
		{
			StrokeStyle5 stroke = path.__n667b7d698a93aeaba841b06a();
			if (stroke.Width() == 0f)
			{
				return false;
			}
			if ((int)stroke.Brush().GetSource() == 0 && ((SolidFillBrush)(object)stroke.Brush()).GetSource3().GetAlpha() == 0)
			{
				return false;
			}
		}
		return true;
	}

	public PdfSigner GetContext()
	{
		return signer;
	}

	/// <summary>
	/// Holds a text block's drawing state, so that VisitZkg can change it for one page call and
	/// then restore it.
	/// </summary>
	private sealed class TransformSnapshot
	{
		private TextBlock2 block;

		private TransformMatrix4 matrix;

		private TransformMatrix4 frameMatrix;

		private PointF location;

		private ElementKey border;

		private MultiLineLabel padding;

		internal TransformSnapshot(TextBlock2 target)
		{
			block = target;
			// A missing matrix stays null, and Restore then puts null back.
			if (target.GetTree() != null)
			{
				matrix = block.GetTree().ffsu();
			}
			if (target.__n9706d7f453362f6b42adca51() != null && block.__n9706d7f453362f6b42adca51().GetTree() != null)
			{
				frameMatrix = block.__n9706d7f453362f6b42adca51().GetTree().ffsu();
			}
			location = block.GetLocation();
			border = block.GetBorder();
			padding = block.GetPadding();
		}

		internal void Restore()
		{
			block.SetAnnotation(matrix);
			// The frame matrix is restored only if the block still has a frame.
			if (block.__n9706d7f453362f6b42adca51() != null)
			{
				block.__n9706d7f453362f6b42adca51().SetMatrix(frameMatrix);
			}
			block.SetLocation(location);
			block.SetBorder(border);
			block.SetPadding(padding);
		}
	}
}
