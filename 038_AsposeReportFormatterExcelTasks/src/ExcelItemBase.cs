/*
 * Base class for the Excel formatter tasks: it finds a task's enclosing report items and turns
 * report styles into Aspose.Excel cell styles. Three ancestor lookups climb getParentReportItem
 * from the item's parent and return the nearest ExcelItem, WorkSheetItem or ReportBand. The Excel
 * and sheet lookups throw ReportException when none is found; the band lookup returns null.
 * SetStyles applies a StyleCollection to a cell style, with getBorderType and getAlignment mapping
 * attribute text to Aspose enums.
 */
using System;
using System.Xml;

using Aspose.Excel;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// ExcelItemBase.
	/// </summary>
	public class ExcelItemBase: ReportItemBase
	{
		public ExcelItemBase( ) { }

		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// The walk runs again on every read of ParentExcel and nothing is cached; the nearest
		/// match wins, and a null parent ends the search.
		/// </summary>
		private BaseElement _GetParentExcel( ReportItemBase parent )
		{
			for ( BaseElement p = parent.getParentReportItem(); p != null; 
				  p = ( p as ReportItemBase ).getParentReportItem() )  // non Excel item`s parent can be null
			{
				if ( p is ExcelItem ) return p;
			}
			return null;
		}

		public ExcelItem ParentExcel
		{
			get
			{
				BaseElement parent = _GetParentExcel( this );
				if ( parent != null )
				{
					return parent as ExcelItem;
				}
				else
				{
					throw new ReportException( string.Format( System.Globalization.CultureInfo.InvariantCulture,
						"There are no root Excel for '{0}' of <{1} ... />.", this.XmlNode.Name, Name ), this.Location );
				}
			}
		}

		private BaseElement _GetParentSheet( ReportItemBase parent )
		{
			for ( BaseElement p = parent.getParentReportItem(); p != null; 
				  p = ( p as ReportItemBase ).getParentReportItem() )  // non Excel item`s parent can be null
			{
				if ( p is WorkSheetItem ) return p;
			}
			return null;
		}

		public WorkSheetItem ParentSheet
		{
			get
			{
				BaseElement parent = _GetParentSheet( this );
				if ( parent != null )
				{
					return parent as WorkSheetItem;
				}
				else
				{
					throw new ReportException( string.Format( System.Globalization.CultureInfo.InvariantCulture,
						"There are no root Sheet for '{0}' of <{1} ... />.", this.XmlNode.Name, Name ), this.Location );
				}
			}
		}

		private BaseElement _GetParentReportBand( ReportItemBase parent )
		{
			for ( BaseElement p = parent.getParentReportItem(); p != null; 
				  p = ( p as ReportItemBase ).getParentReportItem() )  // non bend item`s parent can be null
			{
				if ( p is ReportBand ) return p;
			}
			return null;
		}

		/// <summary>
		/// Unlike ParentExcel and ParentSheet, a missing band is a normal case: Cell gets null here
		/// and falls back to the sheet's styles.
		/// </summary>
		public ReportBand ParentReportBand
		{
			get
			{
				BaseElement parent = _GetParentReportBand( this );
				if ( parent != null )
				{
					return parent as ReportBand;
				}
				else
				{
					return null;
				}
			}
		}


		/// <summary>
		/// Exact, case-sensitive match; null or unknown text gives General. The same mapping serves
		/// horizontal and vertical alignment, so any listed value is accepted for either.
		/// </summary>
		protected TextAlignmentType getAlignment( string textAlign )
		{
			if (textAlign == "center") return Aspose.Excel.TextAlignmentType.Center;
			else if (textAlign == "left") return Aspose.Excel.TextAlignmentType.Left;
			else if (textAlign == "right") return Aspose.Excel.TextAlignmentType.Right;
			else if (textAlign == "bottom") return Aspose.Excel.TextAlignmentType.Bottom;
			else if (textAlign == "top") return Aspose.Excel.TextAlignmentType.Top;
			else if (textAlign == "general") return Aspose.Excel.TextAlignmentType.General;
			else if (textAlign == "justify") return Aspose.Excel.TextAlignmentType.Justify;
			else return Aspose.Excel.TextAlignmentType.General;
		}

		/// <summary>
		/// Exact match on thin, thick or medium; any other text, including "Thick", gives Thin.
		/// </summary>
		protected CellBorderType getBorderType( string borderType )
		{
			if (borderType == "thin") return Aspose.Excel.CellBorderType.Thin;
			else if (borderType == "thick") return Aspose.Excel.CellBorderType.Thick;
			else if (borderType == "medium") return Aspose.Excel.CellBorderType.Medium;
			else return Aspose.Excel.CellBorderType.Thin;
		}

		/// <summary>
		/// Returns true when the collection holds at least one style. Styles apply in order, so a
		/// later one overwrites a property an earlier one set, and properties that no style sets
		/// keep their value on CellStyle.
		/// </summary>
		protected bool SetStyles( Aspose.Excel.Style CellStyle, StyleCollection styles )
		{
			bool isExist = false;

			string strColor;
			string[] strRGB;
			byte R, G, B;

			foreach ( Aspose.Report.RDL.Types.Style style in styles )
			{
				log.Debug( string.Format( System.Globalization.CultureInfo.InvariantCulture,
					"Find a report style '{0}'", style.Name ) );

				isExist = true;

				if ( style is BorderStyle )
				{
					// Only sides that have a value are changed, each mapped through getBorderType.
					if ( ( style as BorderStyle ).Left != null ) CellStyle.Borders[ BorderType.LeftBorder ].LineStyle = getBorderType( ( style as BorderStyle ).Left );
					if ( ( style as BorderStyle ).Right != null ) CellStyle.Borders[ BorderType.RightBorder ].LineStyle = getBorderType( ( style as BorderStyle ).Right );
					if ( ( style as BorderStyle ).Top != null ) CellStyle.Borders[ BorderType.TopBorder ].LineStyle = getBorderType( ( style as BorderStyle ).Top );
					if ( ( style as BorderStyle ).Bottom != null ) CellStyle.Borders[ BorderType.BottomBorder ].LineStyle = getBorderType( ( style as BorderStyle ).Bottom );
				}

				if ( style is FontStyle )
				{
					if ( (style as FontStyle).FontName != null ) CellStyle.Font.Name = ( style as FontStyle ).FontName;
					// A size of 0 means unset and leaves the font size alone.
					if ( ( style as FontStyle ).Size != 0 ) CellStyle.Font.Size = ( style as FontStyle ).Size;

					strColor = ( style as FontStyle ).Color;
					// Color is the text "R,G,B": null, blank or "0,0,0" leaves it untouched, and
					// text without exactly three parts is ignored; "255,0,0" gives red, while
					// byte.Parse throws on a part such as 300.
					if ( strColor != null && strColor.Trim().Length != 0 && strColor != "0,0,0" )
					{
						log.Debug( string.Format( System.Globalization.CultureInfo.InvariantCulture,
							"color '{0}'", strColor ) );

						strRGB = strColor.Split( ',' );
						if ( strRGB.Length == 3 )
						{
							R = byte.Parse( strRGB[0] );
							G = byte.Parse( strRGB[1] );
							B = byte.Parse( strRGB[2] );
							CellStyle.Font.Color = System.Drawing.Color.FromArgb( R, G, B );
						}
					}
					// Any non-null value switches the attribute on; nothing here turns bold,
					// italic or underline off.
					if ( ( style as FontStyle ).Bold != null ) CellStyle.Font.IsBold = true;
					if ( ( style as FontStyle ).Italic != null ) CellStyle.Font.IsItalic = true;
					if ( ( style as FontStyle ).Underline != null ) CellStyle.Font.Underline = Aspose.Excel.FontUnderlineType.Single;
				}

				if ( style is TextAlignStyle )
				{
					if ( ( style as TextAlignStyle ).Horz != null ) CellStyle.HorizontalAlignment = getAlignment( ( style as TextAlignStyle ).Horz );
					if ( ( style as TextAlignStyle ).Vert != null ) CellStyle.VerticalAlignment = getAlignment( ( style as TextAlignStyle ).Vert );
				}

				if ( style is FormatStyle )
				{
					// A nonzero Index becomes the cell's Number, Aspose's built-in number format
					// index; 0 keeps the current format.
					if ( ( style as FormatStyle ).Index != 0 )CellStyle.Number = ( style as FormatStyle ).Index;
				}
			}
			return isExist;
		}
	}
}
