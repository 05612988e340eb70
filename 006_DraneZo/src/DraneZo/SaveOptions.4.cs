using System;
using System.Drawing;
using System.IO;
using DraneZo.Text;
using File = System.IO.File;

namespace DraneZo
{
	/// <summary>
	/// Class defines the options for saving pdf document
	/// </summary>
	public abstract class SaveOptions
	{
		private IWarningCallback warningHandler;
		internal SaveFormat saveFormat;
		private bool cacheGlyphs;
		internal string internalSetting1;
		internal string internalSetting2;
		internal string internalSetting3;
		internal RenderSettings renderSettings;
		internal ResourceStorage resourceStorage;
		internal string internalSetting4;
		/// <summary>
		/// Defaults to true at the field, so the base constructor never has to set it.
		/// </summary>
		private bool closeResponse = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="SaveOptions"/> class.
		/// </summary>
		protected SaveOptions()
		{
			// Derived constructors run after this one, so they can still turn glyph caching on.
			CacheGlyphs = false;
		}

		/// <summary>
		/// Callback that receives warnings produced while saving.
		/// </summary>
		public IWarningCallback WarningHandler
		{
			get => warningHandler;
			set => warningHandler = value;
		}

		/// <summary>
		/// Format of the saved document.
		/// </summary>
		public SaveFormat SaveFormat => saveFormat;

		/// <summary>
		/// Close response flag. Equal to true by default.
		/// </summary>
		public bool CloseResponse
		{
			get => closeResponse;
			set => closeResponse = value;
		}

		/// <summary>
		/// Glyph caching flag. Equal to false by default.
		/// </summary>
		public bool CacheGlyphs
		{
			get => cacheGlyphs;
			set => cacheGlyphs = value;
		}

		#region BorderInfo, BorderPartStyle

		/// <summary>
		/// Class represent info about table/cell borders (each side can be set).
		/// </summary>
		public class BorderInfo
		{
			/// <summary>
			/// Top border style.
			/// </summary>
			public BorderPartStyle TopStyleIfAny;

			/// <summary>
			/// Left border style.
			/// </summary>
			public BorderPartStyle LeftStyleIfAny;

			/// <summary>
			/// Right border style.
			/// </summary>
			public BorderPartStyle RightStyleIfAny;

			/// <summary>
			/// Bottom border style.
			/// </summary>
			public BorderPartStyle BottomStyleIfAny;

			/// <summary>
			/// Each side gets its own copy, so later edits to one side touch neither the other
			/// sides nor commonStyle. A null commonStyle throws on the first copy.
			/// </summary>
			public BorderInfo(BorderPartStyle commonStyle)
			{
				TopStyleIfAny = commonStyle.CopyStyle();
				LeftStyleIfAny = commonStyle.CopyStyle();
				RightStyleIfAny = commonStyle.CopyStyle();
				BottomStyleIfAny = commonStyle.CopyStyle();
			}

			/// <summary>
			/// The sides are public fields and can be set to null after construction. This returns
			/// false only when all four are null.
			/// </summary>
			internal bool HasAnyStyle() =>
				this.TopStyleIfAny != null ||
				this.LeftStyleIfAny != null ||
				this.RightStyleIfAny != null ||
				this.BottomStyleIfAny != null;
		}

		/// <summary>
		/// Represent border part style
		/// </summary>
		public class BorderPartStyle
		{
			/// <summary>
			/// Border color
			/// </summary>
			public Color Color = Color.Black;

			/// <summary>
			/// Border line type
			/// </summary>
			public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

			private int widthInPoints = 1;

			/// <summary>
			/// Border width in points. Equal to 1 by default.
			/// </summary>
			public int WidthInPoints
			{
				get => widthInPoints;
				set
				{
					// Zero and negative widths are rejected, and the message includes the rejected
					// value. The default of 1 is the smallest accepted width.
					if (value < 1)
						throw new PdfException(StringTable.GetString(516767777) + value + StringTable.GetString(516515199));

					widthInPoints = value;
				}
			}

			/// <summary>
			/// The copy goes through the WidthInPoints setter. The source value already passed the
			/// same check, so copying never throws.
			/// </summary>
			internal BorderPartStyle CopyStyle()
			{
				return new BorderPartStyle()
				{
					Color = this.Color,
					WidthInPoints = this.WidthInPoints,
					LineType = this.LineType
				};
			}
		}

		#endregion

		#region MarginInfo, MarginPart

		/// <summary>
		/// Class represent info about table/cell margins (each side can be set).
		/// </summary>
		public class MarginInfo
		{
			/// <summary>
			/// Top margin info.
			/// </summary>
			public MarginPartStyle TopMarginIfAny;

			/// <summary>
			/// Right margin info.
			/// </summary>
			public MarginPartStyle RightMarginIfAny;

			/// <summary>
			/// Bottom margin info.
			/// </summary>
			public MarginPartStyle BottomMarginIfAny;

			/// <summary>
			/// Left margin info.
			/// </summary>
			public MarginPartStyle LeftMarginIfAny;

			/// <summary>
			/// Each side gets an independent copy of commonMargin. A null argument throws on the
			/// first copy.
			/// </summary>
			public MarginInfo(MarginPartStyle commonMargin)
			{
				TopMarginIfAny = commonMargin.CopyMargin();
				RightMarginIfAny = commonMargin.CopyMargin();
				BottomMarginIfAny = commonMargin.CopyMargin();
				LeftMarginIfAny = commonMargin.CopyMargin();
			}
		}

		/// <summary>
		/// Represent one margin (top / bottom / left / right) in points with extra "auto"-flag.
		/// If flag "auto" is specified then ValueInPoints will be ignored.
		/// </summary>
		public class MarginPartStyle
		{
			private bool _isauto;
			private int _valueInPoints;

			/// <summary>
			/// No range check is done here, so zero or negative point values are stored as given.
			/// </summary>
			internal MarginPartStyle(int valueInPoints, bool isauto)
			{
				_valueInPoints = valueInPoints;
				_isauto = isauto;
			}

			/// <summary>
			/// Auto-flag. Default value is false.
			/// </summary>
			public bool IsAuto
			{
				get { return _isauto; }
				set { _isauto = value; }
			}

			/// <summary>
			/// Value in points.
			/// </summary>
			public int ValueInPoints
			{
				get { return _valueInPoints; }
				set { _valueInPoints = value; }
			}

			/// <summary>
			/// The copy keeps ValueInPoints even when IsAuto is set, so clearing the flag later
			/// restores the stored value.
			/// </summary>
			internal MarginPartStyle CopyMargin()
			{
				return new MarginPartStyle(ValueInPoints, IsAuto);
			}
		}

		#endregion

		/// <summary>
		/// Represents info obout resource being saved (like image or font).
		/// </summary>
		public class ResourceSavingInfo
		{
			private readonly NodeLevelResourceType resourceType;

			/// <summary>
			/// The resource type is fixed at construction, while the remaining members are public
			/// fields that the saving code may overwrite.
			/// </summary>
			internal ResourceSavingInfo(NodeLevelResourceType resourceType)
			{
				this.resourceType = resourceType;
			}

			/// <summary>
			/// Type of saved resource.
			/// </summary>
			public NodeLevelResourceType ResourceType => resourceType;

			/// <summary>
			/// Name of the file in which resource is intended to be saved.
			/// Since a custom resource saving strategy may be defined,
			/// the resource may not actually be saved at the suggested location.
			/// </summary>
			public string SupposedFileName;

			/// <summary>
			/// Stream with the resource contents.
			/// </summary>
			public Stream ContentStream;

			/// <summary>
			/// Flag noticing that no further standard saving manipulations are needed.
			/// </summary>
			public bool CustomProcessingCancelled;
		}

		/// <summary>
		/// Represents HTML border line type.
		/// </summary>
		public enum HtmlBorderLineType
		{
			/// <summary>
			/// No border; border-style: none
			/// </summary>
			None = 0,
			/// <summary>
			/// Dotted; border-style: dotted
			/// </summary>
			Dotted = 1,
			/// <summary>
			/// Dashed; border-style: dashed
			/// </summary>
			Dashed = 2,
			/// <summary>
			/// Solid; border-style: solid
			/// </summary>
			Solid = 3,
			/// <summary>
			/// Double; border-style: double
			/// </summary>
			Double = 4,
			/// <summary>
			/// Groove; border-style: groove
			/// </summary>
			Groove = 5,
			/// <summary>
			/// Ridge; border-style: ridge
			/// </summary>
			Ridge = 6,
			/// <summary>
			/// Inset; border-style: inset
			/// </summary>
			Inset = 7,
			/// <summary>
			/// Outset; border-style: outset
			/// </summary>
			Outset = 8
		}

		/// <summary>
		/// Types of resources being saved
		/// </summary>
		public enum NodeLevelResourceType
		{
			/// <summary>
			/// Image resource.
			/// </summary>
			Image,
			/// <summary>
			/// Font resource.
			/// </summary>
			Font
		}
	}
}
