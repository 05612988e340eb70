/*
 * Base class for stamps placed on a page. It keeps placement settings (alignment, margins,
 * indents, zoom, rotation) and opacity and outline settings, and turns them into a transformation
 * matrix and a block of content operators. WriteContent drives the path: it registers a
 * graphics-state dictionary through addExtGState, builds the transform through GetTransformMatrix
 * (which calls getPoint), then appends or prepends the operators to the page's content writer.
 * Three fields act as caches: rotationMatrix and contentBox are cleared when rotation or zoom
 * change, and extGState is cleared when opacity or width change or when SetDocument sees a change
 * of owner style. Subclasses supply GetContentBox and Put.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DraneZo.Operators;
using DraneZo.Structure;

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

		/// <summary>
		/// When set, WriteContent tags its marked-content block with a property dictionary holding
		/// this number; when null, the block opens without properties.
		/// </summary>
		protected int? _mcid;

		protected internal HorizontalAlignment _horizontalAlignment;

		protected internal VerticalAlignment _verticalAlignment;

		private double leftMargin;

		private double rightMargin;

		private double topMargin;

		private double bottomMargin;

		private double zoomX = 1.0;

		private double zoomY = 1.0;

		private int stampId;

		/// <summary>
		/// Filled lazily by GetRotationMatrix; null means it must be rebuilt from the current angle
		/// and content box.
		/// </summary>
		private Matrix rotationMatrix;

		/// <summary>
		/// Bounds of the content after scaling and rotation, filled lazily by getPoint; null means
		/// they are stale.
		/// </summary>
		private Rectangle contentBox;

		/// <summary>
		/// Indirect object reused by addExtGState across pages; null forces a new one built from
		/// the current opacity and width values.
		/// </summary>
		private IContentStream2 extGState;

		private Document ownerDocument;

		public bool Background
		{
			get
			{
				return background;
			}
			set
			{
				background = value;
			}
		}

		public double Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				// Values outside 0..1 are clamped, so 1.5 becomes 1.0. Dropping the cached state
				// makes the next addExtGState write the new value.
				opacity = value;
				extGState = null;
				if (opacity < 0.0)
				{
					opacity = 0.0;
				}
				else if (opacity > 1.0)
				{
					opacity = 1.0;
				}
			}
		}

		public double OutlineOpacity
		{
			get
			{
				return outlineOpacity;
			}
			set
			{
				outlineOpacity = value;
				extGState = null;
				if (outlineOpacity < 0.0)
				{
					outlineOpacity = 0.0;
				}
				else if (outlineOpacity > 1.0)
				{
					outlineOpacity = 1.0;
				}
			}
		}

		public double OutlineWidth
		{
			get
			{
				return outlineWidth;
			}
			set
			{
				outlineWidth = value;
				extGState = null;
				// Negative widths become 0; there is no upper bound.
				if (outlineWidth < 0.0)
				{
					outlineWidth = 0.0;
				}
			}
		}

		public Rotation Rotate
		{
			get
			{
				// Only angles of exactly 90, 180 or 270 map to a Rotation value; any other angle,
				// such as 45, reports None.
				Rotation result = Rotation.None;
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
				// An enum value not listed here leaves the angle unchanged but still clears both
				// caches below.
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
				contentBox = null;
			}
		}

		public virtual double XIndent
		{
			get
			{
				return xIndent;
			}
			set
			{
				xIndent = value;
			}
		}

		public virtual double YIndent
		{
			get
			{
				return yIndent;
			}
			set
			{
				yIndent = value;
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return _horizontalAlignment;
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
				return _verticalAlignment;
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
				return leftMargin;
			}
			set
			{
				leftMargin = value;
			}
		}

		public double RightMargin
		{
			get
			{
				return rightMargin;
			}
			set
			{
				rightMargin = value;
			}
		}

		public double BottomMargin
		{
			get
			{
				return bottomMargin;
			}
			set
			{
				bottomMargin = value;
			}
		}

		public double TopMargin
		{
			get
			{
				return topMargin;
			}
			set
			{
				topMargin = value;
			}
		}

		public double ZoomX
		{
			get
			{
				return zoomX;
			}
			set
			{
				zoomX = value;
				contentBox = null;
			}
		}

		public virtual double Width
		{
			get
			{
				// The unscaled content width times ZoomX, so setting Width to 200 on a 100-wide
				// box gives ZoomX 2.
				return GetContentBox().Width * ZoomX;
			}
			set
			{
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
				return zoomY;
			}
			set
			{
				zoomY = value;
				contentBox = null;
			}
		}

		public double Zoom
		{
			// Setting Zoom sets both axes; reading it returns the X factor only.
			get
			{
				return zoomX;
			}
			set
			{
				zoomX = value;
				zoomY = value;
				contentBox = null;
			}
		}

		public double RotateAngle
		{
			get
			{
				// Angles are kept in [0, 360) by NormalizeAngle, so -90 reads as 270 and 450 as
				// 90.
				return NormalizeAngle(rotateAngle);
			}
			set
			{
				rotateAngle = NormalizeAngle(value);
				rotationMatrix = null;
				contentBox = null;
			}
		}

		/// <summary>
		/// Computes the origin in page space where the transformed content box must start so that
		/// the chosen alignment, margins or indents hold.
		/// </summary>
		protected internal Point getPoint(Page page)
		{
			double x = 0.0;
			double y = 0.0;
			Rectangle rectangle = getPageRotationMatrix(page).Transform(page.Rect);
			if (contentBox == null)
			{
				double num;
				double num2;
				double num3;
				double num4;
				// The scaled content box is rotated corner by corner below. The minimum and
				// maximum of the four transformed corners give the rotated bounding box.
				Rectangle rectangle2 = getScaleMatrix().Transform(GetContentBox());
				num = 0.0;
				num2 = 0.0;
				num3 = 0.0;
				num4 = 0.0;
				bool flag = true;
				Matrix matrix = GetRotationMatrix();
				double[] array = new double[2] { 0.0, rectangle2.Width };
				double[] array2 = new double[2] { 0.0, rectangle2.Height };
				foreach (double x4 in array)
				{
					foreach (double y4 in array2)
					{
						Point transform = matrix.Transform(new Point(x4, y4));
						if (flag)
						{
							num = (num4 = transform.X);
							num2 = (num3 = transform.Y);
							flag = false;
							continue;
						}
						num = Math.Min(num, transform.X);
						num4 = Math.Max(num4, transform.X);
						num2 = Math.Min(num2, transform.Y);
						num3 = Math.Max(num3, transform.Y);
					}
				}
				contentBox = new Rectangle(num, num2, num4, num3, true);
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
				// Centers within the space between the margins: a 600-wide page, 100-wide content
				// and margins of 50 and 30 give 50 + (600 - 100 - 50 - 30) / 2 = 260.
				x = LeftMargin + (rectangle.Width - contentBox.Width - LeftMargin - RightMargin) / 2.0;
				break;
			case HorizontalAlignment.Right:
				x = rectangle.Width - contentBox.Width - RightMargin;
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
				// Same centering rule vertically, measured up from the bottom margin.
				y = BottomMargin + (rectangle.Height - contentBox.Height - TopMargin - BottomMargin) / 2.0;
				break;
			case VerticalAlignment.Top:
				y = rectangle.Height - contentBox.Height - TopMargin;
				break;
			}
			// Adding the page rectangle's lower-left handles pages whose box is offset.
			// Subtracting the content box's lower-left handles content whose bounds do not start
			// at zero.
			return new Point(rectangle.LLX + x - contentBox.LLX, rectangle.LLY + y - contentBox.LLY);
		}

		protected Stamp()
		{
		}

		public abstract void Put(Page page);

		internal abstract Rectangle GetContentBox();

		internal void SetDocument(Document document)
		{
			// The state cache is cleared only when an earlier owner existed and either its engine
			// document is gone or its root style differs from the new one's; the first assignment
			// keeps the cache.
			if (ownerDocument != null && (ownerDocument.EngineDocument == null || (object)document.EngineDocument.GetRoot().GetStyle() != (object)ownerDocument.EngineDocument.GetRoot().GetStyle()))
			{
				ResetStateCache();
			}
			ownerDocument = document;
		}

		internal virtual void ResetStateCache()
		{
			extGState = null;
		}

		internal INamedObjectCollection FindInheritedResources(INamedObjectCollection node)
		{
			INamedObjectCollection resources = null;
			// Walks upward by following one key from node to node. It returns the dictionary
			// stored under a second key at the first node that has it, or null when the chain
			// ends.
			for (; node != null; node = node[ResourceStrings.GetString(936620655)].AsDictionary())
			{
				if (node.ContainsKey(ResourceStrings.GetString(936635871)))
				{
					resources = node[ResourceStrings.GetString(936635871)].AsDictionary();
					break;
				}
				if (!node.ContainsKey(ResourceStrings.GetString(936620655)))
				{
					break;
				}
			}
			return resources;
		}

		internal INamedObjectCollection GetOrCreateResources(Page page)
		{
			// Uses the page's own entry first, then an inherited one, and adds a new empty
			// dictionary to the page only when neither exists.
			INamedObjectCollection pageDictionary = page.EngineObject.GetValue() as INamedObjectCollection;
			INamedObjectCollection resources = null;
			if (pageDictionary.ContainsKey(ResourceStrings.GetString(936635871)))
			{
				resources = pageDictionary[ResourceStrings.GetString(936635871)].AsDictionary();
			}
			else
			{
				resources = FindInheritedResources(pageDictionary);
			}
			if (resources == null)
			{
				PdfDictionary dictionary = new PdfDictionary((INodeBase)page.EngineObject);
				pageDictionary.Add(ResourceStrings.GetString(936635871), dictionary);
				resources = dictionary;
			}
			return resources;
		}

		protected internal string addExtGState(Page page)
		{
			INamedObjectCollection resources = GetOrCreateResources(page);
			if (!resources.ContainsKey(ResourceStrings.GetString(936606555)))
			{
				PdfDictionary value = new PdfDictionary((INodeBase)page.EngineObject);
				resources.Add(ResourceStrings.GetString(936606555), value);
			}
			INamedObjectCollection states = resources[ResourceStrings.GetString(936606555)].AsDictionary();
			int num = 0;
			string text = string.Empty;
			// Reuses an existing state that has exactly three entries whose numbers equal the
			// current Opacity, OutlineOpacity and OutlineWidth, so repeated stamping adds no
			// duplicates.
			foreach (string item in states.GetKeys())
			{
				INamedObjectCollection state = states[item].AsDictionary();
				if (state != null && state.GetKeys().Count == 3 && state.ContainsKey(ResourceStrings.GetString(936732532)) && state.ContainsKey(ResourceStrings.GetString(936635784)) && state.ContainsKey(ResourceStrings.GetString(937254932)))
				{
					IDocumentObject fillOpacity = state[ResourceStrings.GetString(936732532)];
					IDocumentObject strokeOpacity = state[ResourceStrings.GetString(936635784)];
					IDocumentObject lineWidth = state[ResourceStrings.GetString(937254932)];
					if (fillOpacity.IsNumber() && fillOpacity.GetSource().ToDouble() == Opacity && strokeOpacity.GetSource().ToDouble() == OutlineOpacity && lineWidth.GetSource().ToDouble() == OutlineWidth)
					{
						return item;
					}
				}
			}
			// When nothing matches, the first free name is formed from a fixed prefix plus 0, 1, 2
			// and so on.
			while (states.ContainsKey(text = ResourceStrings.GetString(936606571) + num))
			{
				num++;
			}
			// Created once per owner document and opacity and width settings, and then registered
			// under new names on other pages.
			if (extGState == null)
			{
				INodeBase owner = page.EngineObject;
				PdfDictionary dictionary = new PdfDictionary(owner);
				dictionary.Add(ResourceStrings.GetString(937254932), new PdfNumber(OutlineWidth));
				dictionary.Add(ResourceStrings.GetString(936635784), new PdfNumber(OutlineOpacity));
				dictionary.Add(ResourceStrings.GetString(936732532), new PdfNumber(Opacity));
				extGState = PdfObjectFactory.CreateIndirectObject(owner, owner.GetStyle().GetNextObjectNumber(), 0, dictionary);
			}
			states.Add(text, extGState);
			return text;
		}

		internal virtual Matrix GetTransformMatrix(Page page)
		{
			// Composes, in this order, the base matrix, the scale, the rotation with its shift
			// back to the origin, the translation to the getPoint origin, and the inverse page
			// rotation.
			Matrix matrix = GetRotationMatrix();
			GetContentBox();
			Point point = getPoint(page);
			Matrix matrix2 = new Matrix(1.0, 0.0, 0.0, 1.0, point.X, point.Y);
			Matrix scaleMatrix = getScaleMatrix();
			Matrix matrix3 = getPageRotationMatrix(page).Reverse();
			return GetBaseMatrix().Multiply(scaleMatrix).Multiply(matrix)
				.Multiply(matrix2)
				.Multiply(matrix3);
		}

		internal virtual Matrix GetRotationMatrix()
		{
			if (rotationMatrix == null)
			{
				// After rotating, the matrix is shifted by the rotated box's lower-left corner, so
				// coordinates that the rotation made negative are moved back and the rotated
				// content starts at the origin.
				rotationMatrix = Matrix.Rotation(Math.PI * RotateAngle / 180.0);
				Rectangle rectangle = rotationMatrix.Transform(GetContentBox());
				rotationMatrix.E -= rectangle.LLX;
				rotationMatrix.F -= rectangle.LLY;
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

		internal virtual void WriteContent(Page page, string name, double x, double y)
		{
			ContentWriter2 writer = page.GetContentWriter();
			// A foreground stamp wraps the existing page content in one save/restore pair. The
			// pair is skipped when the writer already holds any GSave operator.
			if (!Background && !HasGSave(page))
			{
				writer.Prepend(new DraneZo.Operators.GSave());
				writer.Append(new DraneZo.Operators.GRestore());
			}
			List<Operator> list = new List<Operator>();
			// With an id, the marked-content block carries a property dictionary holding that
			// number; without one, it opens with the tag alone.
			if (_mcid.HasValue)
			{
				Dictionary<string, DashSegment> dictionary = new Dictionary<string, DashSegment>();
				dictionary.Add(ResourceStrings.GetString(937285723), new DashSegment(_mcid.Value));
				list.Add(new DraneZo.Operators.BDC(ResourceStrings.GetString(937204485), new DashSegment(dictionary)));
			}
			else
			{
				list.Add(new DraneZo.Operators.BDC(ResourceStrings.GetString(937204485)));
			}
			list.Add(new DraneZo.Operators.GSave());
			list.Add(new DraneZo.Operators.GS(addExtGState(page)));
			Matrix matrix = GetTransformMatrix(page);
			// The extra offset is applied only when x or y differs from zero by more than 0.001.
			if (!AngleHelper.AreEqual(x, 0.0, 0.001) || !AngleHelper.AreEqual(y, 0.0, 0.001))
			{
				matrix = matrix.Multiply(new Matrix(1.0, 0.0, 0.0, 1.0, x, y));
			}
			list.Add(new ConcatenateMatrix(matrix));
			list.Add(new DraneZo.Operators.Do(name));
			list.Add(new DraneZo.Operators.GRestore());
			list.Add(new DraneZo.Operators.EMC());
			// Background stamps go before the page content, so that content draws over them; other
			// stamps go after it.
			if (Background)
			{
				writer.Prepend(list);
			}
			else
			{
				writer.Append(list);
			}
			writer.Flush();
		}

		public void setStampId(int value)
		{
			// Zero and negative ids are rejected with an exception; the default 0 stands for no
			// id.
			if (value <= 0)
			{
				throw new Exception(ResourceStrings.GetString(936946221));
			}
			stampId = value;
		}

		public int getStampId()
		{
			return stampId;
		}

		internal void WriteStampId(IDocumentObject obj)
		{
			INamedObjectCollection dictionary = null;
			// A string object is first replaced by its document's value. The dictionary is then
			// taken from a reference, or, when the object is indirect, from its settings, which
			// takes precedence.
			if (obj.IsString())
			{
				obj = obj.GetDocument().GetValue();
			}
			if (obj.IsReference())
			{
				dictionary = obj.AsDictionary();
			}
			if (obj.IsIndirect())
			{
				dictionary = obj.GetSettings();
			}
			// Writes the id when it is positive; otherwise it writes a null value under the same
			// key.
			if (getStampId() > 0)
			{
				dictionary.Add(ResourceStrings.GetString(937333970), new PdfNumber((double)getStampId()));
			}
			else
			{
				dictionary.Add(ResourceStrings.GetString(937333970), new PdfNull());
			}
		}

		private double NormalizeAngle(double value)
		{
			// Works in fractions of a turn: 450 / 360 = 1.25, minus floor 1 gives 0.25, times 360
			// gives 90; -90 gives -0.25 + 1 = 0.75, which is 270.
			value /= 360.0;
			value -= Math.Floor(value);
			return value * 360.0;
		}

		private bool HasGSave(Page page)
		{
			ContentWriter2 writer = page.GetContentWriter();
			for (int i = 0; i < writer.GetOperators().Count; i++)
			{
				if (writer.GetOperators()[i] is DraneZo.Operators.GSave)
				{
					return true;
				}
			}
			return false;
		}
	}
}
