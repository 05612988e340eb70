using System.Xml;

namespace DraneZo;

/// <summary>
/// Represents the border of an element, described side by side.
/// </summary>
public sealed partial class BorderInfo : System.ICloneable
{
	private GraphInfo left;

	private GraphInfo right;

	private GraphInfo top;

	private GraphInfo bottom;

	private double roundedBorderRadius;

	/// <summary>
	/// Gets or sets graph Info for Left.
	/// </summary>
	public GraphInfo Left
	{
		get
		{
			return left;
		}
		set
		{
			left = value;
		}
	}

	/// <summary>
	/// Gets or sets graph Info for Right.
	/// </summary>
	public GraphInfo Right
	{
		get
		{
			return right;
		}
		set
		{
			right = value;
		}
	}

	/// <summary>
	/// Gets or sets Top border.
	/// </summary>
	public GraphInfo Top
	{
		get
		{
			return top;
		}
		set
		{
			top = value;
		}
	}

	/// <summary>
	/// Gets or sets Bottom border.
	/// </summary>
	public GraphInfo Bottom
	{
		get
		{
			return bottom;
		}
		set
		{
			bottom = value;
		}
	}

	/// <summary>
	/// Gets or sets rounded border radius.
	/// </summary>
	public double RoundedBorderRadius
	{
		get
		{
			return roundedBorderRadius;
		}
		set
		{
			roundedBorderRadius = value;
		}
	}

	/// <summary>
	/// True only when all four sides exist and match in dash phase, colour, doubling, dash pattern
	/// and width. When it is true, WriteXml stores one element instead of four.
	/// </summary>
	internal bool HasUniformSides()
	{
		if (Top == null || Bottom == null || Left == null || Right == null)
		{
			return false;
		}
		// Widths within 0.01 of each other count as equal, so 1.0 and 1.008 match. Dash arrays are
		// compared by content, not by reference.
		return Top.DashPhase == Bottom.DashPhase && Left.DashPhase == Right.DashPhase && Top.DashPhase == Left.DashPhase && Top.Color == Bottom.Color && Left.Color == Right.Color && Top.Color == Left.Color && Top.IsDoubled == Bottom.IsDoubled && Left.IsDoubled == Right.IsDoubled && Top.IsDoubled == Left.IsDoubled && AngleHelper.AreClose(Top.LineWidth, Bottom.LineWidth, 0.01) && AngleHelper.AreClose(Left.LineWidth, Right.LineWidth, 0.01) && AngleHelper.AreClose(Top.LineWidth, Left.LineWidth, 0.01) && DashArraysEqual(Top.DashArray, Bottom.DashArray) && DashArraysEqual(Left.DashArray, Right.DashArray) && DashArraysEqual(Top.DashArray, Left.DashArray);
	}

	/// <summary>
	/// Two nulls, or the same array twice, are equal. A null against any array is not equal, even
	/// against an empty one.
	/// </summary>
	private static bool DashArraysEqual(int[] a, int[] b)
	{
		if (a == b)
		{
			return true;
		}
		if (a == null || b == null)
		{
			return false;
		}
		if (a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Only flagged sides get a fresh GraphInfo. Unflagged sides keep their current value, which is
	/// null in a new instance.
	/// </summary>
	private void CreateSides(BorderSide borderSide)
	{
		if ((borderSide & BorderSide.Left) != 0)
		{
			Left = new GraphInfo();
		}
		if ((borderSide & BorderSide.Top) != 0)
		{
			Top = new GraphInfo();
		}
		if ((borderSide & BorderSide.Right) != 0)
		{
			Right = new GraphInfo();
		}
		if ((borderSide & BorderSide.Bottom) != 0)
		{
			Bottom = new GraphInfo();
		}
	}

	/// <summary>
	/// Initializes a new instance of the BorderInfo class.
	/// </summary>
	/// <param name="borderSide">The sides on which the border is drawn.</param>
	public BorderInfo(BorderSide borderSide)
	{
		CreateSides(borderSide);
	}

	/// <summary>
	/// Initializes a new instance of the BorderInfo class.
	/// </summary>
	/// <param name="borderSide">The sides on which the border is drawn.</param>
	/// <param name="borderWidth">The width of the border.</param>
	public BorderInfo(BorderSide borderSide, float borderWidth)
	{
		// The sides must be created first, because the width is set on the new objects below.
		CreateSides(borderSide);
		BorderSide borderSide2 = borderSide;
		if ((borderSide & BorderSide.Left) != 0)
		{
			Left.LineWidth = borderWidth;
		}
		if ((borderSide2 & BorderSide.Top) != 0)
		{
			Top.LineWidth = borderWidth;
		}
		if ((borderSide2 & BorderSide.Right) != 0)
		{
			Right.LineWidth = borderWidth;
		}
		if ((borderSide2 & BorderSide.Bottom) != 0)
		{
			Bottom.LineWidth = borderWidth;
		}
	}

	/// <summary>
	/// Initializes a new instance of the BorderInfo class.
	/// </summary>
	/// <param name="borderSide">The sides on which the border is drawn.</param>
	/// <param name="borderWidth">The width of the border.</param>
	/// <param name="borderColor">The color of the border.</param>
	public BorderInfo(BorderSide borderSide, float borderWidth, System.Drawing.Color borderColor)
	{
		CreateSides(borderSide);
		BorderSide borderSide2 = borderSide;
		if ((borderSide & BorderSide.Left) != 0)
		{
			Left.LineWidth = borderWidth;
			Left.Color = borderColor;
		}
		if ((borderSide2 & BorderSide.Top) != 0)
		{
			Top.LineWidth = borderWidth;
			Top.Color = borderColor;
		}
		if ((borderSide2 & BorderSide.Right) != 0)
		{
			Right.LineWidth = borderWidth;
			Right.Color = borderColor;
		}
		if ((borderSide2 & BorderSide.Bottom) != 0)
		{
			Bottom.LineWidth = borderWidth;
			Bottom.Color = borderColor;
		}
	}

	/// <summary>
	/// Initializes a new instance of the BorderInfo class.
	/// </summary>
	/// <param name="borderSide">The sides on which the border is drawn.</param>
	/// <param name="info">GraphInfo parameters of the border.</param>
	public BorderInfo(BorderSide borderSide, GraphInfo info)
	{
		// All flagged sides share this one GraphInfo instance, so changing a property through one
		// side changes every flagged side. Clone gives each side its own copy.
		if ((borderSide & BorderSide.Left) != 0)
		{
			Left = info;
		}
		if ((borderSide & BorderSide.Top) != 0)
		{
			Top = info;
		}
		if ((borderSide & BorderSide.Right) != 0)
		{
			Right = info;
		}
		if ((borderSide & BorderSide.Bottom) != 0)
		{
			Bottom = info;
		}
	}

	/// <summary>
	/// Returns a copy of a BorderInfo.
	/// </summary>
	/// <returns>Returns the cloned object.</returns>
	public object Clone()
	{
		// Each side is cloned separately so the copy shares no GraphInfo with this instance. Null
		// sides stay null.
		BorderInfo borderInfo = new BorderInfo();
		if (Left != null)
		{
			borderInfo.Left = Left.Clone() as GraphInfo;
		}
		if (Right != null)
		{
			borderInfo.Right = Right.Clone() as GraphInfo;
		}
		if (Top != null)
		{
			borderInfo.Top = Top.Clone() as GraphInfo;
		}
		if (Bottom != null)
		{
			borderInfo.Bottom = Bottom.Clone() as GraphInfo;
		}
		borderInfo.RoundedBorderRadius = RoundedBorderRadius;
		return borderInfo;
	}

	/// <summary>
	/// A null side writes nothing. A default side still writes an empty element, so ReadXml
	/// recreates it as a non-null side.
	/// </summary>
	internal void WriteSide(System.Xml.XmlTextWriter writer, string elementName, GraphInfo side)
	{
		if (side == null)
		{
			return;
		}
		writer.WriteStartElement(elementName);
		if (!side.IsDefault())
		{
			side.WriteXml(writer);
		}
		writer.WriteEndElement();
	}

	internal void WriteXml(System.Xml.XmlTextWriter writer)
	{
		// The attribute has to come before any child element, since XmlTextWriter rejects
		// attributes once element content has begun. A zero radius is left out, and reading leaves
		// the radius unchanged when the attribute is absent.
		if (RoundedBorderRadius != 0.0)
		{
			writer.WriteAttributeString(ResourceStrings.GetString(937205423), RoundedBorderRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		if (HasUniformSides())
		{
			// Only Top is written, and ReadXml copies it to all four sides.
			WriteSide(writer, ResourceStrings.GetString(937205429), Top);
			return;
		}
		WriteSide(writer, ResourceStrings.GetString(937216064), Top);
		WriteSide(writer, ResourceStrings.GetString(937204868), Bottom);
		WriteSide(writer, ResourceStrings.GetString(937205315), Left);
		WriteSide(writer, ResourceStrings.GetString(937205336), Right);
	}

	internal void ReadXml(System.Xml.XmlReader reader)
	{
		// Attributes are read on the current element before the reader moves on to the child
		// elements.
		int startDepth = reader.Depth;
		int attributeCount = reader.AttributeCount;
		for (int attributeNum = 0; attributeNum < attributeCount; attributeNum++)
		{
			reader.MoveToAttribute(attributeNum);
			if (reader.Name == ResourceStrings.GetString(937205423))
			{
				double radius;
				RoundedBorderRadius = double.TryParse(reader.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out radius)
					? radius
					: System.Convert.ToDouble(reader.Value);
			}
		}
		reader.MoveToElement();
		if (reader.IsEmptyElement)
		{
			reader.Read();
			return;
		}
		while (reader.Read())
		{
			// Text, whitespace and inner end tags are skipped. The end of this element ends
			// reading with the reader on the node after it.
			if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Depth <= startDepth)
			{
				reader.Read();
				return;
			}
			if (reader.NodeType != System.Xml.XmlNodeType.Element)
			{
				continue;
			}
			string name = reader.Name;
			if (name == ResourceStrings.GetString(937205315))
			{
				Left = new GraphInfo();
				Left.ReadXml(reader);
			}
			else if (name == ResourceStrings.GetString(937205336))
			{
				Right = new GraphInfo();
				Right.ReadXml(reader);
			}
			else if (name == ResourceStrings.GetString(937216064))
			{
				Top = new GraphInfo();
				Top.ReadXml(reader);
			}
			else if (name == ResourceStrings.GetString(937204868))
			{
				Bottom = new GraphInfo();
				Bottom.ReadXml(reader);
			}
			else if (name == ResourceStrings.GetString(937205429))
			{
				// Each side gets its own clone, so the sides can later be changed independently.
				Top = new GraphInfo();
				Top.ReadXml(reader);
				Bottom = Top.Clone() as GraphInfo;
				Right = Top.Clone() as GraphInfo;
				Left = Top.Clone() as GraphInfo;
			}
			else
			{
				// Reading stops at the first unrecognised element and leaves the reader positioned
				// on it. Sides absent from the XML keep their earlier values.
				return;
			}
		}
	}
}
