using log4net;

using Aspose.Excel;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// <col>
	/// </summary>

	[TaskName( "col" )]
	public class Column: ExcelItemBase
	{
		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );
		private string _Position = null;
		private string _Hiden = null;

		public Column() { }

		[ElementPropAttribute( "position" )]
		public string Position
		{
			get { return _Position;  }
			set { _Position = value; }
		}

		[ElementPropAttribute( "hiden" )]
		public string Hiden
		{
			get { return _Hiden;  }
			set { _Hiden = value; }
		}

		override protected void ExecuteTask()
		{
			base.ExecuteTask();

			Worksheet sheet = ParentExcel.CurrentSheet;
			if ( sheet != null )
			{
				// Position is an optional offset from Left and, when given, must parse as an integer;
				// the sum is cast to byte.
				int ii = Left + ( Position == null ? 0 : int.Parse( Position ) );
				sheet.Cells.SetColumnWidth( ( byte ) ii, Width );
				if ( string.Compare( Hiden, "true", true ) == 0 )
					sheet.Cells.HideColumn( ( byte ) ii );
			}
		}
	}
}
