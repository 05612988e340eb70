/*
 * Base settings shared by every save format: a warning callback, whether the response is closed,
 * glyph caching, the target format, and folder and resource settings used internally. Nested types
 * describe borders and margins per side. Each is built by cloning one common style into four
 * independent sides. Another nested type carries the information for each image or font resource
 * being saved.
 */
using System.Drawing;
using System.IO;

namespace DraneZo;

public abstract class SaveOptions
{
	public enum HtmlBorderLineType
	{
		None,
		Dotted,
		Dashed,
		Solid,
		Double,
		Groove,
		Ridge,
		Inset,
		Outset
	}

	public enum NodeLevelResourceType
	{
		Image,
		Font
	}

	/// <summary>
	/// Four side styles that may each be null. The constructor copies one style into every side, so
	/// a later edit to one side leaves the others and the original untouched.
	/// </summary>
	public class BorderInfo
	{
		public BorderPartStyle TopStyleIfAny;

		public BorderPartStyle LeftStyleIfAny;

		public BorderPartStyle RightStyleIfAny;

		public BorderPartStyle BottomStyleIfAny;

		public BorderInfo(BorderPartStyle commonStyle)
		{
			TopStyleIfAny = commonStyle.CloneStyle();
			LeftStyleIfAny = commonStyle.CloneStyle();
			RightStyleIfAny = commonStyle.CloneStyle();
			BottomStyleIfAny = commonStyle.CloneStyle();
		}

		/// <summary>
		/// True when at least one side has a style. With all four null it reaches the bottom check
		/// and returns false.
		/// </summary>
		internal bool HasAnyStyle()
		{
			if (TopStyleIfAny == null && LeftStyleIfAny == null && RightStyleIfAny == null)
			{
				return BottomStyleIfAny != null;
			}
			return true;
		}
	}

	public class BorderPartStyle
	{
		public Color Color = Color.Black;

		public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

		private int widthInPoints = 1;

		/// <summary>
		/// The width must be at least 1. For example, 0 or -2 throws a PdfException whose message
		/// includes the rejected value.
		/// </summary>
		public int WidthInPoints
		{
			get
			{
				return widthInPoints;
			}
			set
			{
				if (value < 1)
				{
					throw new PdfException(StringTable5.Lookup(-844445147) + value.ToString() + StringTable5.Lookup(-844173474));
				}
				widthInPoints = value;
			}
		}

		/// <summary>
		/// Copies through the WidthInPoints setter, so the copy is checked again. The source width
		/// is already at least 1, so this check passes.
		/// </summary>
		internal BorderPartStyle CloneStyle()
		{
			return new BorderPartStyle
			{
				Color = Color,
				WidthInPoints = WidthInPoints,
				LineType = LineType
			};
		}
	}

	public class MarginInfo
	{
		public MarginPartStyle TopMarginIfAny;

		public MarginPartStyle RightMarginIfAny;

		public MarginPartStyle BottomMarginIfAny;

		public MarginPartStyle LeftMarginIfAny;

		public MarginInfo(MarginPartStyle commonMargin)
		{
			TopMarginIfAny = commonMargin.CloneMargin();
			RightMarginIfAny = commonMargin.CloneMargin();
			BottomMarginIfAny = commonMargin.CloneMargin();
			LeftMarginIfAny = commonMargin.CloneMargin();
		}
	}

	public class MarginPartStyle
	{
		private bool isAuto;

		private int valueInPoints;

		public bool IsAuto
		{
			get
			{
				return isAuto;
			}
			set
			{
				isAuto = value;
			}
		}

		public int ValueInPoints
		{
			get
			{
				return valueInPoints;
			}
			set
			{
				valueInPoints = value;
			}
		}

		/// <summary>
		/// Internal, so margin parts are only built inside this assembly. No range check applies to
		/// the value.
		/// </summary>
		internal MarginPartStyle(int valueInPoints, bool isAuto)
		{
			this.valueInPoints = valueInPoints;
			this.isAuto = isAuto;
		}

		internal MarginPartStyle CloneMargin()
		{
			int valueInPoints = this.valueInPoints;
			return new MarginPartStyle(valueInPoints, isAuto);
		}
	}

	/// <summary>
	/// The resource type is fixed at construction. The file name, content stream and cancel flag
	/// are public fields a caller can set.
	/// </summary>
	public class ResourceSavingInfo
	{
		private NodeLevelResourceType resourceType;

		public string SupposedFileName;

		public Stream ContentStream;

		public bool CustomProcessingCancelled;

		public NodeLevelResourceType ResourceType => resourceType;

		internal ResourceSavingInfo(NodeLevelResourceType resourceType)
		{
			this.resourceType = resourceType;
		}
	}

	private IWarningCallback warningHandler;

	private bool closeResponse = true;

	internal SaveFormat saveFormat;

	private bool cacheGlyphs;

	internal string outputFolder;

	internal string imageFolder;

	internal string fontFolder;

	internal OutputFormat resourceSettings;

	internal DocumentInfo3 externalResourceSettings;

	internal string additionalPath;

	public IWarningCallback WarningHandler
	{
		get
		{
			return warningHandler;
		}
		set
		{
			warningHandler = value;
		}
	}

	public SaveFormat SaveFormat => saveFormat;

	public bool CloseResponse
	{
		get
		{
			return closeResponse;
		}
		set
		{
			closeResponse = value;
		}
	}

	public bool CacheGlyphs
	{
		get
		{
			return cacheGlyphs;
		}
		set
		{
			cacheGlyphs = value;
		}
	}

	/// <summary>
	/// Sets CacheGlyphs through its property, giving the same false that a new bool field already
	/// has.
	/// </summary>
	protected SaveOptions()
	{
		CacheGlyphs = false;
	}
}
