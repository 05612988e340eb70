/*
 * Rebuilds a drawing tree as a visitor, producing a new Document whose elements carry output
 * coordinates. The elements stack tracks the container receiving children: BeginDocument seeds it,
 * each Begin method pushes its copy, the matching End pops it, and RenderRoot pops the Document at
 * the end. The transforms stack holds accumulated matrices, pushed and popped in pairs only for
 * elements opo.dxju accepts. Leaf visits combine the current matrix with the page matrix to place
 * text, shapes and images. Images are re-encoded as PNG, and rotated or sheared ones are redrawn
 * into a new ARGB bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class Rendering
{
	internal sealed class MatrixRenderer : IRenderVisitor
	{
		/// <summary>
		/// Set by BeginDocument and appended last when computing output positions, font sizes,
		/// widths and image placement. Anchors are transformed without it.
		/// </summary>
		private Matrix2D pageTransform;

		/// <summary>
		/// Each entry is the full product of all enclosing pushed transforms. An empty stack means
		/// identity, as CurrentTransform shows.
		/// </summary>
		private readonly Stack<Matrix2D> transforms = new Stack<Matrix2D>();

		/// <summary>
		/// The top is the copied container that new elements are added to. The bottom is the
		/// Document pushed by BeginDocument.
		/// </summary>
		private readonly Stack<ElementState> elements = new Stack<ElementState>();

		public MatrixRenderer()
		{
		}

		/// <summary>
		/// Lets the document accept this visitor, then pops the top element. Anything other than
		/// the new Document there, such as a leftover from an unbalanced Begin/End, raises
		/// ArgumentException.
		/// </summary>
		public Document RenderRoot(Document document)
		{
			document.__nae346963ff5f4ef159e35dc6(this);
			if (!(elements.Pop() is Document result))
			{
				throw new ArgumentException(StringResolver.biuy(-1441976557));
			}
			return result;
		}

		public override void BeginDocument(Document document)
		{
			elements.Push(new Document(document.gmcz(), document.gmda()));
			// Page matrix with -1 in the second diagonal slot, flipping the y axis, plus offsets
			// -15 and 10.
			pageTransform = new Matrix2D(1f, 0f, 0f, -1f, -15f, 10f);
		}

		/// <summary>
		/// Returns the stack top itself rather than a copy, so callers that modify it clone first
		/// with dzcl.
		/// </summary>
		private Matrix2D CurrentTransform()
		{
			if (transforms.Count == 0)
			{
				return new Matrix2D();
			}
			return transforms.Peek();
		}

		private void PushTransform(Matrix2D transform)
		{
			// Clones the enclosing product, or starts from identity, and appends the new matrix.
			// Popping therefore restores the enclosing state unchanged.
			Matrix2D combined = ((transforms.Count != 0) ? transforms.Peek().dzcl() : new Matrix2D());
			combined.dzby(transform, MatrixOrder.Append);
			transforms.Push(combined);
		}

		public override void BeginGroup(Group group)
		{
			Group copy = new Group();
			copy.__n1327f762bc9708d40541aa12(group.__n935de840f394c4f58d230571());
			// Only groups accepted by opo.dxju push a transform. EndGroup tests the same condition
			// so pushes and pops stay paired.
			if (opo.dxju(group))
			{
				PushTransform(group.__n4fb6035c117435b4e5e0f222());
			}
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(copy);
			// The copy is added to the current container before being pushed, so the group's
			// children are collected inside it.
			elements.Push(copy);
			// A clip is cloned, reattached to the copy and visited with the copy on top, so its
			// contents are rebuilt inside it. When kmj.cxka holds for the clone, the copy ends up
			// with no clip.
			if (group.__ne1fab3b2edc9eaa36e3ded42() != null)
			{
				copy.__n1d2c32cc34d3c48e030541ff(group.__ne1fab3b2edc9eaa36e3ded42().dcgg());
				copy.__ne1fab3b2edc9eaa36e3ded42().cvpp(copy);
				if (!kmj.cxka(copy.__ne1fab3b2edc9eaa36e3ded42()))
				{
					copy.__ne1fab3b2edc9eaa36e3ded42().__nae346963ff5f4ef159e35dc6(this);
				}
				else
				{
					copy.__n1d2c32cc34d3c48e030541ff(null);
				}
			}
		}

		public override void EndGroup(Group group)
		{
			// This must mirror BeginGroup's condition, or the wrong matrix would stay on or be
			// removed from the stack.
			if (opo.dxju(group))
			{
				transforms.Pop();
			}
			elements.Pop();
		}

		public override void VisitGlyphRun(GlyphRun glyphRun)
		{
			// The output matrix is the current transform, then the glyph run's own matrix
			// (identity if it has none), then the page matrix.
			Matrix2D transform = CurrentTransform().dzcl();
			transform.dzby((glyphRun.__n4fb6035c117435b4e5e0f222() != null) ? glyphRun.__n4fb6035c117435b4e5e0f222() : new Matrix2D(), MatrixOrder.Append);
			transform.dzby(pageTransform, MatrixOrder.Append);
			PointF location = transform.dzbu(glyphRun.ckmu());
			// Font size scales by the mean absolute diagonal: diagonals 2 and -2 with size 10 give
			// 20. Below 1, as for a 90° rotation whose diagonals are 0, the off-diagonal mean is
			// used instead.
			float size = (Math.Abs(transform.dzcn()) + Math.Abs(transform.dzcq())) / 2f * glyphRun.ckmm().cllb();
			if (Math.Abs(size) < 1f)
			{
				size = (Math.Abs(transform.dzco()) + Math.Abs(transform.dzcp())) / 2f * glyphRun.ckmm().cllb();
			}
			Font font = FontCatalog.bydc().cyty(glyphRun.ckmm().clla(), size, glyphRun.ckmm().clkv());
			// The extent is measured with the rescaled font, so the copy's size is in output
			// units.
			SizeF extent = font.cllp(glyphRun.__nf4e20bf9638dde8228d7d8ce());
			GlyphRun copy = new GlyphRun(font, glyphRun.ckmn(), glyphRun.ckmq(), location, glyphRun.__nf4e20bf9638dde8228d7d8ce(), extent, glyphRun.ckne());
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(copy);
			// Unlike groups, the glyph run copy is pushed only while its clip is visited, so clip
			// contents land in it. It is popped straight after.
			if (glyphRun.__ne1fab3b2edc9eaa36e3ded42() != null)
			{
				copy.ckmz(glyphRun.__ne1fab3b2edc9eaa36e3ded42().dcgg());
				copy.__ne1fab3b2edc9eaa36e3ded42().cvpp(copy);
				elements.Push(copy);
				copy.__ne1fab3b2edc9eaa36e3ded42().__nae346963ff5f4ef159e35dc6(this);
				elements.Pop();
			}
		}

		/// <summary>
		/// Uses only the absolute first diagonal entry of the current-then-page matrix. Width 2
		/// under an x scale of 3 yields 6, whatever the y scale.
		/// </summary>
		private float ScaleWidth(float width)
		{
			Matrix2D transform = CurrentTransform().dzcl();
			transform.dzby(pageTransform, MatrixOrder.Append);
			return width * Math.Abs(transform.dzcn());
		}

		public override void BeginLayer(Layer layer)
		{
			Layer copy = new Layer(layer.__n1fdfcf6b192cf980a12165b9());
			copy.dcfx(layer.dcfw());
			copy.__n8ff1f18187020e5a4a8c26ee(layer.__n4a5687906fce4502aade2d59());
			// The layer's own transform is pushed before ScaleWidth runs, so the rescaled value
			// includes it.
			if (opo.dxju(layer))
			{
				PushTransform(layer.__n4fb6035c117435b4e5e0f222());
			}
			if (copy.__n1fdfcf6b192cf980a12165b9() != null)
			{
				// The value read by cnty, on the object passed to the Layer constructor, is
				// rescaled to output units and written back through cntz.
				copy.__n1fdfcf6b192cf980a12165b9().cntz(ScaleWidth(copy.__n1fdfcf6b192cf980a12165b9().cnty()));
			}
			// When the top is not a Group, such as the Document itself, the copy is pushed without
			// being added to it.
			Group parent = (object)elements.Peek() as Group;
			// A layer that is the parent's clip is not added as a child, since the clip was
			// already attached in BeginGroup; nor is a glyph run's clip, visited with the glyph
			// run on top in VisitGlyphRun.
			if (parent != null && parent.__ne1fab3b2edc9eaa36e3ded42() != layer)
			{
				parent.__n4428491c5c138d42c862c60a(copy);
			}
			elements.Push(copy);
			// The clip is cloned, reattached and visited with the layer copy on top. Unlike
			// BeginGroup, there is no kmj.cxka check here.
			if (layer.__ne1fab3b2edc9eaa36e3ded42() != null)
			{
				copy.__n1d2c32cc34d3c48e030541ff(layer.__ne1fab3b2edc9eaa36e3ded42().dcgg());
				copy.__ne1fab3b2edc9eaa36e3ded42().cvpp(copy);
				copy.__ne1fab3b2edc9eaa36e3ded42().__nae346963ff5f4ef159e35dc6(this);
			}
		}

		public override void __n136f881c381b4dade7fa0d3c(Layer layer)
		{
			if (opo.dxju(layer))
			{
				transforms.Pop();
			}
			elements.Pop();
		}

		public override void __n245cc3e7a7654b1adbe33959(Path path)
		{
			// Path copies keep only the value read by gmie. Pushing the copy makes later shapes
			// its children until EndPath pops it.
			Path copy = new Path();
			copy.gmif(path.gmie());
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(copy);
			elements.Push(copy);
		}

		public override void EndPath(Path path)
		{
			elements.Pop();
		}

		public override void __nacd0db38ee755b9c312b49a2(PathShape shape)
		{
			// Shapes are not copied. The original instance receives the full current-then-page
			// matrix and is itself added to the container.
			Matrix2D transform = CurrentTransform().dzcl();
			transform.dzby(pageTransform, MatrixOrder.Append);
			shape.__nf7baa923eb79759d7c759d8c(transform);
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(shape);
		}

		public override void DrawShape(Shape shape)
		{
			Matrix2D transform = CurrentTransform().dzcl();
			transform.dzby(pageTransform, MatrixOrder.Append);
			shape.__nf7baa923eb79759d7c759d8c(transform);
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(shape);
		}

		public override void VisitAnchor(Anchor anchor)
		{
			// Anchors are transformed in place using only the accumulated transforms, without the
			// page matrix. They are never added to the output tree.
			Matrix2D transform = CurrentTransform();
			Anchor target = anchor;
			target.aqyj(transform.dzbu(target.aqyi()));
		}

		private void AddImage(ImageElement image)
		{
			Matrix2D transform = CurrentTransform();
			ImageElement item;
			// Zero off-diagonal entries mean no rotation or shear, so the decoded bitmap is kept
			// and only scaled and flipped.
			if (transform.dzco() == 0f && transform.dzcp() == 0f)
			{
				Matrix2D pageMatrix = transform.dzcl();
				pageMatrix.dzby(pageTransform, MatrixOrder.Append);
				Bitmap bitmap = new Bitmap(new MemoryStream(image.aggc()));
				// A negative y scale shifts the anchor point by the image height. A positive one
				// flips the pixels vertically instead, since Rotate180FlipX equals a vertical
				// flip. Exactly zero does neither.
				if (pageMatrix.dzcq() < 0f)
				{
					pageMatrix.dzbx(0f, image.agfz().Height, MatrixOrder.Prepend);
				}
				else if (pageMatrix.dzcq() > 0f)
				{
					bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
				}
				PointF location = pageMatrix.dzbu(new PointF(image.agfx().X, image.agfx().Y));
				float scaleX = Math.Abs(pageMatrix.dzcn());
				SizeF size = image.agfz();
				// Size is the image size times the absolute diagonal scales: a 10×5 image under 2
				// and -2 becomes 20×10.
				float width = scaleX * size.Width;
				float scaleY = Math.Abs(pageMatrix.dzcq());
				size = image.agfz();
				item = new ImageElement(location, new SizeF(width, scaleY * size.Height), ToPngBytes(bitmap));
				bitmap.Dispose();
			}
			else
			{
				// Keeps only the rotation/shear part, with the off-diagonals negated, then
				// combines it with a y flip. Translation is dropped and applied later through the
				// location.
				Matrix matrix = new Matrix(transform.dzcn(), 0f - transform.dzco(), 0f - transform.dzcp(), transform.dzcq(), 0f, 0f);
				matrix.Multiply(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
				RectangleF bounds = new RectangleF(0f, 0f, image.agfz().Width, image.agfz().Height);
				PointF[] corners = new PointF[4]
				{
					new PointF(bounds.Left, bounds.Top),
					new PointF(bounds.Right, bounds.Top),
					new PointF(bounds.Left, bounds.Bottom),
					new PointF(bounds.Right, bounds.Bottom)
				};
				matrix.TransformPoints(corners);
				// The bounds start at zero, so the box always includes the origin, even when every
				// corner lies on one side of it.
				float minX = 0f;
				float minY = 0f;
				float maxX = 0f;
				float maxY = 0f;
				foreach (PointF corner in corners)
				{
					minX = Math.Min(minX, corner.X);
					minY = Math.Min(minY, corner.Y);
					maxX = Math.Max(maxX, corner.X);
					maxY = Math.Max(maxY, corner.Y);
				}
				float width = Math.Abs(maxX - minX);
				float height = Math.Abs(maxY - minY);
				SizeF imageSize = image.agfz();
				// Picks a raster scale so the box's longer side gets as many pixels as the image's
				// longer side. A 100×50 image whose box is 40×40 gives scale 2.5 and a 100×100
				// bitmap.
				float scale = Math.Max(imageSize.Width, imageSize.Height) / Math.Max(width, height);
				int pixelWidth = (int)Math.Ceiling(width * scale);
				int pixelHeight = (int)Math.Ceiling(height * scale);
				Matrix2D bitmapTransform = new Matrix2D(1f, 0f, 0f, 1f, 0f, 0f);
				Bitmap bitmap = CreateBitmap(pixelWidth, pixelHeight, bitmapTransform);
				Graphics graphics = Graphics.FromImage(bitmap);
				matrix.Multiply(new Matrix(scale * bitmapTransform.dzcn(), 0f, 0f, scale * bitmapTransform.dzcq(), 0f, 0f));
				float[] values = matrix.Elements;
				// The translation moves the box minimum to pixel (0,0), so the whole transformed
				// image fits inside the bitmap.
				graphics.Transform = new Matrix(values[0], values[1], values[2], values[3], (0f - minX) * scale * bitmapTransform.dzcn(), (0f - minY) * scale * bitmapTransform.dzcq());
				using (Image argbImage = ToArgbImage(image.aggc()))
				{
					graphics.DrawImage(argbImage, 0, 0);
				}
				graphics.Dispose();
				Matrix2D pageMatrix = transform.dzcl();
				pageMatrix.dzby(pageTransform, MatrixOrder.Append);
				// These sign tests are the reverse of the axis-aligned branch, matching the extra
				// y flip composed into the drawing matrix above.
				if (pageMatrix.dzcq() > 0f)
				{
					pageMatrix.dzbx(0f, image.agfz().Height, MatrixOrder.Prepend);
				}
				else if (pageMatrix.dzcq() < 0f)
				{
					bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
				}
				PointF origin = pageMatrix.dzbu(new PointF(image.agfx().X, image.agfx().Y));
				// Placement is the transformed origin offset by the box minimum. Size is the
				// unscaled box size, not the pixel size.
				PointF location = new PointF(origin.X + minX, origin.Y + minY);
				item = new ImageElement(location, new SizeF(width, height), ToPngBytes(bitmap));
				bitmap.Dispose();
			}
			((IContainer)(object)elements.Peek()).__n4428491c5c138d42c862c60a(item);
		}

		public override void __nf9463ceacf48ceedb45ff9ba(ImageElement image)
		{
			AddImage(image);
		}

		private static Bitmap CreateBitmap(int width, int height, Matrix2D transform)
		{
			return new Bitmap(width, height, PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// Decodes the bytes and redraws them at native size into a new 32bpp ARGB bitmap, then
		/// disposes the decoded image. The caller owns and disposes the result.
		/// </summary>
		private static Image ToArgbImage(byte[] data)
		{
			Image image = Image.FromStream(new MemoryStream(data));
			Image result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
			Graphics graphics = Graphics.FromImage(result);
			graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			graphics.Dispose();
			image.Dispose();
			return result;
		}

		/// <summary>
		/// Encodes the bitmap as PNG and returns the stream contents as a byte array.
		/// </summary>
		private static byte[] ToPngBytes(Bitmap bitmap)
		{
			MemoryStream memoryStream = new MemoryStream();
			bitmap.Save(memoryStream, ImageFormat.Png);
			return memoryStream.ToArray();
		}
	}
}
