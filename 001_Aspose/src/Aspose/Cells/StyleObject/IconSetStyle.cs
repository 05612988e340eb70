/*
 * Picks and draws the icon that an icon-set conditional format assigns to one cell. CalculateIcon
 * compares the cell value against the rule's thresholds, from the highest down. The chosen index,
 * reversed for reversed built-in sets or taken per icon for custom sets, selects a row in a PNG
 * strip. That strip comes from an embedded zip and is cached per icon set type.
 * GetHtmlOutputStream returns the icon as a 16-pixel PNG, and GetOutput places a scaled, clipped
 * icon image on a canvas according to font size and alignment.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Zip;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
namespace Aspose.Cells.StyleObject
{
	internal class IconSetStyle : IConditionFormatStyle
	{
		private static readonly object lockObj = new object();
		/// <summary>
		/// Maps each icon set type to its PNG bytes. It is created lazily, and every access goes
		/// through lockObj.
		/// </summary>
		private static Hashtable cacheIconResource = null;
		internal readonly IconSet m_IconSet;
		private Style m_CellStyle;
		public IconSetStyle(FormulaCalcRelInfo relInfo, double cellValue, IconSet icon, Style cellStyle)
			: base(relInfo, cellValue)
		{
			m_IconSet = icon;
			m_CellStyle = cellStyle;
		}
		internal override FormatCondition Parent
		{
			get
			{
				return m_IconSet._fc;
			}
		}
		private static byte[] FetchIconResource(IconSetType type)
		{
			lock (lockObj)
			{
				if (cacheIconResource == null)
				{
					cacheIconResource = new Hashtable();
				}
				object obj = cacheIconResource[type];
				if (obj != null)
				{
					return obj as byte[];
				}
				// On a cache miss the whole zip is opened to pull out the single entry named after
				// the type plus ".png".
				using (ZipFile zfile = ZipFile.Read(PalSystem.FetchResourceStream("Aspose.Cells.StyleObject.ConditionStyle.IconImages.zip")))
				{
					byte[] array = ZipHelper.ReadEntryToArray(zfile, EnumUtil.ToString(type) + ".png", false);
					cacheIconResource[type] = array;
					return array;
				}
			}
		}
		internal static MemoryStream GetResourceListData(IconSetType type, int reverseIndex, int destWidthHeight)
		{
			byte[] data = FetchIconResource(type);
			// Index 0 reads the last row of the strip. Each row is 48 pixels tall, and only its
			// top-left 32x32 pixels hold the icon.
			int row = GetIconsCount(type) - 1 - reverseIndex;
			using (Bitmap bitmap = new Bitmap(destWidthHeight, destWidthHeight))
			{
				Graphics graphics = Graphics.FromImage(bitmap);
				MemoryStream memoryStream;
				using (Image image = Image.FromStream(new MemoryStream(data)))
				{
					// The 32x32 source icon is scaled to a square of destWidthHeight pixels.
					graphics.DrawImage(image, new Rectangle(0, 0, destWidthHeight, destWidthHeight), new Rectangle(0, row * 48, 32, 32), GraphicsUnit.Pixel);
				}
				graphics.Dispose();
				memoryStream = new MemoryStream();
				bitmap.Save(memoryStream, ImageFormat.Png);
				memoryStream.Flush();
				return memoryStream;
			}
		}
		internal IconSetType GetIconSetType(int index)
		{
			if (m_IconSet.Type == IconSetType.CustomSet)
			{
				return m_IconSet.CfIcons[index].Type;
			}
			return m_IconSet.Type;
		}
		/// <summary>
		/// Scans the thresholds from last to first and returns the first one the cell value
		/// reaches, using &gt;= or &gt; as the threshold specifies. Thresholds with no formula or a
		/// non-numeric result are skipped. Example: thresholds 0, 33, 67 and a cell value of 50
		/// fail index 2 and stop at index 1. If nothing matches, the result is 0.
		/// </summary>
		internal int CalculateIcon()
		{
			IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();
			for (int index = m_IconSet.Cfvos.Count - 1; index > -1; index--)
			{
				ConditionalFormattingValue conditionalFormattingValue = m_IconSet.Cfvos[index];
				if (conditionalFormattingValue.BinaryFormula != null)
				{
					IFormulaCalcNode calculatedValue = conditionalFormattingValue.GetCalculatedValue(relInfoProvider);
					if (!calculatedValue.IsNumericNode)
					{
						continue;
					}
					double doubleValue = ((FormulaCalcNodeDouble)calculatedValue).DoubleValue;
					if (conditionalFormattingValue.IsGTE)
					{
						if (m_CellValue >= doubleValue)
						{
							relInfoProvider.Dispose();
							return index;
						}
					}
					else if (m_CellValue > doubleValue)
					{
						relInfoProvider.Dispose();
						return index;
					}
				}
			}
			relInfoProvider.Dispose();
			return 0;
		}
		public override ArrayList GetHtmlOutputStream(RectangleF boundBox)
		{
			int count = m_IconSet.Cfvos.Count;
			int iconIndex = CalculateIcon();
			MemoryStream memoryStream = null;
			if (iconIndex < 0)
			{
				return null;
			}
			// A custom set gives each position its own icon set type and row index, and a None
			// type means no icon is drawn.
			if (m_IconSet.Type == IconSetType.CustomSet)
			{
				if (m_IconSet.CfIcons[iconIndex].Type == IconSetType.None)
				{
					memoryStream = null;
				}
				else
				{
					IconSetType type = m_IconSet.CfIcons[iconIndex].Type;
					memoryStream = GetResourceListData(type, m_IconSet.CfIcons[iconIndex].Index, 16);
				}
			}
			else
			{
				// A reversed built-in set mirrors the index, so with 3 thresholds index 0 becomes
				// 2.
				if (m_IconSet._reverse)
				{
					iconIndex = count - 1 - iconIndex;
				}
				memoryStream = GetResourceListData(m_IconSet.Type, iconIndex, 16);
			}
			// The list holds the chosen icon as a 16x16 PNG, then width and height 16.
			ArrayList arrayList = new ArrayList();
			arrayList.Add(memoryStream);
			arrayList.Add(16);
			arrayList.Add(16);
			return arrayList;
		}
		private static GarmenixImage GetResourceList(IconSetType type, int index)
		{
			// A 32-pixel PNG is drawn at a nominal size of 24x24 units, and GetOutput scales it
			// further.
			MemoryStream stream = GetResourceListData(type, index, 32);
			GarmenixImage result = GarmenixImage.FromStream(new PointF(0f, 0f), new SizeF(24f, 24f), stream);
			return result;
		}
		public override GarmenixCanvas GetOutput(RectangleF boundBox, double[] scale, TextAlignmentType hAlignment, TextAlignmentType vAlignment)
		{
			int count = m_IconSet.Cfvos.Count;
			int iconIndex = CalculateIcon();
			GarmenixImage garmenixImage = null;
			if (iconIndex < 0)
			{
				return null;
			}
			if (m_IconSet.Type == IconSetType.CustomSet)
			{
				if (m_IconSet.CfIcons[iconIndex].Type == IconSetType.None)
				{
					garmenixImage = null;
				}
				else
				{
					IconSetType type = m_IconSet.CfIcons[iconIndex].Type;
					garmenixImage = GetResourceList(type, m_IconSet.CfIcons[iconIndex].Index);
				}
			}
			else
			{
				if (m_IconSet._reverse)
				{
					iconIndex = count - 1 - iconIndex;
				}
				garmenixImage = GetResourceList(m_IconSet.Type, iconIndex);
			}
			GarmenixCanvas garmenixCanvas = new GarmenixCanvas();
			GarmenixCanvas iconCanvas = new GarmenixCanvas();
			if (garmenixImage != null)
			{
				iconCanvas.Add(garmenixImage);
				// The smaller of the two scale factors keeps the icon square.
				float scaleFactor = (float)Math.Min(scale[0], scale[1]);
				// Without a style from the constructor, the style is looked up in the workbook's
				// style pool for the base cell and kept for later calls.
				if (m_CellStyle == null)
				{
					m_CellStyle = m_FormulaCalcRelInfo.Sheet.Sheets.StylePool.GetRefStyle(m_FormulaCalcRelInfo.Cells.GetCellXFIndex(m_FormulaCalcRelInfo.BaseRow, m_FormulaCalcRelInfo.BaseColumn));
				}
				// Icons grow with font size relative to 11 pt at half size. Example: 11 pt at
				// scale 1 gives 0.5, so the icon is 12 units square.
				scaleFactor *= m_CellStyle.Font.Size / 11f / 2f;
				float y = 0f;
				float x = boundBox.Left;
				// Top aligns to the box top, Center centres the 24-unit icon, and any other
				// alignment puts it one unit above the bottom.
				switch (vAlignment)
				{
				case TextAlignmentType.Top:
					y = boundBox.Top;
					break;
				case TextAlignmentType.Center:
					y = (boundBox.Top + boundBox.Bottom) / 2f - 12f * scaleFactor;
					break;
				default:
					y = boundBox.Bottom - 24f * scaleFactor - 1f;
					break;
				}
				// When the value is shown the icon stays at the left; only a hidden value lets
				// horizontal alignment move it.
				if (!m_IconSet.ShowValue)
				{
					switch (hAlignment)
					{
					case TextAlignmentType.Left:
						break;
					case TextAlignmentType.Right:
						x = boundBox.Left + boundBox.Width - 24f * scaleFactor;
						break;
					case TextAlignmentType.Center:
						x = boundBox.Left + boundBox.Width / 2f - 12f * scaleFactor;
						break;
					default:
						x = boundBox.Left + boundBox.Width / 2f - 12f * scaleFactor;
						break;
					}
				}
				// The translation is applied after scaling, so x and y are the icon's top-left
				// corner in cell coordinates.
				iconCanvas.RenderTransform = new Matrix(scaleFactor, 0f, 0f, scaleFactor, x, y);
				garmenixCanvas.Clip = new GarmenixPath(boundBox);
				garmenixCanvas.Add(iconCanvas);
			}
			return garmenixCanvas;
		}
		public override bool IsShowValue()
		{
			return m_IconSet.ShowValue;
		}
		/// <summary>
		/// Number of icons in each built-in set; any other type counts as 0.
		/// </summary>
		internal static int GetIconsCount(IconSetType type)
		{
			switch (type)
			{
			case IconSetType.Arrows3:
			case IconSetType.ArrowsGray3:
			case IconSetType.Flags3:
			case IconSetType.Signs3:
			case IconSetType.Symbols3:
			case IconSetType.Symbols32:
			case IconSetType.TrafficLights31:
			case IconSetType.TrafficLights32:
			case IconSetType.Stars3:
			case IconSetType.Triangles3:
				return 3;
			case IconSetType.Arrows4:
			case IconSetType.ArrowsGray4:
			case IconSetType.Rating4:
			case IconSetType.RedToBlack4:
			case IconSetType.TrafficLights4:
				return 4;
			case IconSetType.Arrows5:
			case IconSetType.ArrowsGray5:
			case IconSetType.Boxes5:
			case IconSetType.Quarters5:
			case IconSetType.Rating5:
				return 5;
			default:
				return 0;
			}
		}
	}
}
