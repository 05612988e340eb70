using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;
namespace DraneZo.Generator
{
	/// <summary>
	/// Represents a Graph that encapsulates all properties related to output formatting of user drawn graphs.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Graph: Paragraph, IHyperlinkOwner
	{
		/// <summary>
		/// Invariant culture instance
		/// </summary>
		private static CultureInfo ci =new CultureInfo(string.Empty);
		
		/// <summary>
		/// Overflow property
		/// </summary>
		private bool _graph_overflow_property;

		/// <summary>
		/// Gets or sets a value indicating whether the table of contents is used as target list
		/// </summary>
		public bool UseTOCasTargetList;

		/// <summary>
		/// GraphInfo, Hyperlink and TextInfo are created by field initializers before any
		/// constructor body runs, so constructors can write into them directly. Shapes and
		/// GraphNotes stay null until a constructor assigns them.
		/// </summary>
		private GraphInfo _graph_GraphInfo_field = new GraphInfo();
		private bool _graph_IsNeedRepeating_field;
		private Hyperlink _graph_current_hyper_link = new Hyperlink();
		private Shapes _graph_Shapes_field;
		private AlignmentType _graph_alignment;
		private string _graph_title;
		private TextInfo _graph_TextInfo_field = new TextInfo();
		private GraphNotes _graph_GraphNotes_field;
		private int _graph_ZIndex_field;
		private float _graph_RotatingAngle_field;
		private int _graph_AutoNumber_field;
		internal ClippingPath _graph_clipping_path;
		
		/// <summary>
		/// Autonumber module for the number
		/// </summary>
		internal static int AutoNumbering=0;

		/// <summary>
		///  Constructor
		/// </summary>
		public Graph()
		{
			// These defaults are repeated field by field in Graph(float, float) and GraphNote(); a
			// change here has to be made there too to keep them alike.
			this.GraphInfo.DashLengthInBlack = 0f;
			this.GraphInfo.DashLengthInWhite = 0f;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1f;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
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
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			// Every constructor ends by incrementing the static AutoNumbering counter and storing
			// the new value, so the first graph created gets 1 and the next gets 2. The counter is
			// shared by all graphs and is only ever incremented.
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="width">Graph width</param>
		/// <param name="height">Graph height</param>
		public Graph(float width, float height)
		{
			this.GraphInfo.DashLengthInBlack = 0f;
			this.GraphInfo.DashLengthInWhite = 0f;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1f;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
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
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			// Width and height are kept by the base paragraph through SetWidth and SetHeight, so
			// GraphWidth and GetWidth() always read the same value.
			this.GraphWidth = width;
			this.GraphHeight = height;
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="section">Section instance</param>
		public Graph(Section section)
		{
			this.GraphInfo.CopyFrom(section.GraphInfo, section.GraphInfo.IsFilled);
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
			// ends up with the value CopyFrom sets.
			this.TextInfo.CopyFrom(section.TextInfo);
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="section">Section instance</param>
		/// <param name="width">Graph width</param>
		/// <param name="height">Graph height</param>
		public Graph(Section section, float width, float height)
		{
			this.GraphInfo.CopyFrom(section.GraphInfo, section.GraphInfo.IsFilled);
			// Unlike Graph(Section), this replaces the TextInfo object itself with the section's
			// clone instead of writing into the one made by the field initializer.
			this.TextInfo = section.TextInfo.Clone() as TextInfo;
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			this.GraphWidth = width;
			this.GraphHeight = height;
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="hf">HeaderFooter instance</param>
		public Graph(HeaderFooter hf)
		{
			this.GraphInfo.CopyFrom(hf.GraphInfo, hf.GraphInfo.IsFilled);
			this.TextInfo.CharSpace = hf.TextInfo.CharSpace;
			this.TextInfo.FontEncoding = hf.TextInfo.FontEncoding;
			this.TextInfo.IsUnicode = hf.TextInfo.IsUnicode;
			this.TextInfo.TruetypeFontFileName = hf.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsFontEmbedded = hf.TextInfo.IsFontEmbedded;
			this.TextInfo.FontName = hf.TextInfo.FontName;
			this.TextInfo.TruetypeFontFileName = hf.TextInfo.TruetypeFontFileName;
			this.TextInfo.IsUnicode = hf.TextInfo.IsUnicode;
			this.TextInfo.IsTrueTypeFontBold = hf.TextInfo.IsTrueTypeFontBold;
			this.TextInfo.IsTrueTypeFontItalic = hf.TextInfo.IsTrueTypeFontItalic;
			this.TextInfo.FontSize = hf.TextInfo.FontSize;
			this.TextInfo.IsOverline = hf.TextInfo.IsOverline;
			this.TextInfo.Alignment = hf.TextInfo.Alignment;
			this.TextInfo.RenderingMode = hf.TextInfo.RenderingMode;
			this.TextInfo.IsStrikeOut = hf.TextInfo.IsStrikeOut;
			this.TextInfo.IsUnderline = hf.TextInfo.IsUnderline;
			this.TextInfo.WordSpace = hf.TextInfo.WordSpace;
			// As in Graph(Section), CopyFrom runs last and wins over the assignments above.
			this.TextInfo.CopyFrom(hf.TextInfo);
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Constructor
		/// </summary>
		/// <param name="hf">HeaderFooter instance</param>
		/// <param name="width">Graph width</param>
		/// <param name="height">Graph height</param>
		public Graph(HeaderFooter hf, float width, float height)
		{
			this.GraphInfo.CopyFrom(hf.GraphInfo, hf.GraphInfo.IsFilled);
			// Replaces the TextInfo object with the header/footer's clone, as Graph(Section,
			// float, float) does for a section.
			this.TextInfo = hf.TextInfo.Clone() as TextInfo;
			this.GraphNotes = new GraphNotes();
			this.Shapes = new Shapes();
			this.GraphWidth = width;
			this.GraphHeight = height;
			AutoNumbering++;
			this.AutoNumber = AutoNumbering;
		}

		/// <summary>
		///		Gets or sets GraphInfo instance
		/// </summary>
		public GraphInfo GraphInfo
		{
			get
			{
				return this._graph_GraphInfo_field;
			}
			set
			{
				this._graph_GraphInfo_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating whether graph is repeated
		/// </summary>
		public bool IsNeedRepeating
		{
			get
			{
				return this._graph_IsNeedRepeating_field;
			}
			set
			{
				this._graph_IsNeedRepeating_field = value;
			}
		}

		/// <summary>
		///		Gets or sets Hyperlink instance
		/// </summary>
		public Hyperlink Hyperlink
		{
			get
			{
				return this._graph_current_hyper_link;
			}
			set
			{
				this._graph_current_hyper_link = value;
			}
		}

		/// <summary>
		///		Gets or sets Shapes instance
		/// </summary>
		public Shapes Shapes
		{
			get
			{
				return this._graph_Shapes_field;
			}
			set
			{
				this._graph_Shapes_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a value indicating what alignment will be used
		/// </summary>
		public AlignmentType Alignment
		{
			get
			{
				return this._graph_alignment;
			}
			set
			{
				this._graph_alignment = value;
			}
		}

		/// <summary>
		///		Gets or sets name of graph
		/// </summary>
		public string Title
		{
			get
			{
				return this._graph_title;
			}
			set
			{
				this._graph_title = value;
			}
		}

		/// <summary>
		///		Gets or sets TextInfo instance
		/// </summary>
		public TextInfo TextInfo
		{
			get
			{
				return this._graph_TextInfo_field;
			}
			set
			{
				this._graph_TextInfo_field = value;
			}
		}

		/// <summary>
		///		Gets or sets GraphNotes instance
		/// </summary>
		public GraphNotes GraphNotes
		{
			get
			{
				return this._graph_GraphNotes_field;
			}
			set
			{
				this._graph_GraphNotes_field = value;
			}
		}

		/// <summary>
		///		Gets or sets a width of current graph
		/// </summary>
		public float GraphWidth
		{
			get
			{
				// There is no separate field; CompleteClone sets this storage both through
				// GraphWidth and through SetWidth.
				return this.GetWidth();
			}
			set
			{
				this.SetWidth(value);
			}
		}

		/// <summary>
		///		Gets or sets a height of current graph
		/// </summary>
		public float GraphHeight
		{
			get
			{
				return this.GetHeight();
			}
			set
			{
				this.SetHeight(value);
			}	
		}

		/// <summary>
		/// Method pair in place of a property: the parameterless overload reads the overflow flag
		/// and the bool overload writes it. The flag starts false.
		/// </summary>
		internal bool _graph_overflow_func()
		{
			return this._graph_overflow_property;
		}
		internal void _graph_overflow_func(bool i)
		{
			this._graph_overflow_property = i;
		}
		/// <summary>
		///		Gets or sets a value indicating at what layer needs to locate a graph
		/// </summary>
		public int ZIndex
		{
			get
			{
				return this._graph_ZIndex_field;
			}
			set
			{
				this._graph_ZIndex_field = value;
			}
		}

		/// <summary>
		/// Clone function
		/// </summary>
		/// <returns>A copy of the graph</returns>
		public override object CompleteClone()
		{
			// The copy starts from Graph(), which also takes the next AutoNumber. AutoNumber is
			// not copied, so the clone gets a fresh number rather than the source's.
			Graph graph_object = new Graph();
			graph_object.IsNeedRepeating = this.IsNeedRepeating;
			graph_object.Alignment = this.Alignment;
			graph_object.GraphHeight = GraphHeight;
			if (this.GraphInfo != null)
			{
				graph_object.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			}
			
			if (this.GraphNotes != null)
			{
				graph_object.GraphNotes = this.GraphNotes._graph_CompleteClone() as GraphNotes;
			}
			graph_object.GraphWidth = this.GraphWidth;
			if (this.Margin != null)
				graph_object.Margin = this.Margin.Clone() as MarginInfo;
			// TextInfo is cloned with no null check, so a graph whose TextInfo was set to null
			// throws NullReferenceException here.
			graph_object.TextInfo = this.TextInfo.Clone() as TextInfo;
			graph_object.SetNeedRepeating(this.GetNeedRepeating());
			graph_object.SetPositionX(this.GetPositionX());
			graph_object.SetWidth(this.GetWidth());
			graph_object.ZIndex = this.ZIndex;
			graph_object.RotatingAngle = this.RotatingAngle;
			graph_object.Left = this.Left;
			graph_object.SetHeight(this.GetHeight());
			if(this.Clipping != null)
			{
				graph_object.Clipping = (ClippingPath)this.Clipping.Clone();
			}
			graph_object.IsKeptTogether = this.IsKeptTogether;
			graph_object.IsKeptWithNext = this.IsKeptWithNext;
			if (this.Title != null)
			{
				// String.Clone returns the same instance, so the clone shares the title string
				// with the source.
				graph_object.Title = this.Title.Clone() as string;
			}
			if (this.Shapes != null)
				graph_object.Shapes = this.Shapes._shapes_clone() as Shapes;
			if (this.ID != null)
			{
				graph_object.ID = this.ID;
			}
			// Left is already copied above in every case. Only Top and ReferenceParagraphID depend
			// on a PositioningType other than UpperLeft; with UpperLeft the clone keeps the values
			// Graph() left for them.
			if (this.PositioningType != PositioningType.UpperLeft)
			{
				graph_object.PositioningType = this.PositioningType;
				graph_object.Left = this.Left;
				graph_object.Top = this.Top;
				graph_object.ReferenceParagraphID = this.ReferenceParagraphID;
			}
			// Hyperlink is assigned as is, not cloned like GraphInfo, Margin and Shapes above.
			graph_object.Hyperlink = this.Hyperlink;
			graph_object.IsInList = this.IsInList;
			graph_object.UseTOCasTargetList = this.UseTOCasTargetList;
			return graph_object;
		}

		/// <summary>
		/// Gets or sets a value indicating a rotating angle of current graph
		/// </summary>
		public float RotatingAngle
		{
			get
			{
				return this._graph_RotatingAngle_field;
			}
			set
			{
				this._graph_RotatingAngle_field = value;
			}
		}

		/// <summary>
		/// Gets or sets autonumber of graph
		/// </summary>
		public int AutoNumber
		{
			get
			{
				return this._graph_AutoNumber_field;
			}
			set
			{
				this._graph_AutoNumber_field = value;
			}
		}

		/// <summary>
		/// Gets or sets clipping path
		/// </summary>
		public ClippingPath Clipping
		{
			get
			{
				return this._graph_clipping_path;
			}
			set
			{
				this._graph_clipping_path = value;
			}
		}

		/// <summary>
		/// Explicit interface member; it returns the same object as the Hyperlink property.
		/// </summary>
		Hyperlink IHyperlinkOwner.GetHyperlink()
		{
			return this.Hyperlink;
		}
	}
}
