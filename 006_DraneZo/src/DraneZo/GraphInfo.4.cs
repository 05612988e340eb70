using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Describes possible properties of object's graphics state.
	/// </summary>
	/// <example>The example shows how to use a GraphInfo object to create rectangles with the specified graphic information.<code lang="C#">
	/// Document doc = new Document();
	/// // Add a page to the PDF
	/// Page page1 = doc.Pages.Add();
	/// //Specifies, values of RGB color space
	/// int defR = 255;
	/// int defG = 205;
	/// int defB = 195;
	/// //Create GraphInfo object
	/// GraphInfo gInfo = new GraphInfo();
	/// //Specifies Color
	/// gInfo.Color = Color.FromRgb( System.Drawing.Color.FromArgb(defR, defG, defB));
	/// //Specifies Skew of the graphics figure
	/// gInfo.SkewAngleX = 8;
	/// //Create Rectangle
	/// Rectangle rect1 = new Rectangle(100, 300, 50, 400, true);
	/// //Specifies GraphInfo
	/// rect1.GraphInfo = gInfo;
	/// page1.Shapes.Add(rect1);
	/// doc.Save("c:\temp\ExamplePdf1.pdf");
	/// </code>
	/// 
	/// In this example an Artifact object is added to the page.<br /> An Artifact object is created and a location is specified for it.<br />A GraphInfo object is created and its properties are defined.<br />The GraphInfo object is linked to the Artifact and then the actual information is added to the Artifact.</example>
	public sealed class GraphInfo : System.ICloneable
	{
		/// <summary>
		/// The initial values below are the defaults that HasDefaultAppearance and WriteAttributes
		/// compare against. Changing one here means changing those checks too.
		/// </summary>
		private Color color = Color.Black;
		private int[] dashArray;
		private int dashPhase;
		private bool isDoubled;
		private double rotationAngle;
		private double skewAngleX;
		private double skewAngleY;
		private Color fillColor = Color.Empty;
		private float lineWidth = 1f;
		private double scalingRateX = 1;
		private double scalingRateY = 1;
		/// <summary>
		/// The offsets start at -1 and change only through SetOffsetX and SetOffsetY. Neither the
		/// default check, Clone nor the XML attributes cover them.
		/// </summary>
		private double offsetX = -1;
		private double offsetY = -1;

		public GraphInfo()
		{

		}

		/// <summary>
		/// This returns true only when every appearance field still equals its initial value. The
		/// offsets are not compared. A new appearance field needs a term here as well, or an
		/// instance differing only in that field still reports default.
		/// </summary>
		internal bool HasDefaultAppearance()
		{
			if (Color == Color.Black && DashArray == null && DashPhase == 0 && 
				fillColor == Color.Empty && StreamUtil.chtk(LineWidth, 1d) && !IsDoubled && 
				StreamUtil.chtk(SkewAngleX, 0d) && StreamUtil.chtk(SkewAngleY, 0d) && 
				StreamUtil.chtk(RotationAngle, 0d) && StreamUtil.chtk(ScalingRateX, 1d) 
				&& StreamUtil.chtk(ScalingRateY, 1d))
				return true;
			return false;
		}

		/// <summary>
		/// Gets abscissa in current unit of coordinate point in central form.
		/// </summary>
		public double OffsetX
		{
			get
			{
				return offsetX;
			}
		}

		internal void SetOffsetX(double value)
		{
			offsetX = value;
		}

		/// <summary>
		/// Gets ordinate in specified unit of coordinate point in central form.
		/// </summary>
		public double OffsetY
		{
			get
			{
				return offsetY;
			}
		}

		internal void SetOffsetY(double value)
		{
			offsetY = value;
		}

		/// <summary>
		/// Specifies the line width for painting of stroke path.
		/// </summary>
		public float LineWidth
		{
			get
			{
				return lineWidth;
			}
			set
			{
				lineWidth = value;
			}
		}

		/// <summary>
		/// Specifies the color for painting of stroke path.
		/// </summary>
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		/// <summary>
		/// Specifies  dash array for painting of dashed stroke path.
		/// </summary>
		/// <example>The example shows how to create dashed rectangles with the specified graphic information.
		/// <code lang="C#">
		/// Document doc = new Document();
		/// // Add a page to the PDF
		/// Page page1 = doc.Pages.Add();
		/// int defR = 255;
		/// int defG = 205;
		/// int defB = 195;
		/// int[] dashArray = new int[] {3, 7};
		/// //Create GraphInfo object
		/// GraphInfo gInfo = new GraphInfo();
		/// //Specifies Sets the color space to DeviceRGB with the colur values Red 255, Green 205, Blue 195
		/// gInfo.Color = Color.FromRgb( System.Drawing.Color.FromArgb(defR, defG, defB));
		/// //Specifies the DashArray for painting of dashed stroke path
		/// gInfo.DashArray = dashArray;
		/// //Specifies the DashPhase for painting of dashed stroke path
		/// gInfo.DashPhase = 2;
		/// //Specifies Width of the Rectangle line
		/// gInfo.LineWidth = 8;
		/// //Create first Rectangle
		/// Rectangle rect1 = new Rectangle(100, 300, 50, 400);
		/// //Specifies GraphInfo
		/// rect1.GraphInfo = gInfo;
		/// page1.Shapes.Add(rect1);
		/// doc.Save("c:\temp\ExamplePdf1.pdf");
		/// </code>
		/// 
		/// In this example,<br /> An Artifact is created with the dimensions given in the constructor. 
		/// <br />A GraphInfo object is created<br />The properties for the GraphInfo are set including the Dash array. <br />The GraphInfo object is then linked into the Artifact properties<br />
		/// The Artifact is added to the page.</example>
		public int[] DashArray
		{
			get { return dashArray; }
			set { dashArray = value; }
		}

		/// <summary>
		/// Specifies the offset into the dash array at which the dash pattern should start.
		/// </summary>
		/// <example>The example shows how to create dashed rectangles with the specified graphic information.
		/// <code lang="C#">
		/// Document doc = new Document();
		/// // Add a page to the PDF
		/// Page page1 = doc.Pages.Add();
		/// int defR = 255;
		/// int defG = 205;
		/// int defB = 195;
		/// int[] dashArray = new int[] {3, 7};
		/// //Create GraphInfo object
		/// GraphInfo gInfo = new GraphInfo();
		/// //Specifies Sets the color space to DeviceRGB with the colur values Red 255, Green 205, Blue 195
		/// gInfo.Color = Color.FromRgb( System.Drawing.Color.FromArgb(defR, defG, defB));
		/// //Specifies the DashArray for painting of dashed stroke path
		/// gInfo.DashArray = dashArray;
		/// //Specifies the DashPhase for painting of dashed stroke path
		/// gInfo.DashPhase = 2;
		/// //Specifies Width of the Rectangle line
		/// gInfo.LineWidth = 8;
		/// //Create first Rectangle
		/// Rectangle rect1 = new Rectangle(100, 300, 50, 400);
		/// //Specifies GraphInfo
		/// rect1.GraphInfo = gInfo;
		/// page1.Shapes.Add(rect1);
		/// doc.Save("c:\temp\ExamplePdf1.pdf");
		/// </code>
		/// 
		/// In this example,<br /> An Artifact is created with the dimensions given in the constructor. <br />A GraphInfo object is created<br />
		/// The properties for the GraphInfo are set including the Dash Phase. <br />The GraphInfo object is then linked into the Artifact.<br />
		/// The Artifact is added to the DraneZo Page.</example>
		public int DashPhase
		{
			get { return dashPhase; }
			set { dashPhase = value; }
		}

		/// <summary>
		/// Specifies the color for filling areas defined by painting of paths.
		/// </summary>
		/// <example>The example shows how to create rectangles with the specified graphic information.<code lang="C#">
		/// Document doc = new Document();
		/// // Add a page to the PDF
		/// Page page = doc.Pages.Add();
		/// int defR = 255;
		/// int defG = 205;
		/// int defB = 195;
		/// //Create GraphInfo object
		/// GraphInfo gInfo = new GraphInfo();
		/// //Specifies Color with the colour values Red 255, Green 205, Blue 195
		/// gInfo.Color = Color.FromRgb( System.Drawing.Color.FromArgb(defR, defG, defB));
		/// //Specifies color for filling areas defined by painting of paths.
		/// gInfo.FillColor = Color.FromRgb( System.Drawing.Color.FromArgb(defB, defG, defR));
		/// //Specifies Width of the Rectangle line
		/// gInfo.LineWidth = 8;
		/// ///Create new Rectangle
		/// Rectangle rect1 = new Rectangle(200, 100, 300, 50, true);
		/// //Specifies GraphInfo
		/// rect1.GraphInfo = gInfo;
		/// page.Shapes.Add(rect1);
		/// </code>
		/// <para />
		/// In this example an Artifact object is added to the page.<br /> An Artifact object is created and a location is specified for it.
		/// <br />A GraphInfo object is created and its properties are defined <br />The GraphInfo object is linked to the Artifact
		/// and then the actual information is added to the Artifact</example>
		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		/// <summary>
		/// Determines whether it is necessary to double a rectangle.
		/// </summary>
		public bool IsDoubled
		{
			get { return isDoubled; }
			set { isDoubled = value; }
		}

		/// <summary>
		/// Callers get a multiplier instead of the flag: 3 when IsDoubled is set, 1 otherwise.
		/// </summary>
		internal double GetDoubleFactor()
		{
			if (isDoubled)
				return 3;
			else
				return 1;
		}

		/// <summary>
		/// Angle skew around the X axis, in degrees.
		/// </summary>
		public double SkewAngleX
		{
			get { return skewAngleX; }
			set { skewAngleX = value; }
		}

		/// <summary>
		/// Angle skew around the Y axis, in degrees.
		/// </summary>
		public double SkewAngleY
		{
			get { return skewAngleY; }
			set { skewAngleY = value; }
		}

		/// <summary>
		/// Additional scaling rate that will be auto applied to X coordinates.
		/// </summary>
		public double ScalingRateX
		{
			get { return scalingRateX; }
			set { scalingRateX = value; }
		}

		/// <summary>
		/// Additional scaling rate that will be auto applied to Y coordinates.
		/// </summary>
		public double ScalingRateY
		{
			get { return scalingRateY; }
			set { scalingRateY = value; }
		}

		/// <summary>
		/// Additional rotation angle in degrees that will be auto applied counter-clockwise.
		/// </summary>
		public double RotationAngle
		{
			get { return rotationAngle; }
			set { rotationAngle = value; }
		}

		/// <summary>
		/// Creates a new GraphInfo object that is a copy of the current instance.
		/// </summary>
		/// <returns> A new GraphInfo object that is a copy of this instance.</returns>
		/// <example>In the example, Make a copy of an artifact with Clone.
		/// <code lang="C#">
		/// //An Artifact is created with the dimensions given in the constructor.
		/// Artifact arf = new Artifact(400, 400);
		/// //Set the location of the artifact.
		/// arf.ZIndex = 20;
		/// arf.GraphInfo.Color = Color.Red;
		/// arf.GraphInfo.DashArray = new int[] {3, 7};
		/// arf.GraphInfo.DashPhase = 10;
		/// Artifact circuit2 = arf.CloneArtifact();
		/// circuit2.ZIndex += 40;
		/// circuit2.GraphInfo.FillColor = Color.Black;
		/// </code>
		/// </example>
		public object Clone()
		{
			// Clone carries over color, line width, doubling, dash settings, fill color, skew,
			// scaling and rotation. The offsets keep their initial values.
			GraphInfo gi = new GraphInfo()
			{
				Color = this.Color, 
				LineWidth = this.LineWidth
			};
			gi.isDoubled = this.isDoubled;
			// This assigns the array reference, so the copy and the original share one dash array.
			// Changing an element through either one is seen by both.
			gi.DashArray = this.DashArray;
			gi.DashPhase = this.DashPhase;
			gi.FillColor = this.FillColor;
			gi.SkewAngleX = this.SkewAngleX;
			gi.SkewAngleY = this.SkewAngleY;
			gi.ScalingRateX = this.ScalingRateX;
			gi.ScalingRateY = this.ScalingRateY;
			gi.RotationAngle = this.RotationAngle;

			return gi;
		}

		/// <summary>
		/// Only values that differ from the field initializers are written. A default instance
		/// therefore writes no attributes, and reading that element back leaves every default in
		/// place.
		/// </summary>
		internal void WriteAttributes(XmlTextWriter xtw)
		{
            if (LineWidth != 1)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480561198), LineWidth.ToString()); //LineWidth
            if (Color != Color.Black)
                xtw.WriteAttributeString(StringTable3.fnyf(-1479929978), Color.ToString()); //Color
            if (DashArray != null)
				xtw.WriteAttributeString(StringTable3.fnyf(-1480501051), string.Join(" ", DashArray)); //DashArray
            if (DashPhase != 0)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480501003), DashPhase.ToString()); //DashPhase
            if (FillColor != Color.Empty)
				xtw.WriteAttributeString(StringTable3.fnyf(-1480501019), FillColor.ToString()); //FillColor
            if (IsDoubled)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480501099), IsDoubled.ToString()); //IsDoubled
            if (SkewAngleX != 0)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480501115), SkewAngleX.ToString()); //SkewAngleX
            if (SkewAngleY != 0)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480501068), SkewAngleY.ToString()); //SkewAngleY
            if (ScalingRateX != 1)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480501081), ScalingRateX.ToString()); //ScalingRateX
            if (ScalingRateY != 1)
                xtw.WriteAttributeString(StringTable3.fnyf(-1480500392), ScalingRateY.ToString()); //ScalingRateY
            if (RotationAngle != 0)
				xtw.WriteAttributeString(StringTable3.fnyf(-1480428592), RotationAngle.ToString()); //RotationAngle
        }

		private static int[] ParseDashArray(string value)
		{
			string[] parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; ++i)
				if (!int.TryParse(parts[i], out result[i]))
					return null;
			return result;
		}

		/// <summary>
		/// Attributes are matched by name. Unknown names are ignored, and properties without an
		/// attribute keep their current values, so reading into a reused instance merges with what
		/// it already holds.
		/// </summary>
		internal void ReadAttributes(XmlReader xr)
		{
			// MoveToAttribute leaves the reader on the last attribute rather than on the element.
			// A caller that keeps reading from here may need MoveToElement first.
			for (int i = 0; i < xr.AttributeCount; ++i)
			{
				xr.MoveToAttribute(i);

				string name = xr.Name;
				if (name == StringTable3.fnyf(-1480501115))
					SkewAngleX = AngleMath.evex(xr.Value);
				else if (name == StringTable3.fnyf(-1480501068))
					SkewAngleY = AngleMath.evex(xr.Value);
				else if (name == StringTable3.fnyf(-1480501099))
					IsDoubled = Convert.ToBoolean(xr.Value);
				else if (name == StringTable3.fnyf(-1479929978))
					Color = Color.Parse(xr.Value);
				else if (name == StringTable3.fnyf(-1480501051))
					DashArray = ParseDashArray(xr.Value);
				else if (name == StringTable3.fnyf(-1480501003))
					DashPhase = Convert.ToInt32(xr.Value);
				else if (name == StringTable3.fnyf(-1480428592))
					RotationAngle = AngleMath.evex(xr.Value);
				else if (name == StringTable3.fnyf(-1480501019))
					FillColor = Color.Parse(xr.Value);
				else if (name == StringTable3.fnyf(-1480561198))
					LineWidth = AngleMath.evey(xr.Value);
				else if (name == StringTable3.fnyf(-1480501081))
					ScalingRateX = AngleMath.evex(xr.Value);
				else if (name == StringTable3.fnyf(-1480500392))
					ScalingRateY = AngleMath.evex(xr.Value);
			}
		}
	}

	/// <summary>
	/// Class that represents a group with its color space.
	/// </summary>
	public sealed class Group
	{
		/// <summary>
		/// All members read and write this dictionary directly, so every change lands in the page's
		/// own group entry.
		/// </summary>
		private readonly INameValueMap groupDictionary;
		/// <summary>
		/// Creates a group with no color space for specified page.
		/// </summary>
		/// <param name="page">Page for which the group will be created.</param>
		public Group(Page page)
		{
			// An existing group dictionary is kept exactly as the page has it, including whatever
			// color space it already holds. The entries below are written only when the page has
			// none.
			groupDictionary = page.hhuq.__ne028874690910539c0cce68c().__n43f039a37e6a1e99dc247389();
			if (groupDictionary == null)
			{
				groupDictionary = FontFactory.akwv((IDocumentContext)page.hhuq, default(bool?));
				page.hhuq.__n1fc074184ec6d0c8d1fa7a2c().__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480418960), (INode2)groupDictionary);
				groupDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1479929514), (INode2)FontFactory.akwo(StringTable3.fnyf(-1480418960)));
				groupDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480041144), (INode2)FontFactory.akwo(StringTable3.fnyf(-1480451570)));
				// A newly created group always starts with DeviceRGB.
				ColorSpace = ColorSpace.DeviceRGB;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DraneZo.ColorSpace"/> of a group.<br />
		/// </summary>
		public ColorSpace ColorSpace
		{
			get
			{
				// The getter throws NotImplementedException when the entry is missing or is not a
				// name object.
				var cs = groupDictionary.Get(StringTable3.fnyf(-1479743179));
				if (cs is INamedValue)
				{
					return ColorSpaceConverter.cpdl(cs.ToString());
				}

				throw new NotImplementedException();
			}
			set
			{
				INamedValue res = FontFactory.akwo(ColorSpaceConverter.cpdk(value));
				groupDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1479743179), (INode2)res);
			}
		}

		internal bool HasColorSpace()
		{
			return groupDictionary.Get(StringTable3.fnyf(-1480041144)) is INamedValue;
		}
		/// <summary>
		/// This gives three states. Undefined means the entry is absent. Otherwise the stored
		/// boolean decides True or False.
		/// </summary>
		internal ExtendedBoolean GetIsolated()
		{
			if (groupDictionary.__nb94a0d23bf64166ccedf2baf(StringTable3.fnyf(-1480041800)))
			{
				if (groupDictionary.Get(StringTable3.fnyf(-1480041800)).__nfe81e19fcfa32ad490133391().__n3f731f9fef1bc55f82108d1c())
					return ExtendedBoolean.True;
				return ExtendedBoolean.False;
			}
			return ExtendedBoolean.Undefined;
		}
		internal void SetIsolated(ExtendedBoolean value)
		{
			// Undefined removes the entry instead of storing false, so GetIsolated reports
			// Undefined again afterwards.
			if (value == ExtendedBoolean.Undefined)
			{
				groupDictionary.Remove(StringTable3.fnyf(-1480041800));
				return;
			}
			bool a = value == ExtendedBoolean.True;
			groupDictionary.__n6ef9a7d31799fd4990cacc3a(StringTable3.fnyf(-1480041800), (INode2)new BooleanObject(a));
		}
	}
}
