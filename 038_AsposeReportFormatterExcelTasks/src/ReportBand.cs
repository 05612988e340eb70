/*
 * Fills a rectangular band of cells in the current sheet, given by Left, Top, Width and Height. It
 * walks each column, and within it each row. An optional condition decides which cells are styled
 * and filled. For each cell it may insert or delete rows and columns, growing or shrinking the
 * band while it is being walked. Finally it writes a formula, a number or text. Child tasks run
 * afterwards through base.ExecuteTask, including when there is no current sheet.
 */
using Aspose.Excel;
using System;
using System.Globalization;
using System.Reflection;

using log4net;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Utils;

namespace Aspose.Report.Formatter.Excel.Tasks
{

	[TaskName("reportband")]
	public class ReportBand : ExcelItemBase
	{
		// logger for this class
		static private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Band attributes are kept as raw strings. Those used below are parsed with int.Parse or
		/// double.Parse during execution, so a malformed value fails then, not when the element is
		/// read.
		/// </summary>
		private string _styleCellLeft = null;
		private string _styleCellTop = null;
		private string _designLeft = null;
		private string _designTop = null;
		private string _designWidth = null;
		private string _designHeight = null;
		private string _repeatDirection = null;
		private string _repeatCount = null;		
		private string _filledContent = null;
		private string _dataType = null;
		private string _ifCondition = null;
		private string _colsDeleted = null;
		private string _colsInserted = null;
		private string _rowsDeleted = null;
		private string _rowsInserted = null;

		private Style _style = null;
		/// <summary>
		/// Set to each visited cell in turn, and left on the last one after the loop ends.
		/// </summary>
		private Aspose.Excel.Cell _cell = null;

		public ReportBand()
		{
		}

		public Style Style
		{
			get { return _style; }
			set { _style = value; }
		}


		[ElementPropAttribute("stylecellleft")]
		public string StyleCellLeft
		{
			get { return _styleCellLeft; }
			set { _styleCellLeft = value; }
		}

		[ElementPropAttribute("stylecelltop")]
		public string StyleCellTop
		{
			get { return _styleCellTop; }
			set { _styleCellTop = value; }
		}

		[ElementPropAttribute("designleft")]
		public string DesignLeft
		{
			get { return _designLeft; }
			set { _designLeft = value; }
		}
		   
		[ElementPropAttribute("designtop")]
		public string DesignTop
		{
			get { return _designTop; }
			set { _designTop = value; }
		}
		
		[ElementPropAttribute("designwidth")]
		public string DesignWidth
		{
			get { return _designWidth; }
			set { _designWidth = value; }
		}
		
		[ElementPropAttribute("designheight")]
		public string DesignHeight
		{
			get { return _designHeight; }
			set { _designHeight = value; }
		}

		[ElementPropAttribute("repeatdirection")]
		public string RepeatDirection
		{
			get { return _repeatDirection; }
			set { _repeatDirection = value; }
		}
		
		[ElementPropAttribute("repeatcount")]
		public string RepeatCount
		{
			get { return _repeatCount; }
			set { _repeatCount = value; }
		}
		
		[ElementPropAttribute("filledcontent", ExpandVariables = false)]
		public string FilledContent
		{
			get { return _filledContent; }
			set { _filledContent = value; }
		}

		[ElementPropAttribute("ifcondition", ExpandVariables = false)]
		public string IfCondition
		{
			get { return _ifCondition; }
			set {_ifCondition = StringUtils.ConvertEmptyToNull(value); }
		}

		[ElementPropAttribute("rowsdeleted")]
		public string RowsDeleted
		{
			get { return _rowsDeleted; }
			set { _rowsDeleted = value; }
		}

		[ElementPropAttribute("rowsinserted")]
		public string RowsInserted
		{
			get { return _rowsInserted; }
			set { _rowsInserted = value; }
		}

		[ElementPropAttribute("colsdeleted")]
		public string ColsDeleted
		{
			get { return _colsDeleted; }
			set { _colsDeleted = value; }
		}

		[ElementPropAttribute("colsinserted")]
		public string ColsInserted
		{
			get { return _colsInserted; }
			set { _colsInserted = value; }
		}

		[ElementPropAttribute("datatype")]
		public string DataType
		{
			get { return _dataType; }
			set { _dataType = value; }
		}

		public Aspose.Excel.Cell CurrentCell
		{
			get { return _cell; }
			set { _cell = value; }
		}

		/// <summary>
		/// The band's own work needs the sheet made current by the enclosing sheet or excel task.
		/// Without one, only the children run.
		/// </summary>
		protected override void ExecuteTask()
		{
			Worksheet ws = this.ParentExcel.CurrentSheet;

			if (ws != null)
			{
				// A value of -1000 in any of Left, Top, Width or Height makes the band skip its
				// own work and only run its children.
				if (this.Left == -1000 || this.Width == -1000)
				{
					base.ExecuteTask();
					return;
				}

				if (this.Top == -1000 || this.Height == -1000)
				{
					base.ExecuteTask();
					return;
				}
				Range range;
				// Without a condition, one fresh style covers the whole range. Band styles are
				// applied first, and if SetStyles returns false the parent sheet's styles are used
				// instead.
				if (this.IfCondition == null || this.IfCondition.Trim().Length == 0)
				{
					range = ws.Cells.CreateRange(this.Top, (byte)this.Left, this.Height, this.Width);

					if (range != null)
					{
						int iStyle = this.ParentExcel.CurrentExcel.Styles.Add();
						Style style = this.ParentExcel.CurrentExcel.Styles[iStyle];
						range.Style = style;
						Style = style;
						logger.Debug(string.Format(CultureInfo.InvariantCulture, "SetStyles for {0}", "band"));
						if (!this.SetStyles(range.Style, this.Styles))
						{
							logger.Debug(string.Format(CultureInfo.InvariantCulture, "Set default Styles for {0}", "band"));
							this.SetStyles(range.Style, this.ParentSheet.Styles);
						}
						logger.Debug(string.Format(CultureInfo.InvariantCulture, "Change the format style inside the report band - {0}", this.ID));
					}
				}
				// Both bounds are re-read on every pass, so changes to Height and Width below
				// lengthen or shorten the walk.
				bool bFitCondition = false;
				for (int c = this.Left; c < this.Left + this.Width; c++)
				{
					for (int r = this.Top; r < this.Top + this.Height; r++)
					{
						CurrentCell = ws.Cells[r, (byte)c];
						bFitCondition = false;
						if (this.IfCondition != null && this.IfCondition.Trim().Length != 0)
						{
							// The condition is expanded for each cell and must come out as "True"
							// or "False" in any case. Any other text makes Convert.ToBoolean
							// throw.
							if (Convert.ToBoolean(this.Report.Variables.ExpandVariables(this.IfCondition, this.Location), CultureInfo.InvariantCulture))
							{
								logger.Debug(string.Format(CultureInfo.InvariantCulture, "The condition result is true - {0}- {1}:{2}", this.ID, c, r));
								bFitCondition = true;
							}
						}
						else
						{
							bFitCondition = true;							
						}

						if (!bFitCondition)
						{
						    continue;
						}
						// Conditional bands style each matching cell on its own, with the same
						// fallback to the sheet styles as above.
						if (this.IfCondition != null && this.IfCondition.Trim().Length != 0 && CurrentCell!=null)
						{
							int iStyle = this.ParentExcel.CurrentExcel.Styles.Add();
							Style _style = this.ParentExcel.CurrentExcel.Styles[iStyle];
							CurrentCell.Style = _style;
							if (!this.SetStyles(CurrentCell.Style, this.Styles))
							  this.SetStyles(CurrentCell.Style, this.ParentSheet.Styles);
						}

						// The rows go just below r, and r skips past them. For example, with
						// Top=2, Height=3 and RowsInserted "2", visiting r=2 inserts rows 3 and 4,
						// sets r to 4 and Height to 5, and the walk then continues at row 5 up to
						// row 6.
						if (this.RowsInserted != null && this.RowsInserted.Trim().Length != 0 && this.RowsInserted != "N/A-N/A-N/A")
						{
							if (r <= this.Height)
							{
								ws.Cells.InsertRows(r + 1, int.Parse(RowsInserted));
								r += int.Parse(RowsInserted);
								this.Height += int.Parse(RowsInserted);
							}
						}
						// Deletes row r once per count. Each deletion pulls later rows up and
						// shrinks Height by one.
						if (this.RowsDeleted != null && this.RowsDeleted.Trim().Length != 0 && this.RowsDeleted != "N/A-N/A-N/A")
						{
							for (int i = 0; i < int.Parse(RowsDeleted); i++)
							{
								ws.Cells.DeleteRow(r);
								this.Height -= 1;							
							}
						}

						// Only acts on the band's last row, so the column of cells is finished
						// before columns are added. Each insertion goes right of c and moves c
						// onto the new column.
						if (this.ColsInserted != null && this.ColsInserted.Trim().Length != 0 && this.ColsInserted != "N/A-N/A-N/A" && r >= this.Top + this.Height - 1)
						{
							for (int i = 0; i < int.Parse(ColsInserted); i++)
							if (c <= this.Width)
							{
								ws.Cells.InsertColumn((byte)(c + 1));
								c = c + 1;
								this.Width += 1;
							}
						}

						// Also only on the last row. It deletes column c once per count and
						// shrinks Width by one each time, so later columns shift left into c.
						if (this.ColsDeleted != null && this.ColsDeleted.Trim().Length != 0 && this.ColsDeleted != "N/A-N/A-N/A" && r >= this.Top + this.Height - 1)
						{							
							for (int i = 0; i < int.Parse(ColsDeleted); i++)
							{	
								ws.Cells.DeleteColumn((byte)c);
								this.Width -= 1;
							}
						}						

						// Content is expanded per cell. If it starts with the four characters
						// ${'=, the expanded text is set as a formula. Otherwise it is parsed as
						// an invariant-culture double when DataType is "number", and stored as
						// text in every other case.
						if (this.FilledContent != null && this.FilledContent.Trim().Length != 0 && this.FilledContent != "N/A-N/A-N/A")
						{
							if (this.FilledContent.Length > 4 && this.FilledContent.Substring(0, 4) == "${'=")
								CurrentCell.Formula = this.Report.Variables.ExpandVariables(this.FilledContent, this.Location);
							else
							if (this.DataType == "number")
								CurrentCell.PutValue(double.Parse(this.Report.Variables.ExpandVariables(this.FilledContent, this.Location), CultureInfo.InvariantCulture));
							else
							    CurrentCell.PutValue(this.Report.Variables.ExpandVariables(this.FilledContent, this.Location));
							logger.Debug(string.Format(CultureInfo.InvariantCulture, "Fill the contents inside the report band -  {0}", this.ID));
						}
					}
				}
			}

			// Children run after the band is filled, so they see its styles and contents.
			base.ExecuteTask();
		}		
	}
}
