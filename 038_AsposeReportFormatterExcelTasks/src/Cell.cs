using log4net;

using Aspose.Excel;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Summary description for Cell. <cell ...>
	/// </summary>
	[TaskName( "cell" )]
	public class Cell: ExcelItemBase
	{
		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );
		private string _Text = null;
		private string _DataType = null;

		public Cell() { }

		[ElementPropAttribute( "text" )]
		public string Text
		{
			get{ return _Text; }
			set{ _Text = value; }
		}

		/// <summary>
		/// number - string
		/// </summary>
		[ElementPropAttribute( "datatype" )]
		public string DataType
		{
			get{ return _DataType; }
			set{ _DataType = value; }
		}

		override protected void ExecuteTask()
		{
			base.ExecuteTask();

			Worksheet sheet = ParentExcel.CurrentSheet;
			if ( sheet != null )
			{
				// Left is cast to byte, so the column index must stay within 0 to 255.
				Aspose.Excel.Cell cell = sheet.Cells[ this.Top, ( byte ) this.Left ];

				// Any data type other than "number" or "string", including none, leaves the cell
				// value untouched while styles are still applied.
				switch ( _DataType )
				{
					case "number":
						cell.PutValue( double.Parse( _Text, System.Globalization.CultureInfo.InvariantCulture ) );
						break;
					case "string":
						cell.PutValue( _Text );
						break;
				}
				
				// set Styles
				log.Debug( string.Format( System.Globalization.CultureInfo.InvariantCulture,
					"SetStyles for {0}-{1}:{2}", "cell", this.Top, this.Left ) );
				int index = ParentExcel.CurrentExcel.Styles.Add();
				Aspose.Excel.Style CellStyle = ParentExcel.CurrentExcel.Styles[index]; 

				// Inside a band the new style starts as a copy of the band style; otherwise sheet
				// styles are written to the new style before it is assigned to the cell.
				ReportBand bend = ParentReportBand;
				if ( bend != null )
					CellStyle.Copy( bend.Style );
				else
					SetStyles( CellStyle, ParentSheet.Styles );
				cell.Style = CellStyle;

				// Item-level styles go last so they override band or sheet styles.
				SetStyles( cell.Style, this.Styles );

				cell = null;
			}
		}
	}
}
