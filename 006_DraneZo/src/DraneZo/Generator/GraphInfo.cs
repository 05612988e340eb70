using System;
using System.Drawing;
using System.Globalization;

using System.Xml.Serialization;

namespace DraneZo.Generator
{
	/// <summary>
	///		Represents properties of a graph
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class GraphInfo:ICloneable
	{
		private Dash _graphinfo_dash_property;
		private float _graph_info_line_width_field;
		private BorderInfo _graph_info_graph_border_field;
		private float _graph_info_dash_length_in_black_field;
		private float _graph_info_dash_length_in_white_field;
		private float _graph_info_corner_radius_field;
		private bool _graph_info_is_filled_field;
		private bool _graph_info_is_stroked_field;
		private bool _graph_info_IsAddedArrowAtStart;
		private bool _graph_info_IsAddedArrowAtEnd_field;
		private int _graph_info_LineJoinMode;
		private int _graph_info_LineCapMode_field;
		private int _graph_MiterLimit;
		private float _graph_NewOriginX;
		private float _graph_NewOriginY;
		private float _graph_RotationAngle;
		private float _graph_SkewAngleX;
		private float _graph_SkewAngleY;

		/// <summary>
		///		Constructor
		/// </summary>
		public GraphInfo()
		{
			this._graph_info_line_width_field = 1.0f;
			this._graph_info_dash_length_in_black_field = 0f;
			this._graph_info_dash_length_in_white_field = 0f;
			this._graph_info_is_filled_field = false;
			this._graph_info_is_stroked_field = true;
			// The color field is already created by its initializer at the end of the class, so it
			// can be written into here.
			this._graph_info_color_field.ColorSpaceType = ColorSpaceType.Rgb;
			this._graph_info_color_field.RgbColorSpace = new System.Drawing.Color();
			// Color.FromName does not throw on an unrecognized name; it then returns a color whose
			// ARGB components are all zero.
			this._graph_info_color_field.RgbColorSpace = System.Drawing.Color.FromName(Strings.m_word2);
			this._graph_info_corner_radius_field = 1.0f;
		}

		/// <summary>
		///		Gets or sets dash pattern
		/// </summary>
		internal Dash _graphinfo_dash()
		{
			// Method pair in place of a property. The pattern stays null until SetPolyDash or the
			// setter assigns one.
			return this._graphinfo_dash_property;
		}

		/// <summary>
		///		Gets or sets dash pattern
		/// </summary>
		internal void _graphinfo_dash(Dash dash)
		{
			this._graphinfo_dash_property = dash;
		}

		/// <summary>
		///		Gets or sets line width
		/// </summary>
		public float LineWidth
		{
			get
			{
				return this._graph_info_line_width_field;
			}
			set
			{
				this._graph_info_line_width_field = value;
			}
		}

		/// <summary>
		///		Gets or sets border
		/// </summary>
		public BorderInfo GraphBorder
		{
			get
			{
				return this._graph_info_graph_border_field;
			}
			set
			{
				this._graph_info_graph_border_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a color that is used for graphing
		/// </summary>
		public Color Color
		{
			get
			{
				return this._graph_info_color_field;
			}
			set
			{
				this._graph_info_color_field = value;
			}
		}

		/// <summary>
		///		Gets or sets fill color
		/// </summary>
		public Color FillColor
		{
			get
			{
				return this._graph_info_fill_color_field;
			}
			set
			{
				this._graph_info_fill_color_field = value;
			}
		}
		
		/// <summary>
		/// Gets or sets lenth of black dash
		/// </summary>
		public float DashLengthInBlack
		{
			get
			{
				return this._graph_info_dash_length_in_black_field;
			}
			set
			{
				this._graph_info_dash_length_in_black_field = value;
			}
		}
		
		/// <summary>
		/// Gets or sets lenth of white dash
		/// </summary>
		public float DashLengthInWhite
		{
			get
			{
				return this._graph_info_dash_length_in_white_field;
			}
			set
			{
				this._graph_info_dash_length_in_white_field = value;
			}
		}

		/// <summary>
		/// Gets or sets corner radius
		/// </summary>
		public float CornerRadius
		{
			get
			{
				return this._graph_info_corner_radius_field;
			}
			set
			{
				this._graph_info_corner_radius_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating a graph can be filled.
		///	</summary>
		/// <remarks>
		///		This property needs to be set to <b>true</b> if this graph will be filled
		///	</remarks>
		public bool IsFilled
		{
			get
			{
				return this._graph_info_is_filled_field;
			}
			set
			{
				this._graph_info_is_filled_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating a graph can be stroked.
		///	</summary>
		///<remarks>
		///	This property needs to be set to <b>false</b> if this graph will not be stroked
		///</remarks>
		public bool IsStroked 
		{
			get
			{
				return this._graph_info_is_stroked_field;
			}
			set
			{
				this._graph_info_is_stroked_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating an arrow will be added at start
		/// </summary>
		public bool IsAddedArrowAtStart
		{
			get
			{
				return this._graph_info_IsAddedArrowAtStart;
			}
			set
			{
				this._graph_info_IsAddedArrowAtStart = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating an arrow will be added at end
		/// </summary>
		public bool IsAddedArrowAtEnd
		{
			get
			{
				return this._graph_info_IsAddedArrowAtEnd_field;
			}
			set
			{
				this._graph_info_IsAddedArrowAtEnd_field = value;
			}
		}

		/// <summary>
		///		Gets or sets avalue indicating how corners will be joined
		/// </summary>
		public int LineJoinMode
		{
			get
			{
				return this._graph_info_LineJoinMode;
			}
			set
			{
				this._graph_info_LineJoinMode = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating how line ends will be drawn
		/// </summary>
		public int LineCapMode
		{
			get
			{
				return this._graph_info_LineCapMode_field;
			}
			set
			{
				this._graph_info_LineCapMode_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a flatness
		///	</summary>
		public int Flatness
		{
			get
			{
				return this.graph_info_Flatness;
			}
			set
			{
				this.graph_info_Flatness = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating the miter limit
		/// </summary>
		public int MiterLimit
		{
			get
			{
				return this._graph_MiterLimit;
			}
			set
			{
				this._graph_MiterLimit = value;
			}
		}
		
		/// <summary>
		///		Gets or sets X-axis of new origin
		///	</summary>
		public float NewOriginX
		{
			get
			{
				return this._graph_NewOriginX;
			}
			set
			{
				this._graph_NewOriginX = value;
			}
		}

		/// <summary>
		///		Gets or sets Y-axis of new origin
		///	</summary>
		public float NewOriginY
		{
			get
			{
				return this._graph_NewOriginY;
			}
			set
			{
				this._graph_NewOriginY = value;
			}
		}

		/// <summary>
		///		Gets or sets a rotating angle
		/// </summary>
		public float RotationAngle
		{
			get
			{
				return this._graph_RotationAngle;
			}
			set
			{
				this._graph_RotationAngle = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a parameter indicating scaling rate for X-axis
		/// </summary>
		public float ScalingRateX
		{
			get
			{
				return this._graph_ScalingRateX;
			}
			set
			{
				this._graph_ScalingRateX = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a parameter indicating scaling rate for Y-axis
		/// </summary>
		public float ScalingRateY
		{
			get
			{
				return this._graph_ScalingRateY;
			}
			set
			{
				this._graph_ScalingRateY = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a parameter indicating a skewing rate for X-axis
		/// </summary>
		public float SkewAngleX
		{
			get
			{
				return this._graph_SkewAngleX;
			}
			set
			{
				this._graph_SkewAngleX = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a parameter indicating a skewing rate for Y-axis
		/// </summary>
		public float SkewAngleY
		{
			get
			{
				return this._graph_SkewAngleY;
			}
			set
			{
				this._graph_SkewAngleY = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating a FillRule will be used
		/// </summary>
		public string FillRule
		{
			get
			{
				return this._graph_FillRule;
			}
			set
			{
				this._graph_FillRule = value;
			}
		}

		/// <summary>
		///		Creates a copy of the graph properties
		/// </summary>
		/// <returns>Result object</returns>
		public object Clone()
		{
			// The copy starts from a fresh GraphInfo, so anything not written below keeps the
			// constructor default. CopyFrom(this) runs only when Color is non-null and its color
			// space is known; otherwise the clone keeps the constructor's default stroke color.
			GraphInfo info = new GraphInfo();
			if ((this.Color != null) && (this.Color.ColorSpaceType != ColorSpaceType.Unknown))
			{
				info.CopyFrom(this);
			}
			// These assignments come after CopyFrom, so for any property both touch, the explicit
			// copy below is the value that stays.
			info.DashLengthInBlack = this.DashLengthInBlack;
			info.DashLengthInWhite = this.DashLengthInWhite;
			// FillColor is read without a null check, so after FillColor was set to null Clone
			// throws NullReferenceException. When the fill color space is Unknown, the clone keeps
			// the fill color from the field initializer.
			if (this.FillColor.ColorSpaceType != ColorSpaceType.Unknown)
			{
				info.CopyToFillColor(this);
			}
			info.IsFilled = this.IsFilled;
			info.IsStroked = this.IsStroked;
			info.IsAddedArrowAtStart = this.IsAddedArrowAtStart;
			info.IsAddedArrowAtEnd = this.IsAddedArrowAtEnd;
			info.CornerRadius = this.CornerRadius;
			info.FillRule = this.FillRule;
			info.LineCapMode = this.LineCapMode;
			info.LineJoinMode = this.LineJoinMode;
			info.LineWidth = this.LineWidth;
			info.Flatness = this.Flatness;
			// The same Dash value is handed to the copy; no new Dash is built here, unlike
			// GraphBorder below.
			info._graphinfo_dash(this._graphinfo_dash());
			info.NewOriginX = this.NewOriginX;
			info.NewOriginY = this.NewOriginY;
			info.RotationAngle = this.RotationAngle;
			// Reads the backing fields directly; these are the same values the ScalingRateX and
			// ScalingRateY getters return.
			info.ScalingRateX = this._graph_ScalingRateX;
			info.ScalingRateY = this._graph_ScalingRateY;
			info.SkewAngleX = this.SkewAngleX;
			info.SkewAngleY = this.SkewAngleY;
			info.MiterLimit = this.MiterLimit;
			// Border style goes through the internal method pair. GraphBorder is cloned only when
			// present; otherwise the copy's stays null.
			info._graphinfo_storke_type(this._graphinfo_storke_type());
			if (this.GraphBorder != null)
				info.GraphBorder = this.GraphBorder.Clone() as BorderInfo;
			return info;
		}

		/// <summary>
		/// Sets the dash pattern from a space separated list of lengths
		/// </summary>
		/// <example>
		/// graphInfo.SetPolyDash("3 3 0 0");
		/// </example>
		/// <param name="dash">Space separated dash lengths</param>
		public void SetPolyDash(string dash)
		{
			int i;
			string[] arr = dash.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			//Convert values
			NumberFormatInfo nfi = new CultureInfo("en-US",false).NumberFormat;
			// The new Dash replaces the old one before any entry is parsed. If an entry fails to
			// parse, the previous pattern is already gone and the new one is only partly filled.
			this._graphinfo_dash(new Dash());
			//Set Line_Patter
			this._graphinfo_dash().SetLength(arr.Length);
			// Entries parse with en-US rules whatever the current culture: "1.5" gives 1.5, and
			// since a comma is the group separator, "1,5" gives 15. Example: "3 3 0 0" makes a
			// pattern of length 4 holding 3, 3, 0, 0. Each double is narrowed to float.
			for (i=0;i<arr.Length;i++)
				this._graphinfo_dash()[i] = (float)Convert.ToDouble((string)arr[i],nfi);
		}
		
		/// <summary>
		/// Gets or sets the mode of border
		/// </summary>
		internal BorderStyle _graphinfo_storke_type()
		{
			return this._graphInfo_BorderStyle_field;
		}
		
		/// <summary>
		/// Gets or sets the mode of border
		/// </summary>
		internal void _graphinfo_storke_type(BorderStyle borderStyle)
		{
			this._graphInfo_BorderStyle_field = borderStyle;
		}
		/// <summary>
		/// Declared after the members but initialized before any constructor body runs, so this
		/// constructor and Graph's constructors can write into Color and FillColor without creating
		/// them first.
		/// </summary>
		private Color _graph_info_color_field = new Color();
		private Color _graph_info_fill_color_field = new Color();
		/// <summary>
		/// Defaults for every new GraphInfo, including the one Clone starts from: Flatness -1, both
		/// scaling rates 1 and border style Normal. Clone copies each of these explicitly.
		/// </summary>
		private int graph_info_Flatness = -1;
		private float _graph_ScalingRateX = 1f;
		private float _graph_ScalingRateY = 1f;
		private string _graph_FillRule = Strings.m_word28;
		private BorderStyle _graphInfo_BorderStyle_field = BorderStyle.Normal;
	}

	/// <summary>
	///		Represents a graph notes
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class GraphNote
	{
		/// <summary>
		///		Constructor
		/// </summary>
		public GraphNote()
		{
			// Same text defaults as Graph(); keep both alike.
			this.TextInfo.CharSpace = 0;
			this.TextInfo.FontEncoding = Strings.m_word26;
			this.TextInfo.IsFontEmbedded = false;
			this.TextInfo.FontName = Strings.m_word27;
			this.TextInfo.FontSize = 12;
			this.TextInfo.IsOverline = false;
			this.TextInfo.Alignment = AlignmentType.Left;
			this.TextInfo.RenderingMode = RenderingMode.FillText;
			this.TextInfo.IsStrikeOut = false;
			this.TextInfo.IsUnderline = false;
			this.TextInfo.WordSpace = 0f;
			this.TextInfo.Color = new Color(System.Drawing.Color.Black);
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="section">Section whose text settings are copied</param>
		public GraphNote(Section section)
		{
			this.TextInfo.CharSpace = section.TextInfo.CharSpace;
			this.TextInfo.FontEncoding = section.TextInfo.FontEncoding;
			this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
			this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsFontEmbedded = section.TextInfo.IsFontEmbedded;
			this.TextInfo.FontName = section.TextInfo.FontName;
			this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
			this.TextInfo.IsTrueTypeFontBold = section.TextInfo.IsTrueTypeFontBold;
			this.TextInfo.IsTrueTypeFontItalic = section.TextInfo.IsTrueTypeFontItalic;
			this.TextInfo.FontSize = section.TextInfo.FontSize;
			this.TextInfo.IsOverline = section.TextInfo.IsOverline;
			this.TextInfo.Alignment = section.TextInfo.Alignment;
			this.TextInfo.RenderingMode = section.TextInfo.RenderingMode;
			this.TextInfo.IsStrikeOut = section.TextInfo.IsStrikeOut;
			this.TextInfo.IsUnderline = section.TextInfo.IsUnderline;
			this.TextInfo.WordSpace = section.TextInfo.WordSpace;
			// CopyFrom runs after the field-by-field assignments, so any property it also writes
			// ends up with its value.
			this.TextInfo.CopyFrom(section.TextInfo);
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="section">Section whose text settings are copied</param>
		/// <param name="content">Note content</param>
		public GraphNote(Section section, string content)
		{
			this.TextInfo.CharSpace = section.TextInfo.CharSpace;
			this.TextInfo.FontEncoding = section.TextInfo.FontEncoding;
			this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
			this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsFontEmbedded = section.TextInfo.IsFontEmbedded;
			this.TextInfo.FontName = section.TextInfo.FontName;
			this.TextInfo.TruetypeFontFileName = section.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsUnicode = section.TextInfo.IsUnicode;
			this.TextInfo.IsTrueTypeFontBold = section.TextInfo.IsTrueTypeFontBold;
			this.TextInfo.IsTrueTypeFontItalic = section.TextInfo.IsTrueTypeFontItalic;
			this.TextInfo.FontSize = section.TextInfo.FontSize;
			this.TextInfo.IsOverline = section.TextInfo.IsOverline;
			this.TextInfo.Alignment = section.TextInfo.Alignment;
			this.TextInfo.RenderingMode = section.TextInfo.RenderingMode;
			this.TextInfo.IsStrikeOut = section.TextInfo.IsStrikeOut;
			this.TextInfo.IsUnderline = section.TextInfo.IsUnderline;
			this.TextInfo.WordSpace = section.TextInfo.WordSpace;
			this.TextInfo.CopyFrom(section.TextInfo);
			// Content is otherwise null until set through the Content property.
			this.GraphNote_Content = content;
		}

		/// <summary>
		/// Gets or sets VerticalTextRotationAngle
		/// </summary>
		public VerticalTextRotationType VerticalTextRotationAngle
		{
			get
			{
				return this._graphnot_VerticalTextRotationAngle;
			}
			set
			{
				this._graphnot_VerticalTextRotationAngle = value;
			}
		}

		/// <summary>
		///		Gets or sets a content
		/// </summary>
		public string Content
		{
			get
			{
				return this.GraphNote_Content;
			}
			set
			{
				this.GraphNote_Content = value;
			}
		}

		/// <summary>
		///		Gets or sets a TextInfo instance
		/// </summary>
		public TextInfo TextInfo
		{
			get
			{
				return this._graph_graph_TextInfo;
			}
			set
			{
				this._graph_graph_TextInfo = value;
			}
		}

		/// <summary>
		///		Gets or sets a position of X-axis
		/// </summary>
		public float PositionX
		{
			get
			{
				return this._gNote_PositionX;
			}
			set
			{
				this._gNote_PositionX = value;
			}
		}

		/// <summary>
		///		Gets or sets a position of Y-axis
		/// </summary>
		public float PositionY
		{
			get
			{
				return this._gNote_PositionY;
			}
			set
			{
				this._gNote_PositionY = value;
			}
		}

		/// <summary>
		///		Gets or sets a properties that define an alignment
		/// </summary>
		public LongSideAlignmentType LongSideAlignment
		{
			get
			{
				return this._gNote_LongSideAlignment;
			}
			set
			{
				this._gNote_LongSideAlignment = value;
			}
		}

		/// <summary>
		///		Gets or sets a properties that define a direction
		/// </summary>
		public TextDirection Direction
		{
			get
			{
				return this._gNote_Direction;
			}
			set
			{
				this._gNote_Direction = value;
			}
		}

		/// <summary>
		///		Gets or sets a HorizontalScaling
		/// </summary>
		public float HorizontalScaling
		{
			get
			{
				return this._gNote_HorizontalScaling;
			}
			set
			{
				this._gNote_HorizontalScaling = value;
			}
		}

		/// <summary>
		///		Gets or sets a RotationAngle
		/// </summary>
		public float RotationAngle
		{
			get
			{
				return this._gNote_RotationAngle;
			}
			set
			{
				this._gNote_RotationAngle = value;
			}
		}

		/// <summary>
		///		Checking if the direction is Down or Up
		/// </summary>
		/// <returns>True, if the direction is down or up</returns>
		internal bool IsDown_orUp()
		{
			return (this._gNote_Direction.Equals(TextDirection.UP) || this._gNote_Direction.Equals(TextDirection.DOWN));
		}

		internal object _noteClone()
		{
			// The copy starts from GraphNote(), and its default TextInfo is then replaced by a
			// clone of the source's. A null TextInfo makes Clone throw NullReferenceException.
			GraphNote noteClone = new GraphNote();
			noteClone.PositionX = this._gNote_PositionX;
			noteClone.PositionY = this._gNote_PositionY;
			noteClone.Content = this.Content;
			noteClone.TextInfo = this.TextInfo.Clone() as TextInfo;
			noteClone.LongSideAlignment = this._gNote_LongSideAlignment;
			noteClone.Direction = this._gNote_Direction;
			noteClone.HorizontalScaling = this._gNote_HorizontalScaling;
			noteClone.RotationAngle = this._gNote_RotationAngle;
			return noteClone;
		}

		private float _gNote_RotationAngle = 0f;
		private string GraphNote_Content = null;
		private TextInfo _graph_graph_TextInfo = new TextInfo();
		private float _gNote_PositionX = -1f;
		private float _gNote_PositionY = -1f;
		private LongSideAlignmentType _gNote_LongSideAlignment;
		private TextDirection _gNote_Direction;
		private float _gNote_HorizontalScaling = 100f;
		private VerticalTextRotationType _graphnot_VerticalTextRotationAngle;
	}

	/// <summary>
	///		Represents a color configuration using Gray color space
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class GrayColorSpace
	{
		/// <summary>
		/// GrayValue is a byte, so its range is 0 to 255 by type; it starts at 0.
		/// </summary>
		private byte _grayCSpace_GrayValue_field;

		/// <summary>
		///		Constructor
		/// </summary>
		public GrayColorSpace()
		{
		}

		/// <summary>
		///		Gets or sets a brightness of a color
		/// </summary>
		public byte GrayValue
		{
			get
			{
				return this._grayCSpace_GrayValue_field;
			} 
			set
			{
				this._grayCSpace_GrayValue_field = value;
			} 
		}

		internal object _grayClone()
		{
			// The only state is a byte, which is copied by value, so the clone does not change
			// when the source does.
			GrayColorSpace grayClone = new GrayColorSpace();
			grayClone.GrayValue = this.GrayValue;
			return grayClone;
		}
	}
}
