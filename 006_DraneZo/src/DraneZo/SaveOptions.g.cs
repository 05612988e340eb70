using System;
using System.Drawing;
using System.IO;

namespace DraneZo
{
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

		public class BorderPartStyle
		{
			public Color Color = Color.Black;

			public HtmlBorderLineType LineType = HtmlBorderLineType.Solid;

			private int widthInPoints = 1;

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
						throw new PdfException("Width can't be less than 1. Specified value of " + value + " is unexpected.");
					}
					widthInPoints = value;
				}
			}

			internal BorderPartStyle CopyStyle()
			{
				return new BorderPartStyle
				{
					Color = Color,
					WidthInPoints = WidthInPoints,
					LineType = LineType
				};
			}
		}

		public class BorderInfo
		{
			public BorderPartStyle TopStyleIfAny;

			public BorderPartStyle LeftStyleIfAny;

			public BorderPartStyle RightStyleIfAny;

			public BorderPartStyle BottomStyleIfAny;

			public BorderInfo(BorderPartStyle commonStyle)
			{
				TopStyleIfAny = commonStyle.CopyStyle();
				LeftStyleIfAny = commonStyle.CopyStyle();
				RightStyleIfAny = commonStyle.CopyStyle();
				BottomStyleIfAny = commonStyle.CopyStyle();
			}

			internal bool HasAnyBorder()
			{
				if (TopStyleIfAny == null && LeftStyleIfAny == null && RightStyleIfAny == null && BottomStyleIfAny == null)
				{
					return false;
				}
				return true;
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
				TopMarginIfAny = commonMargin.CopyMargin();
				RightMarginIfAny = commonMargin.CopyMargin();
				BottomMarginIfAny = commonMargin.CopyMargin();
				LeftMarginIfAny = commonMargin.CopyMargin();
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

			internal MarginPartStyle CopyMargin()
			{
				return new MarginPartStyle(valueInPoints, isAuto);
			}
		}

		private IWarningCallback warningCallback;

		private bool closeResponse = true;

		internal SaveFormat saveFormat;

		private bool cacheGlyphs;

		internal string resourcesFolder;

		internal string resourceBaseName;

		internal string outputFileName;

		internal ResourceContext resourceContext;

		internal WriterContext writerContext;

		internal string outputFolder;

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

		public enum NodeLevelResourceType
		{
			Image,
			Font
		}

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

		protected SaveOptions()
		{
			CacheGlyphs = false;
		}
	}
}
