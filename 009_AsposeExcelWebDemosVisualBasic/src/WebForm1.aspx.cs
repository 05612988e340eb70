/*
 * An ASP.NET page that fills a spreadsheet-style web control from one of three sources: an .xls
 * file on disk, a query against an Access database, or cells built in code. The user can also
 * switch the control's preset style, toggle editing, and download the current sheets. Each control
 * property's setter moves its event handler from the old instance to the new one, so handlers are
 * attached whenever a control is assigned. Every loader clears the worksheets, fills them, then
 * calls RefreshControl so the control redraws with the new content.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Util;

namespace Aspose.Excel.Web.Demos.VisualBasic
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		/// <summary>
		/// Backing fields for the page's controls; assign them through the matching properties,
		/// since only the setters attach and detach the event handlers.
		/// </summary>
		private ExcelWeb _ExcelWeb1;
		private DropDownList _DropDownList1;
		private CheckBox _CheckBox1;
		private Button _Button1;
		private Button _Button2;
		private Button _Button3;

		protected virtual Button Button3
		{
			get { return _Button3; }
			set
			{
				// Unhooking from the previous instance first means a replaced control no longer
				// calls this page, and assigning the same control twice still leaves exactly one
				// subscription.
				if (_Button3 != null)
					_Button3.Click -= new System.EventHandler(this.Button3_Click);
				_Button3 = value;
				if (_Button3 != null)
					_Button3.Click += new System.EventHandler(this.Button3_Click);
			}
		}

		protected virtual Button Button2
		{
			get { return _Button2; }
			set
			{
				if (_Button2 != null)
					_Button2.Click -= new System.EventHandler(this.Button2_Click);
				_Button2 = value;
				if (_Button2 != null)
					_Button2.Click += new System.EventHandler(this.Button2_Click);
			}
		}

		protected virtual Button Button1
		{
			get { return _Button1; }
			set
			{
				if (_Button1 != null)
					_Button1.Click -= new System.EventHandler(this.Button1_Click);
				_Button1 = value;
				if (_Button1 != null)
					_Button1.Click += new System.EventHandler(this.Button1_Click);
			}
		}

		protected virtual ExcelWeb ExcelWeb1
		{
			get { return _ExcelWeb1; }
			set
			{
				// Unlike the others, this hooks the control's after-save event; ExcelWeb1_Save
				// runs only once the control has handled its save command.
				if (_ExcelWeb1 != null)
					_ExcelWeb1.OnAfterSaveCommand -= new AfterCommand(this.ExcelWeb1_Save);
				_ExcelWeb1 = value;
				if (_ExcelWeb1 != null)
					_ExcelWeb1.OnAfterSaveCommand += new AfterCommand(this.ExcelWeb1_Save);
			}
		}

		protected virtual CheckBox CheckBox1
		{
			get { return _CheckBox1; }
			set
			{
				if (_CheckBox1 != null)
					_CheckBox1.CheckedChanged -= new System.EventHandler(this.CheckBox1_CheckedChanged);
				_CheckBox1 = value;
				if (_CheckBox1 != null)
					_CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
			}
		}

		protected virtual DropDownList DropDownList1
		{
			get { return _DropDownList1; }
			set
			{
				if (_DropDownList1 != null)
					_DropDownList1.SelectedIndexChanged -= new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
				_DropDownList1 = value;
				if (_DropDownList1 != null)
					_DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			}
		}

		/// <summary>
		/// Init is subscribed twice, and handlers fire in subscription order, so Page_Init runs
		/// before ExcelWeb_Init.
		/// </summary>
		public WebForm1()
		{
			this.Init += new System.EventHandler(this.Page_Init);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Init += new System.EventHandler(this.ExcelWeb_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
        
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The item's Value string is converted through the TypeConverter registered for
            // PresetStyle, so each list value must be a string that converter accepts.
            this.ExcelWeb1.PresetStyle = (PresetStyle)(TypeDescriptor.GetConverter(typeof(PresetStyle))).ConvertFrom(DropDownList1.SelectedItem.Value);
			this.ExcelWeb1.RefreshControl();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string FilePath;
			
			// Trimming at the last separator moves up one directory from the mapped path; if
			// MapPath returns C:\app\src, the file read is C:\app\File\List.xls.
			FilePath = MapPath("");
			FilePath = FilePath.Substring(0, FilePath.LastIndexOf(Path.DirectorySeparatorChar));
			FilePath += "\\File\\List.xls";
			
			// Clearing first discards whatever sheets the previous load left in the control.
			this.ExcelWeb1.WebWorksheets.Clear();
			this.ExcelWeb1.WebWorksheets.ImportExcelFile(FilePath);
			
			this.ExcelWeb1.RefreshControl();

		}

		/// <summary>
		/// These are created only in DBInit, so they stay null until Button2_Click runs, and each
		/// click replaces all four with new instances.
		/// </summary>
		protected OleDbConnection oleDbConnection1;
		protected OleDbDataAdapter oleDbDataAdapter1;
		protected OleDbCommand oleDbSelectCommand1;
		protected DataTable dataTable1;

		private void Button2_Click(object sender, System.EventArgs e)
		{
			DBInit();

			this.dataTable1.Reset();
			this.oleDbSelectCommand1.CommandText = "SELECT CategoryID, CategoryName, Description FROM Categories";
			// Fill opens the connection itself when it is closed and closes it again afterwards,
			// so no explicit Open or Close is needed here.
			this.oleDbDataAdapter1.Fill(this.dataTable1);
			this.dataTable1.TableName = "Categories";
			
			this.ExcelWeb1.WebWorksheets.Clear();
			this.ExcelWeb1.WebWorksheets.ImportDataView(dataTable1.DefaultView, (TableItemStyle)null, (TableItemStyle)null);
			
			// Indexes 0 to 2 follow the SELECT column order, so the description column gets the
			// widest setting at 400 points.
			this.ExcelWeb1.WebWorksheets[0].Cells.SetColumnWidth(0,new System.Web.UI.WebControls.Unit(100,UnitType.Point));
			this.ExcelWeb1.WebWorksheets[0].Cells.SetColumnWidth(1,new System.Web.UI.WebControls.Unit(100,UnitType.Point));
			this.ExcelWeb1.WebWorksheets[0].Cells.SetColumnWidth(2,new System.Web.UI.WebControls.Unit(400,UnitType.Point));

			this.ExcelWeb1.RefreshControl();
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			Aspose.Excel.Web.Data.WebWorksheet wws;
			Aspose.Excel.Web.Data.WebWorksheets wwss = this.ExcelWeb1.WebWorksheets;
			wwss.Clear();
			// Add returns the new sheet's index, which is used to fetch the sheet that is then
			// filled.
			wws = wwss[wwss.Add()];

			//Initialize styles of form column header
			wws.Cells[0, 0].StringValue = "Order ID";
			// Each header cell gets the same bold, blue-on-yellow, centred style one property at a
			// time; a sixth column would need its own five lines.
			wws.Cells[0, 0].Style.Font.Bold = true;
			wws.Cells[0, 0].Style.ForeColor = System.Drawing.Color.Blue;
			wws.Cells[0, 0].Style.BackColor = System.Drawing.Color.Yellow;
			wws.Cells[0, 0].Style.HorizontalAlign = HorizontalAlign.Center;
        
			wws.Cells[0, 1].StringValue = "Customer ID";
			wws.Cells[0, 1].Style.Font.Bold = true;
			wws.Cells[0, 1].Style.ForeColor = System.Drawing.Color.Blue;
			wws.Cells[0, 1].Style.BackColor = System.Drawing.Color.Yellow;
			wws.Cells[0, 1].Style.HorizontalAlign = HorizontalAlign.Center;

			wws.Cells[0, 2].StringValue = "Salesperson";
			wws.Cells[0, 2].Style.Font.Bold = true;
			wws.Cells[0, 2].Style.ForeColor = System.Drawing.Color.Blue;
			wws.Cells[0, 2].Style.BackColor = System.Drawing.Color.Yellow;
			wws.Cells[0, 2].Style.HorizontalAlign = HorizontalAlign.Center;

			wws.Cells[0, 3].StringValue = "Order Date";
			wws.Cells[0, 3].Style.Font.Bold = true;
			wws.Cells[0, 3].Style.ForeColor = System.Drawing.Color.Blue;
			wws.Cells[0, 3].Style.BackColor = System.Drawing.Color.Yellow;
			wws.Cells[0, 3].Style.HorizontalAlign = HorizontalAlign.Center;

			wws.Cells[0, 4].StringValue = "Ship Via";
			wws.Cells[0, 4].Style.Font.Bold = true;
			wws.Cells[0, 4].Style.ForeColor = System.Drawing.Color.Blue;
			wws.Cells[0, 4].Style.BackColor = System.Drawing.Color.Yellow;
			wws.Cells[0, 4].Style.HorizontalAlign = HorizontalAlign.Center;
						
			//Set data
			wws.Cells[1, 0].StringValue = "11077";
			wws.Cells[1, 1].StringValue = "RATTC";
			wws.Cells[1, 2].StringValue = "Nancy Davolio";
			wws.Cells[1, 3].StringValue = "2004-5-10";
			wws.Cells[1, 4].StringValue = "United Package";

			wws.Cells[2, 0].StringValue = "11076";
			wws.Cells[2, 1].StringValue = "BONAP";
			wws.Cells[2, 2].StringValue = "Margaret Peacock";
			wws.Cells[2, 3].StringValue = "2004-5-02";
			wws.Cells[2, 4].StringValue = "United Package";

			//Set the width of each Colum
			wws.Cells.SetColumnWidth(1,new System.Web.UI.WebControls.Unit(80,UnitType.Point));
			wws.Cells.SetColumnWidth(2,new System.Web.UI.WebControls.Unit(80,UnitType.Point));
			wws.Cells.SetColumnWidth(4,new System.Web.UI.WebControls.Unit(80,UnitType.Point));

			this.ExcelWeb1.RefreshControl();

		}

		private void ExcelWeb_Init(object sender, System.EventArgs e)
		{
			
		}

		private void DBInit()
		{
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();

			// MapPath(".") is trimmed at its last separator to reach the parent folder, the same
			// way Button1_Click locates its file.
			string path = MapPath(".");
			path = path.Substring(0,path.LastIndexOf(Path.DirectorySeparatorChar));

			// In C# each "\\\\" becomes two backslashes, so a parent of C:\app yields the data
			// source C:\app\\Database\\Northwind.mdb.
			this.oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + path +"\\\\Database\\\\Northwind.mdb";

			this.oleDbSelectCommand1.Connection = this.oleDbConnection1;

			this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand1;
			
			this.dataTable1 = new DataTable();
		}

		private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// EditMode follows the box only when CheckedChanged fires on a postback; the control
			// is not refreshed here.
			this.ExcelWeb1.EditMode = CheckBox1.Checked;
		}

		private void ExcelWeb1_Save(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			// Each save writes its own temporary file, which is deleted once its bytes have been
			// read into the response.
			string TempPath = Path.GetTempPath() + Session.SessionID + "_" + Guid.NewGuid().ToString("N") + ".xls";
			FileInfo Finfo = new FileInfo(TempPath);
			try
			{
				this.ExcelWeb1.WebWorksheets.SaveToExcelFile(TempPath);

				Response.ContentType = "application/vnd.ms-excel";
				// The download is always named book1.xls, whichever source filled the sheets.
				Response.AddHeader("content-disposition","attachment; filename=book1.xls");
				// Passing true makes WriteFile read the whole file into memory now, which is why
				// the finally block can delete it right away.
				Response.WriteFile(TempPath, true);
			}
			finally
			{
				File.Delete(TempPath);
			}
			// Response.End sits after the finally block, so the temporary file is already deleted
			// before End stops the rest of the request.
			Response.End();
		}
	}
}
