/*
 * Three separate types live here: a codec that encodes a pair of big integers as a two-element DER
 * sequence and reads it back, checking each integer against an optional upper bound; a plain
 * holder for three bytes and a payload; and a renderer that paints a cylinder-like shape and its
 * text. Split parses the input, range-checks both integers through ReadComponent, then rebuilds
 * the bytes with Reconstruct and accepts the input only when ArrayCopier.acro approves the rebuilt
 * bytes against the original. PaintBorders fills and then outlines the shape inside a saved
 * graphics state, and it stores the cap height in a field that PaintContent later uses to shift
 * the text.
 */
using System; using System.Drawing; using System.Drawing.Drawing2D; using Org.BouncyCastle.Math;
internal sealed class SignatureCodec : IShareScheme {
		public SignatureCodec() {
		}

		/// <summary>
		/// Shared instance; the constructor is also public, so other instances can still be
		/// created.
		/// </summary>
		public static readonly SignatureCodec Instance = new SignatureCodec();

		/// <summary>
		/// Returns { r, s } only for a sequence of exactly two integers that are both in range and
		/// whose re-encoding passes the acro check; in every other case it throws.
		/// </summary>
		public BigInteger[] Split(BigInteger order, byte[] encoding) {
			Asn1Collection sequence = Asn1Collection.FromObject(encoding);
			// A sequence of any other length skips straight to the throw below.
			if (sequence.Count == 2) {
				BigInteger r = this.ReadComponent(order, sequence, 0);
				BigInteger s = this.ReadComponent(order, sequence, 1);
				// The round trip rejects inputs that decode to the same integers but are not
				// accepted by acro when compared with Reconstruct's output.
				if (ArrayCopier.acro(this.Reconstruct(order, r, s), encoding)) {
					return new BigInteger[] { r, s };
				}
			}
			throw new ArgumentException(StringTable.xjd(-301858552), StringTable.xjd(-301858442));
		}

		/// <summary>
		/// Both values pass CheckRange through CreateElement before encoding, so an out-of-range r
		/// or s throws here just as it would in Split.
		/// </summary>
		public byte[] Reconstruct(BigInteger order, BigInteger r, BigInteger s) {
			return new DerSequence(this.CreateElement(order, r), this.CreateElement(order, s)).ToBytesOf(StringTable.xjd(-301979465));
		}

		/// <summary>
		/// Doubles the Asn1Integer.axfu figure for the order before passing it to DerSequence.btpp,
		/// one share for each of the two components.
		/// </summary>
		public int Degree(BigInteger order) {
			return DerSequence.btpp(Asn1Integer.axfu(order) * 2);
		}

		/// <summary>
		/// A null order means there is no upper bound. Otherwise, with order 11, the value 10
		/// passes and 11 throws. A value whose cjlm() is negative throws whatever the order is.
		/// </summary>
		protected BigInteger CheckRange(BigInteger order, BigInteger value) {
			if (value.cjlm() < 0 || (order != null && value.CompareTo(order) >= 0)) {
				throw new ArgumentException(StringTable.xjd(-301857918), StringTable.xjd(-301858461));
			}
			return value;
		}

		/// <summary>
		/// An element that is not an Asn1Integer fails the cast with InvalidCastException rather
		/// than ArgumentException.
		/// </summary>
		protected BigInteger ReadComponent(BigInteger order, Asn1Collection sequence, int index) {
			return this.CheckRange(order, ((Asn1Integer)sequence[index]).axfv());
		}

		protected Asn1Integer CreateElement(BigInteger order, BigInteger value) {
			return new Asn1Integer(this.CheckRange(order, value));
		}
	}
/// <summary>
/// Plain storage with unchecked getters and setters; nothing is validated or derived.
/// </summary>
internal sealed class RecordHeader3 {
		private byte firstByte;

		private byte secondByte;

		private byte thirdByte;

		private BinaryPayload payload;

		internal RecordHeader3() {
		}

		internal byte GetFirstByte() {
			return this.firstByte;
		}

		internal void SetFirstByte(byte value) {
			this.firstByte = value;
		}

		internal byte GetSecondByte() {
			return this.secondByte;
		}

		internal void SetSecondByte(byte value) {
			this.secondByte = value;
		}

		internal byte GetThirdByte() {
			return this.thirdByte;
		}

		internal void SetThirdByte(byte value) {
			this.thirdByte = value;
		}

		internal BinaryPayload GetPayload() {
			return this.payload;
		}

		internal void SetPayload(BinaryPayload value) {
			this.payload = value;
		}
	}
internal sealed class CellBorderRenderer : ShapeBase {
		/// <summary>
		/// PaintBorders sets this field and PaintContent reads it to push the text down, so
		/// PaintContent depends on PaintBorders having run first, which PaintBorders ensures by
		/// calling it.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private float capHeight;

		internal CellBorderRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape) : base(context, x, y, (ShapeObject)shape) {}

		internal override void PaintBorders() {
			float left = this.bucl;
			float top = this.bucm;
			// The shape's origin comes from bucl/bucm, while only the size is taken from the
			// context rectangle.
			System.Drawing.RectangleF shapeRect = this.RenderContext2.GetRectangle();
			float width = shapeRect.Width;
			shapeRect = this.RenderContext2.GetRectangle();
			float height = shapeRect.Height;
			System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(left, top, width, height);
			// This state is restored only after PaintContent has run, so the anti-aliasing setting
			// also applies to the text.
			System.Drawing.Drawing2D.GraphicsState state = this.GraphicsCanvas.Save();
			this.GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
			System.Drawing.Drawing2D.GraphicsPath boundsPath = new System.Drawing.Drawing2D.GraphicsPath();
			boundsPath.AddRectangle(bounds);
			System.Drawing.Brush fillBrush = BrushFactory2.GetFillBrush(this.RenderContext2.GetLeftHandle(), boundsPath);
			LinePen pen;
			pen = BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle());
			// With a first frame entry whose row is 3, a ShapeScale of 10 and a height of 80, the
			// cap height is 80 * 3 / 10 = 24. With no entries it falls back to a quarter of the
			// height, 20 for a height of 80.
			if (this.RenderContext2.GetFrame().buyr.Count > 0) {
				this.capHeight = bounds.Height * (float)((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow() / this.ShapeScale;
			} else {
				this.capHeight = bounds.Height * 0.25f;
			}
			System.Drawing.PointF[] points = new System.Drawing.PointF[4];
			// The fill is skipped entirely when aqmb() is true. The outline below is decided
			// separately.
			if (!this.RenderContext2.GetLeftHandle().aqmb()) {
				// A zero cap height makes the ellipse math degenerate, so a plain rectangle is
				// filled instead.
				if (this.capHeight == 0f) {
					this.GraphicsCanvas.FillRectangle(fillBrush, bounds);
				} else {
					System.Drawing.Brush capBrush = null;
					// Values 1 and 4 put the cap ellipse at the top, values 2 and 3 put it at the
					// bottom, and any other value fills nothing.
					switch (this.RenderContext2.xau) {
						case 1:
						case 4:
						{
							System.Drawing.RectangleF capRect = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bounds.Width, this.capHeight));
							System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bounds.Width, this.capHeight));
							points[0] = new System.Drawing.PointF(this.bucl, this.capHeight / 2f + this.bucm);
							points[1] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight / 2f + this.bucm);
							// This reduces to top + height - cap / 2. With a height of 80, a cap
							// of 20 and a top of 0, the side lines run from y = 10 to y = 70.
							points[2] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight + (bounds.Height - 2f * this.capHeight) + this.capHeight / 2f + this.bucm);
							points[3] = new System.Drawing.PointF(this.bucl, this.capHeight + (bounds.Height - 2f * this.capHeight) + this.capHeight / 2f + this.bucm);
							// The brush is a gradient when aqme() is true. A white solid fill
							// reuses the body brush, and any other colour gets a brush fitted to
							// the cap rectangle.
							if (this.RenderContext2.GetLeftHandle().aqme()) {
								capBrush = BrushFactory2.GetGradientFillBrush(this.RenderContext2.GetLeftHandle(), boundsPath, 0.8f, 0f);
							} else {
								System.Drawing.Color fillColor = this.RenderContext2.GetLeftHandle().aqmc();
								if (fillColor.ToArgb() == System.Drawing.Color.White.ToArgb()) {
									capBrush = fillBrush;
								} else {
									capBrush = BrushFactory2.GetFillBrushForRectAngle(this.RenderContext2.GetLeftHandle(), capRect, 0.8f, 80f);
								}
							}
							// The cap ellipse is filled first because the body path starts with
							// the lower half of the same ellipse, so the body covers that half and
							// only the upper half keeps the cap brush.
							this.GraphicsCanvas.FillEllipse(capBrush, capRect);
							System.Drawing.Drawing2D.GraphicsPath bodyPath = new System.Drawing.Drawing2D.GraphicsPath();
							bodyPath.AddArc(arcRect, 0f, 180f);
							bodyPath.AddLine(points[0], points[3]);
							// This moves the ellipse to top + height - cap, which is y = 60 for
							// the numbers above, so the body ends with the lower half of the
							// bottom ellipse, traced from left to right.
							arcRect.Y = this.capHeight + (bounds.Height - 2f * this.capHeight + this.bucm);
							bodyPath.AddArc(arcRect, 180f, -180f);
							bodyPath.AddLine(points[2], points[1]);
							bodyPath.CloseFigure();
							this.GraphicsCanvas.FillPath(fillBrush, bodyPath);
							bodyPath.Dispose();
							break;
						}
						case 2:
						case 3:
						{
							// This branch mirrors the top-cap branch: the cap ellipse sits on the
							// bottom edge, and the body runs from the upper half of that ellipse
							// to the upper half of an ellipse at the top.
							System.Drawing.RectangleF capRect = new System.Drawing.RectangleF(left, top + height - this.capHeight, width, this.capHeight);
							System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF(left, top + height - this.capHeight, width, this.capHeight);
							points[0] = new System.Drawing.PointF(this.bucl, height - this.capHeight / 2f + this.bucm);
							points[1] = new System.Drawing.PointF(bounds.Width + this.bucl, height - this.capHeight / 2f + this.bucm);
							points[2] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight / 2f + this.bucm);
							points[3] = new System.Drawing.PointF(this.bucl, this.capHeight / 2f + this.bucm);
							System.Drawing.Brush bottomBrush = null;
							if (this.RenderContext2.GetLeftHandle().aqme()) {
								bottomBrush = BrushFactory2.GetGradientFillBrush(this.RenderContext2.GetLeftHandle(), boundsPath, 0.8f, 0f);
							} else {
								System.Drawing.Color fillColor = this.RenderContext2.GetLeftHandle().aqmc();
								if (fillColor.ToArgb() == System.Drawing.Color.White.ToArgb()) {
									bottomBrush = fillBrush;
								} else {
									bottomBrush = BrushFactory2.GetFillBrushForRectAngle(this.RenderContext2.GetLeftHandle(), capRect, 0.8f, 80f);
								}
							}
							this.GraphicsCanvas.FillEllipse(bottomBrush, capRect);
							System.Drawing.Drawing2D.GraphicsPath bodyPath = new System.Drawing.Drawing2D.GraphicsPath();
							// A sweep from 0 to -180 traces the upper half of the bottom ellipse,
							// which covers that half of the cap fill and leaves the lower half
							// visible.
							bodyPath.AddArc(arcRect, 0f, -180f);
							bodyPath.AddLine(points[0], points[3]);
							arcRect.Y = top;
							bodyPath.AddArc(arcRect, 180f, 180f);
							bodyPath.AddLine(points[2], points[1]);
							bodyPath.CloseFigure();
							this.GraphicsCanvas.FillPath(fillBrush, bodyPath);
							bodyPath.Dispose();
							break;
						}
					}
				}
			}
			// The outline is drawn only when bera() is false. The same test inflates the text area
			// in PaintContent.
			if (!this.RenderContext2.GetRightHandle().bera()) {
				if (this.capHeight == 0f) {
					// The rectangle coordinates are truncated to whole pixels here, unlike the
					// float geometry used for the fill.
					this.GraphicsCanvas.DrawRectangle(pen, (int)left, (int)top, (int)width, (int)height);
				} else {
					switch (this.RenderContext2.xau) {
						case 1:
						case 4:
						{
							System.Drawing.RectangleF capRect = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bounds.Width, this.capHeight));
							System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF(bounds.Location, new System.Drawing.SizeF(bounds.Width, this.capHeight));
							points[0] = new System.Drawing.PointF(this.bucl, this.capHeight / 2f + this.bucm);
							points[1] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight / 2f + this.bucm);
							points[2] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight + (bounds.Height - 2f * this.capHeight) + this.capHeight / 2f + this.bucm);
							points[3] = new System.Drawing.PointF(this.bucl, this.capHeight + (bounds.Height - 2f * this.capHeight) + this.capHeight / 2f + this.bucm);
							// The outline draws the whole cap ellipse, then only the far half of
							// the opposite ellipse and the two sides.
							this.GraphicsCanvas.DrawEllipse(pen, capRect);
							this.GraphicsCanvas.DrawArc(pen, arcRect, 0f, 180f);
							this.GraphicsCanvas.DrawLine(pen, points[0], points[3]);
							arcRect.Y = this.capHeight + (bounds.Height - 2f * this.capHeight + this.bucm);
							this.GraphicsCanvas.DrawArc(pen, arcRect, 180f, -180f);
							this.GraphicsCanvas.DrawLine(pen, points[2], points[1]);
							break;
						}
						case 2:
						case 3:
						{
							System.Drawing.RectangleF capRect = new System.Drawing.RectangleF(left, top + height - this.capHeight, width, this.capHeight);
							System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF(left, top + height - this.capHeight, width, this.capHeight);
							points[0] = new System.Drawing.PointF(this.bucl, height - this.capHeight / 2f + this.bucm);
							points[1] = new System.Drawing.PointF(bounds.Width + this.bucl, height - this.capHeight / 2f + this.bucm);
							points[2] = new System.Drawing.PointF(bounds.Width + this.bucl, this.capHeight / 2f + this.bucm);
							points[3] = new System.Drawing.PointF(this.bucl, this.capHeight / 2f + this.bucm);
							this.GraphicsCanvas.DrawEllipse(pen, capRect);
							this.GraphicsCanvas.DrawArc(pen, arcRect, 0f, -180f);
							this.GraphicsCanvas.DrawLine(pen, points[0], points[3]);
							arcRect.Y = top;
							this.GraphicsCanvas.DrawArc(pen, arcRect, 180f, 180f);
							this.GraphicsCanvas.DrawLine(pen, points[2], points[1]);
							break;
						}
					}
				}
			}
			boundsPath.Dispose();
			// PaintContent runs before the saved state is restored, so capHeight is already set
			// when it is read.
			this.PaintContent();
			this.GraphicsCanvas.RestoreState(state);
		}

		internal override void PaintContent() {
			this.GraphicsCanvas.Restore();
			System.Drawing.RectangleF textRect = this.RenderContext2.GetRectangle();
			// When an outline is drawn, the text area shrinks by half of berj() on every side. For
			// a berj() of 2, the width and height each lose 2.
			if (!this.RenderContext2.GetRightHandle().bera()) {
				textRect.Inflate(-(this.RenderContext2.GetRightHandle().berj() / 2f), -(this.RenderContext2.GetRightHandle().berj() / 2f));
			}
			float indent = 0f + BrushFactory2.QuarterValue(this.RenderContext2.GetFont().Size);
			// The font-based indent is applied only when the matching bnpw()/bnpy() offset is
			// zero, so an explicit offset replaces it instead of adding to it.
			if (this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top) {
				if ((int)this.RenderContext2.GetTextBody().bnpw() == 0) {
					textRect.X += indent;
				}
			} else if (this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || this.RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right) {
				if ((int)this.RenderContext2.GetTextBody().bnpy() == 0) {
					textRect.Width -= indent;
				}
			}
			textRect.X += (float)this.RenderContext2.GetTextBody().bnpw();
			// The text always moves down by the cap height, whichever end the cap was drawn on.
			textRect.Y += (float)this.RenderContext2.GetTextBody().bnpx() + this.capHeight;
			textRect.Width -= (float)this.RenderContext2.GetTextBody().bnpy();
			textRect.Height -= (float)this.RenderContext2.GetTextBody().bnpz();
			int fontHeight = this.RenderContext2.GetFont().Height;
			// An area shorter than the font is grown to the font height and centred on the old
			// area. A height of 10 with a font height of 16 gives an offset of 3, so Y moves up by
			// 3 and the height becomes 16.
			if (textRect.Height < (float)fontHeight) {
				float offset = ((float)fontHeight - textRect.Height) / 2f;
				textRect = new System.Drawing.RectangleF(textRect.X, textRect.Y - offset, textRect.Width, (float)fontHeight);
			}
			// Drawing stops when the text equals this table string. The area has already been
			// computed by then, but nothing is painted.
			if (this.RenderContext2.GetText().Equals(StringTable.xjd(-301373166))) {
				return;
			}
			BrushFactory2.DrawOrientedText(this.GraphicsCanvas, this.RenderContext2, textRect, this.RenderContext2.GetText(), this.RenderContext2.GetOrientation(), this.RenderContext2.GetFont(), this.RenderContext2.GetFontColor(), this.RenderContext2.GetHorizontalAlignment(), this.RenderContext2.GetVerticalAlignment());
		}
	}
