/*
 * Draws a stamp on a PDF page. Subclasses supply the content box and Put, and PlaceXObject is the
 * shared path: it writes a marked artifact block into the page content that saves graphics state,
 * selects an ExtGState named by addExtGState, concatenates the matrix from ComputeTransform and
 * invokes the named XObject. ComputeTransform builds that matrix from zoom, rotation and a page
 * position, and getPoint finds the position from alignment, indents and margins. The rotation
 * matrix and the rotated bounding box are cached and cleared by the setters for rotation or zoom.
 * The ExtGState object is cached and cleared by the opacity and outline setters, by ResetExtGState
 * and, in some cases, by BindDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Operators;

namespace DraneZo
{
	public abstract class Stamp
	{
		private bool background;

		private double opacity = 1.0;

		private double outlineOpacity = 1.0;

		private double outlineWidth = 1.0;

		private double rotateAngle;

		private double xIndent;

		private double yIndent;

		private double zoomX = 1.0;

		private double zoomY = 1.0;

		private Matrix rotationMatrix;

		private Rectangle boundingBox;

		protected int? _mcid;

		protected internal HorizontalAlignment _horizontalAlignment;

		protected internal VerticalAlignment _verticalAlignment;

		private double leftMargin;

		private double rightMargin;

		private double topMargin;

		private double bottomMargin;

		private int stampId;

		private IShapeNode extGState;

		private Document document;

		protected Stamp()
		{
		}

		public abstract void Put(Page page);

		internal abstract Rectangle GetContentBox();

		public bool Background
		{
			get
			{
				return this.background;
			}
			set
			{
				this.background = value;
			}
		}

		public double Opacity
		{
			get
			{
				return this.opacity;
			}
			set
			{
				this.opacity = value;
				this.extGState = null;
				// The value is stored first and then clamped into [0, 1], so 1.5 becomes 1.0 and
				// -0.2 becomes 0.0; clearing extGState makes the next addExtGState build a state
				// with the new value.
				if (this.opacity < 0.0)
				{
					this.opacity = 0.0;
				}
				else if (this.opacity > 1.0)
				{
					this.opacity = 1.0;
				}
			}
		}

		public double OutlineOpacity
		{
			get
			{
				return this.outlineOpacity;
			}
			set
			{
				this.outlineOpacity = value;
				this.extGState = null;
				if (this.outlineOpacity < 0.0)
				{
					this.outlineOpacity = 0.0;
				}
				else if (this.outlineOpacity > 1.0)
				{
					this.outlineOpacity = 1.0;
				}
			}
		}

		public double OutlineWidth
		{
			get
			{
				return this.outlineWidth;
			}
			set
			{
				this.outlineWidth = value;
				this.extGState = null;
				// Only negative widths are clamped, to 0; there is no upper limit.
				if (this.outlineWidth < 0.0)
				{
					this.outlineWidth = 0.0;
				}
			}
		}

		public Rotation Rotate
		{
			get
			{
				Rotation result = Rotation.None;
				// The comparison is exact against the normalized angle, so any other angle, such
				// as 45, reports None.
				if (RotateAngle == 90.0)
				{
					result = Rotation.on90;
				}
				else if (RotateAngle == 180.0)
				{
					result = Rotation.on180;
				}
				else if (RotateAngle == 270.0)
				{
					result = Rotation.on270;
				}
				return result;
			}
			set
			{
				// A value outside the four listed cases leaves the angle unchanged, but both
				// caches are still cleared below.
				switch (value)
				{
				case Rotation.None:
					rotateAngle = 0.0;
					break;
				case Rotation.on90:
					rotateAngle = 90.0;
					break;
				case Rotation.on180:
					rotateAngle = 180.0;
					break;
				case Rotation.on270:
					rotateAngle = 270.0;
					break;
				}
				rotationMatrix = null;
				boundingBox = null;
			}
		}

		public virtual double XIndent
		{
			get
			{
				return this.xIndent;
			}
			set
			{
				this.xIndent = value;
			}
		}

		public virtual double YIndent
		{
			get
			{
				return this.yIndent;
			}
			set
			{
				this.yIndent = value;
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return this._horizontalAlignment;
			}
			set
			{
				_horizontalAlignment = value;
			}
		}

		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return this._verticalAlignment;
			}
			set
			{
				_verticalAlignment = value;
			}
		}

		public double LeftMargin
		{
			get
			{
				return this.leftMargin;
			}
			set
			{
				this.leftMargin = value;
			}
		}

		public double RightMargin
		{
			get
			{
				return this.rightMargin;
			}
			set
			{
				this.rightMargin = value;
			}
		}

		public double BottomMargin
		{
			get
			{
				return this.bottomMargin;
			}
			set
			{
				this.bottomMargin = value;
			}
		}

		public double TopMargin
		{
			get
			{
				return this.topMargin;
			}
			set
			{
				this.topMargin = value;
			}
		}

		public double ZoomX
		{
			get
			{
				return this.zoomX;
			}
			set
			{
				this.zoomX = value;
				// Only the bounding box depends on zoom; the rotation matrix is built from the
				// unscaled content box, so it stays cached.
				boundingBox = null;
			}
		}

		public virtual double Width
		{
			get
			{
				return GetContentBox().Width * ZoomX;
			}
			set
			{
				// For example, a content width of 200 and Width = 50 gives ZoomX = 0.25.
				ZoomX = value / GetContentBox().Width;
			}
		}

		public virtual double Height
		{
			get
			{
				return GetContentBox().Height * ZoomY;
			}
			set
			{
				ZoomY = value / GetContentBox().Height;
			}
		}

		public double ZoomY
		{
			get
			{
				return this.zoomY;
			}
			set
			{
				zoomY = value;
				boundingBox = null;
			}
		}

		public double Zoom
		{
			get
			{
				// Only the horizontal factor is returned, which differs from ZoomY when the two
				// were set separately.
				return this.zoomX;
			}
			set
			{
				zoomX = value;
				zoomY = value;
				boundingBox = null;
			}
		}

		public double RotateAngle
		{
			get
			{
				// The angle is normalized both when stored and when read, so the result is always
				// in [0, 360).
				return NormalizeAngle(rotateAngle);
			}
			set
			{
				rotateAngle = NormalizeAngle(value);
				rotationMatrix = null;
				boundingBox = null;
			}
		}

		/// <summary>
		/// Returns the translation that puts the stamp's rotated and scaled box where the alignment
		/// asks, measured in the page's rotated rectangle.
		/// </summary>
		protected internal Point getPoint(Page page)
		{
			double x = 0.0;
			double y = 0.0;
			Rectangle pageRect = getPageRotationMatrix(page).Transform(page.Rect);
			// The box is the min and max of the four corners (0,0), (w,0), (0,h) and (w,h) of the
			// scaled content box after rotation, cached until rotation or zoom changes.
			if (boundingBox == null)
			{
				Rectangle scaledBox = getScaleMatrix().Transform(GetContentBox());
				double minX = 0.0;
				double minY = 0.0;
				double maxX = 0.0;
				double maxY = 0.0;
				bool first = true;
				Matrix matrix = GetRotationMatrix();
				List<double> xValues = new List<double>();
				xValues.Add(0.0);
				xValues.Add(scaledBox.Width);
				foreach (double item in xValues)
				{
					List<double> yValues = new List<double>();
					yValues.Add(0.0);
					yValues.Add(scaledBox.Height);
					foreach (double item2 in yValues)
					{
						Point point = new Point(item, item2);
						point = matrix.Transform(point);
						if (first)
						{
							maxX = (minX = point.X);
							maxY = (minY = point.Y);
							first = false;
						}
						else
						{
							minX = System.Math.Min(minX, point.X);
							maxX = System.Math.Max(maxX, point.X);
							minY = System.Math.Min(minY, point.Y);
							maxY = System.Math.Max(maxY, point.Y);
						}
					}
				}
				boundingBox = new Rectangle(minX, minY, maxX, maxY, normalize: true);
			}
			switch (HorizontalAlignment)
			{
			case HorizontalAlignment.None:
				x = XIndent;
				break;
			case HorizontalAlignment.Left:
				x = LeftMargin;
				break;
			case HorizontalAlignment.Center:
				// For example, page width 600, box width 100, left margin 50 and right margin 30
				// give x = 50 + (600 - 100 - 50 - 30) / 2 = 260.
				x = LeftMargin + (pageRect.Width - boundingBox.Width - LeftMargin - RightMargin) / 2.0;
				break;
			case HorizontalAlignment.Right:
				x = pageRect.Width - boundingBox.Width - RightMargin;
				break;
			}
			switch (VerticalAlignment)
			{
			case VerticalAlignment.None:
				y = YIndent;
				break;
			case VerticalAlignment.Bottom:
				y = BottomMargin;
				break;
			case VerticalAlignment.Center:
				// This centers the box between the bottom and top margins, in the same way as the
				// horizontal case.
				y = BottomMargin + (pageRect.Height - boundingBox.Height - TopMargin - BottomMargin) / 2.0;
				break;
			case VerticalAlignment.Top:
				y = pageRect.Height - boundingBox.Height - TopMargin;
				break;
			}
			// Subtracting the box's own lower-left moves its minimum corner onto the target, and
			// adding the page's lower-left makes the result relative to the page origin.
			return new Point(pageRect.LowerLeftX + x - boundingBox.LowerLeftX, pageRect.LowerLeftY + y - boundingBox.LowerLeftY);
		}

		internal void BindDocument(Document newDocument)
		{
			if (document != null)
			{
				// A state object cached while bound to one owner is dropped when the new
				// document's trailer owner differs, or when the previous document had no engine
				// document.
				if (document.EngineDocument == null || newDocument.EngineDocument.GetTrailer().GetOwner() != document.EngineDocument.GetTrailer().GetOwner())
				{
					ResetExtGState();
				}
			}
			document = newDocument;
		}

		internal virtual void ResetExtGState()
		{
			extGState = null;
		}

		/// <summary>
		/// Walks up through Parent links from the given dictionary, itself included, and returns
		/// the first Resources dictionary found, or null when the chain ends without one.
		/// </summary>
		internal IPropertyDictionary FindInheritedResource(IPropertyDictionary dictionary)
		{
			IPropertyDictionary resources = null;
			while (dictionary != null)
			{
				if (dictionary.Contains("Resources"))
				{
					resources = dictionary["Resources"].GetDocument();
					break;
				}
				if (!dictionary.Contains("Parent"))
				{
					break;
				}
				dictionary = dictionary["Parent"].GetDocument();
			}
			return resources;
		}

		internal IPropertyDictionary GetExtGStateResources(Page page)
		{
			IPropertyDictionary pageDictionary = page.PageObject.GetSnapshot() as IPropertyDictionary;
			IPropertyDictionary resources;
			if (pageDictionary.Contains("Resources"))
			{
				resources = pageDictionary["Resources"].GetDocument();
			}
			else
			{
				resources = FindInheritedResource(pageDictionary);
			}
			// When neither the page nor its ancestors have resources, an empty dictionary is
			// created and added to the page, so callers get a dictionary to add to.
			if (resources == null)
			{
				CosDictionaryObject created = new CosDictionaryObject((IPropertyNode)page.PageObject);
				pageDictionary.Add("Resources", (IDomNode)created);
				resources = created;
			}
			return resources;
		}

		protected internal string addExtGState(Page page)
		{
			IPropertyDictionary resources = GetExtGStateResources(page);
			if (!resources.Contains("ExtGState"))
			{
				CosDictionaryObject created = new CosDictionaryObject((IPropertyNode)page.PageObject);
				resources.Add("ExtGState", (IDomNode)created);
			}
			IPropertyDictionary extGStates = resources["ExtGState"].GetDocument();
			int index = 0;
			string text = string.Empty;
			// An existing entry is reused only if it has exactly the keys ca, CA and LW and its
			// values equal this stamp's opacity, outline opacity and outline width.
			foreach (string key in extGStates.GetKeys())
			{
				IPropertyDictionary state = extGStates[key].GetDocument();
				if (state != null && state.GetKeys().Count == 3 && state.Contains("ca") && state.Contains("CA") && state.Contains("LW"))
				{
					IDomNode fillAlpha = state["ca"];
					IDomNode strokeAlpha = state["CA"];
					IDomNode lineWidth = state["LW"];
					if (fillAlpha.IsOpen() && fillAlpha.GetBaseUri().GetValue() == Opacity && strokeAlpha.GetBaseUri().GetValue() == OutlineOpacity && lineWidth.GetBaseUri().GetValue() == OutlineWidth)
					{
						return key;
					}
				}
			}
			// Otherwise a new name is chosen by counting up from 0 after the fixed prefix, so if
			// the names ending in 0 and 1 exist, the one ending in 2 is used.
			while (extGStates.Contains(text = "Aspose" + index))
			{
				index++;
			}
			// The state object is created once per stamp and keeps the values it was built with
			// until ResetExtGState or the Opacity, OutlineOpacity or OutlineWidth setter clears it.
			if (extGState == null)
			{
				IPropertyNode owner = page.PageObject;
				CosDictionaryObject state = new CosDictionaryObject(owner);
				state.Add("LW", (IDomNode)new PdfNumber(OutlineWidth));
				state.Add("CA", (IDomNode)new PdfNumber(OutlineOpacity));
				state.Add("ca", (IDomNode)new PdfNumber(Opacity));
				extGState = ColorSpaceFactory.Create(owner, owner.GetOwner().GetNextObjectNumber(), 0, (IDomNode)state);
			}
			// The same cached object can end up registered under different names on different
			// pages.
			extGStates.Add(text, (IDomNode)extGState);
			return text;
		}

		/// <summary>
		/// The matrix is composed as base, then scale, then rotation with its offset, then the
		/// translation to the aligned point, then the inverse of the page rotation.
		/// </summary>
		internal virtual Matrix ComputeTransform(Page page)
		{
			Matrix matrix = GetRotationMatrix();
			GetContentBox();
			Point point = getPoint(page);
			Matrix matrix2 = new Matrix(1.0, 0.0, 0.0, 1.0, point.X, point.Y);
			Matrix scaleMatrix = getScaleMatrix();
			Matrix pageRotationMatrix = getPageRotationMatrix(page).Reverse();
			return GetBaseMatrix().Multiply(scaleMatrix).Multiply(matrix)
				.Multiply(matrix2)
				.Multiply(pageRotationMatrix);
		}

		internal virtual Matrix GetRotationMatrix()
		{
			if (rotationMatrix == null)
			{
				// The angle in degrees is turned into radians, so 90 becomes π/2.
				rotationMatrix = Matrix.Rotation(System.Math.PI * RotateAngle / 180.0);
				Rectangle rectangle = rotationMatrix.Transform(GetContentBox());
				// The translation is shifted by the rotated box's lower-left so the rotated
				// content starts at the origin, which lets getPoint align it from (0, 0).
				rotationMatrix.E -= rectangle.LowerLeftX;
				rotationMatrix.F -= rectangle.LowerLeftY;
			}
			return rotationMatrix;
		}

		protected internal virtual Matrix getPageRotationMatrix(Page page)
		{
			return page.RotationMatrix;
		}

		protected internal virtual Matrix getScaleMatrix()
		{
			return new Matrix(ZoomX, 0.0, 0.0, ZoomY, 0.0, 0.0);
		}

		internal virtual Matrix GetBaseMatrix()
		{
			return new Matrix();
		}

		internal virtual void PlaceXObject(Page page, string xObjectName, double offsetX, double offsetY)
		{
			Content content = page.GetContent();
			// For foreground stamps, existing content is wrapped in a save and restore when the
			// page has no GSave at all, so state it leaves behind is restored before the stamp is
			// drawn.
			if (!Background && !HasGSave(page))
			{
				content.Prepend(new GSave());
				content.Append(new GRestore());
			}
			List<Operator> list = new List<Operator>();
			// The block is tagged as an Artifact, with an MCID property only when one is set.
			if (_mcid.HasValue)
			{
				Dictionary<string, Operand> dictionary = new Dictionary<string, Operand>();
				dictionary.Add("MCID", new Operand(_mcid.Value));
				list.Add(new BDC("Artifact", new Operand(dictionary)));
			}
			else
			{
				list.Add(new BDC("Artifact"));
			}
			list.Add(new GSave());
			list.Add(new GS(addExtGState(page)));
			Matrix matrix = ComputeTransform(page);
			// The offset is applied only when either component differs from zero by more than
			// 0.001.
			if (!CharTests.NearlyEqual(offsetX, 0.0, 0.001) || !CharTests.NearlyEqual(offsetY, 0.0, 0.001))
			{
				matrix = matrix.Multiply(new Matrix(1.0, 0.0, 0.0, 1.0, offsetX, offsetY));
			}
			list.Add(new ConcatenateMatrix(matrix));
			list.Add(new Do(xObjectName));
			list.Add(new GRestore());
			list.Add(new EMC());
			// Background stamps are prepended so the page content is drawn over them; others are
			// appended on top.
			if (Background)
			{
				content.Prepend(list);
			}
			else
			{
				content.Append(list);
			}
			content.Commit();
		}

		public void setStampId(int value)
		{
			// Zero and negative values are rejected; the field's default of 0 stands for no id.
			if (value <= 0)
			{
				throw new Exception("StampId value must be greater than zero");
			}
			stampId = value;
		}

		public int getStampId()
		{
			return stampId;
		}

		internal void WriteStampId(IDomNode node)
		{
			IPropertyDictionary dictionary = null;
			// A read-only node is replaced by a snapshot of its root before anything is added.
			if (node.IsReadOnly())
			{
				node = node.GetRootNode().GetSnapshot();
			}
			if (node.IsDictionary())
			{
				dictionary = node.GetDocument();
			}
			// For a block node, the dictionary comes from its namespace; if the node is neither a
			// dictionary nor a block, dictionary stays null.
			if (node.IsBlock())
			{
				dictionary = node.GetNamespace();
			}
			// The id is written when set, otherwise a null value is written under the same key.
			if (getStampId() > 0)
			{
				dictionary.Add("AsposeOriginal", (IDomNode)new PdfNumber((double)getStampId()));
			}
			else
			{
				dictionary.Add("AsposeOriginal", (IDomNode)new PdfNull());
			}
		}

		/// <summary>
		/// Maps any angle into [0, 360): -90 gives -0.25 - (-1) = 0.75, which is 270, and 450 gives
		/// 1.25 - 1 = 0.25, which is 90.
		/// </summary>
		private double NormalizeAngle(double angle)
		{
			angle /= 360.0;
			angle -= System.Math.Floor(angle);
			return angle * 360.0;
		}

		/// <summary>
		/// Scans every operator of the page content and reports whether any GSave exists, wherever
		/// it appears.
		/// </summary>
		private bool HasGSave(Page page)
		{
			Content content = page.GetContent();
			for (int i = 0; i < content.GetOperators().Count; i++)
			{
				if (content.GetOperators()[i] is GSave)
				{
					return true;
				}
			}
			return false;
		}
	}
}
