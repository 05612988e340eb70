using System.Collections;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// VML Element Information (including: type/shape...)
	/// </summary>
	class VmlElementInfo
	{
		/// <summary>
		///  Value X axis aligned
		/// </summary>
		internal int CoordLeft = 0;
		/// <summary>
		/// Value Y axis alignment
		/// </summary>
		internal int CoordTop = 0;
		/// <summary>
		/// Horizontal resolution, default is 1000
		/// </summary>
		internal int CoordWidth = 1000;
		/// <summary>
		/// Vertical resolution, the default is 1000
		/// </summary>
		internal int CoordHeight = 1000;
		/// <summary>
		/// Shape id, for shape, the default is -1
		/// </summary>
		internal int Spt = -1;
		/// <summary>
		/// May describe the shape of the adj parameter
		/// </summary>
		internal string Adj = "";
		/// <summary>
		/// Path statement
		/// </summary>
		internal string Path = "";
		/// <summary>
		/// Indicates whether or not to fill the shape
		/// </summary>
		internal string Filled = null;
		/// <summary>
		/// Specifies the color of the fill color of the shape
		/// </summary>
		internal string Fillcolor = null;
		/// <summary>
		/// Specifies whether the specified shape contains a stroke
		/// (If no stroke is specified, it follows the choice indicated by the stroke element)
		/// </summary>
		internal string Stroked = null;
		/// <summary>
		/// Specifies the color of the shape stroke
		/// </summary>
		internal string StrokeColor = null;
		/// <summary>
		/// References the width of the line of the line
		/// </summary>
		internal string StrokeWeight = null;
		/// <summary>
		/// In addition to the shape of the predefined formula
		/// </summary>
		internal ArrayList Formulas = new ArrayList();
	}
}
