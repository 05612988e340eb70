/*
 * Holds the settings every save format shares: a warning handler, a format kind that only assembly
 * code can set, whether the response is closed, glyph caching, and internal fields for resource,
 * directory and CSS names. The nested types describe an image or font resource being saved, and
 * the border and margin styles. BorderInfo and MarginInfo give each side its own Clone of one
 * common style. That way a later change to one side leaves the other sides, and the style passed
 * in, untouched. A new instance has CloseResponse true and CacheGlyphs false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
namespace DraneZo;

public abstract class SaveOptions
{
	private IWarningCallback warningCallback;

	/// <summary>
	/// Public callers can read this only through SaveFormat, which has no setter, so it changes
	/// only from inside the assembly.
	/// </summary>
	internal SaveFormat formatKind;

	/// <summary>
	/// Starts as true, so a new instance closes the response unless a caller turns this off.
	/// </summary>
	private bool closeResponse = true;

	private bool cacheGlyphs;

	internal string resourceBaseName;

	internal string resourceDirectory;

	internal string externalCssName;

	internal StyleOptions styleOptions;

	internal ResourceLocator resourceLocator;

	internal string cssFileName;

	public IWarningCallback WarningHandler
	{
		get
		{
			return warningCallback;
		}
		set
		{
			warningCallback = value;
		}
	}

	public SaveFormat SaveFormat
	{
		get
		{
			return formatKind;
		}
	}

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
		// Sets the same value the field already defaults to, so a new instance has glyph caching
		// off.
		CacheGlyphs = false;
	}

	/// <summary>
	/// The resource type is fixed by the internal constructor and has no setter. The public fields
	/// start as null or false until some code assigns them.
	/// </summary>
	public class ResourceSavingInfo
	{
		private NodeLevelResourceType resourceType;

		public string SupposedFileName;

		public Stream ContentStream;

		public bool CustomProcessingCancelled;

		public NodeLevelResourceType ResourceType
		{
			get
			{
				return resourceType;
			}
		}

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

	public class BorderInfo
	{
		public BorderPartStyle TopStyleIfAny;

		public BorderPartStyle LeftStyleIfAny;

		public BorderPartStyle RightStyleIfAny;

		public BorderPartStyle BottomStyleIfAny;

		/// <summary>
		/// Each side gets a separate Clone, so editing one side's Color, width or line type does
		/// not change the others. A null commonStyle throws NullReferenceException on the first
		/// Clone call.
		/// </summary>
		public BorderInfo(BorderPartStyle commonStyle)
		{
			TopStyleIfAny = commonStyle.Clone();
			LeftStyleIfAny = commonStyle.Clone();
			RightStyleIfAny = commonStyle.Clone();
			BottomStyleIfAny = commonStyle.Clone();
		}

		/// <summary>
		/// The side fields are public and can be set to null, so this returns true when at least
		/// one of the four is non-null. Example: with only BottomStyleIfAny set, the first test
		/// fails and RightStyleIfAny is null, so the result is BottomStyleIfAny != null, which is
		/// true.
		/// </summary>
		internal bool HasAnyBorder()
		{
			if (TopStyleIfAny != null || LeftStyleIfAny != null)
			{
				return true;
			}
			if (RightStyleIfAny == null)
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

		/// <summary>
		/// Starts at 1. The setter keeps it at 1 or more.
		/// </summary>
		private int widthInPoints = 1;

		public int WidthInPoints
		{
			get
			{
				return widthInPoints;
			}
			set
			{
				// Setting 0 or a negative width throws PdfException, and the field keeps its old
				// value. The message is two resource strings with the rejected value between them.
				if (value < 1)
				{
					throw new PdfException(ResourceStrings.GetText(-924020625) + value + ResourceStrings.GetText(-924268962));
				}
				widthInPoints = value;
			}
		}

		internal BorderPartStyle Clone()
		{
			// Goes through the WidthInPoints setter, which cannot throw here because the source
			// width is already at least 1.
			BorderPartStyle obj = new BorderPartStyle
			{
				Color = Color,
				WidthInPoints = WidthInPoints,
				LineType = LineType
			};
			return obj;
		}
	}

	public class MarginInfo
	{
		public MarginPartStyle TopMarginIfAny;

		public MarginPartStyle RightMarginIfAny;

		public MarginPartStyle BottomMarginIfAny;

		public MarginPartStyle LeftMarginIfAny;

		/// <summary>
		/// As with BorderInfo, each side gets a separate copy, and a null commonMargin throws on
		/// the first Clone.
		/// </summary>
		public MarginInfo(MarginPartStyle commonMargin)
		{
			TopMarginIfAny = commonMargin.Clone();
			RightMarginIfAny = commonMargin.Clone();
			BottomMarginIfAny = commonMargin.Clone();
			LeftMarginIfAny = commonMargin.Clone();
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
		/// The value passed as pixels is stored into valueInPoints unchanged, with no unit
		/// conversion.
		/// </summary>
		internal MarginPartStyle(int pixels, bool isAuto)
		{
			valueInPoints = pixels;
			this.isAuto = isAuto;
		}

		internal MarginPartStyle Clone()
		{
			// Uses the internal constructor so the copy keeps both the number and the IsAuto flag.
			return new MarginPartStyle(valueInPoints, isAuto);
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
}
