/*
 * Holds the settings shared by every save format, plus nested types that describe resources,
 * borders and margins. BorderInfo and MarginInfo take one common style and clone it once for each
 * side, so each side can be changed on its own afterwards. The derived option classes set
 * outputFormat, and the public SaveFormat property reads it back. The output folder, file names
 * and writer fields are internal and are filled by code outside these classes.
 */
using System;
using System.Drawing;
using System.IO;
using DraneZo;

namespace DraneZo;

public abstract class SaveOptions
{
	/// <summary>
	/// Describes one image or font resource being saved. Its type is fixed at construction and
	/// cannot be changed later.
	/// </summary>
	public class ResourceSavingInfo
	{
		public string SupposedFileName;

		public Stream ContentStream;

		public bool CustomProcessingCancelled;

		private NodeLevelResourceType resourceType;

		public NodeLevelResourceType ResourceType => resourceType;

		internal ResourceSavingInfo(NodeLevelResourceType resourceType)
		{
			this.resourceType = resourceType;
		}
	}

	public enum NodeLevelResourceType
	{
		Image,
		Font
	}

	public class BorderPartStyle
	{
		public Color Color = Color.Black;

		private int width = 1;

		public int WidthInPoints
		{
			get
			{
				return width;
			}
			// Throws PdfException for any width below 1, so a width of 0 or -2 is rejected and the
			// stored width stays at least 1.
			set
			{
				if (value < 1)
				{
					throw new PdfException(StringTable2.GetString2(-1500512172) + value + StringTable2.GetString2(-1500125996));
				}
				width = value;
			}
		}

		public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

		/// <summary>
		/// Copies the value through the WidthInPoints setter. The source width is already at least
		/// 1, so the check there cannot throw.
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

	public class BorderInfo
	{
		public BorderPartStyle TopStyleIfAny;

		public BorderPartStyle LeftStyleIfAny;

		public BorderPartStyle RightStyleIfAny;

		public BorderPartStyle BottomStyleIfAny;

		/// <summary>
		/// Gives each of the four sides its own copy of commonStyle. Changing TopStyleIfAny later
		/// leaves the other sides and commonStyle as they were.
		/// </summary>
		public BorderInfo(BorderPartStyle commonStyle)
		{
			TopStyleIfAny = commonStyle.CloneStyle();
			LeftStyleIfAny = commonStyle.CloneStyle();
			RightStyleIfAny = commonStyle.CloneStyle();
			BottomStyleIfAny = commonStyle.CloneStyle();
		}

		/// <summary>
		/// Returns true as soon as any one of the four sides is non-null. It returns false only
		/// when all four are null.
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

		internal MarginPartStyle(int valueInPoints, bool isAuto)
		{
			this.valueInPoints = valueInPoints;
			this.isAuto = isAuto;
		}

		internal MarginPartStyle CloneMargin()
		{
			return new MarginPartStyle(valueInPoints, isAuto);
		}
	}

	public class MarginInfo
	{
		public MarginPartStyle TopMarginIfAny;

		public MarginPartStyle RightMarginIfAny;

		public MarginPartStyle BottomMarginIfAny;

		public MarginPartStyle LeftMarginIfAny;

		/// <summary>
		/// Clones commonMargin for each side, so the four margins can be edited one at a time.
		/// </summary>
		public MarginInfo(MarginPartStyle commonMargin)
		{
			TopMarginIfAny = commonMargin.CloneMargin();
			RightMarginIfAny = commonMargin.CloneMargin();
			BottomMarginIfAny = commonMargin.CloneMargin();
			LeftMarginIfAny = commonMargin.CloneMargin();
		}
	}

	private IWarningCallback warningHandler;

	internal SaveFormat outputFormat;

	/// <summary>
	/// Defaults to true. No code in this class reads it.
	/// </summary>
	private bool closeResponse = true;

	private bool cacheGlyphs;

	internal string outputFolder;

	internal string outputFileName;

	internal string imagesFolder;

	internal ResourceSaver resourceSaver;

	internal OutputWriter outputWriter;

	internal string cssFileName;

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

	public SaveFormat SaveFormat => outputFormat;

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

	protected SaveOptions()
	{
		// Sets explicitly the same false that the field already holds by default.
		CacheGlyphs = false;
	}
}
