// Stand-in for the spreadsheet web grid control (Aspose.Excel.Web.ExcelWeb, not served): renders
// the active sheet as an HTML table (text boxes in EditMode), keeps the sheets in view state,
// takes edited cell texts back on postback, switches sheets and raises OnAfterSaveCommand for its
// Save command (postback argument "save").
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aspose.Excel.Web.Data;

namespace Aspose.Excel.Web
{
    public delegate void AfterCommand(object sender, CommandEventArgs e);

    public enum PresetStyle
    {
        Standard,
        Colorful1,
        Colorful2,
        Professional1,
        Professional2,
        Traditional1
    }

    [ToolboxData("<{0}:ExcelWeb runat=server></{0}:ExcelWeb>")]
    public class ExcelWeb : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private readonly WebWorksheets _sheets = new WebWorksheets();

        public event AfterCommand OnAfterSaveCommand;

        public ExcelWeb() : base(HtmlTextWriterTag.Div)
        {
        }

        public WebWorksheets WebWorksheets
        {
            get { return _sheets; }
        }

        public PresetStyle PresetStyle
        {
            get { object o = ViewState["PresetStyle"]; return o == null ? PresetStyle.Standard : (PresetStyle)o; }
            set { ViewState["PresetStyle"] = value; }
        }

        public bool EditMode
        {
            get { object o = ViewState["EditMode"]; return o != null && (bool)o; }
            set { ViewState["EditMode"] = value; }
        }

        public int ActiveSheetIndex
        {
            get { object o = ViewState["ActiveSheetIndex"]; return o == null ? 0 : (int)o; }
            set { ViewState["ActiveSheetIndex"] = value; }
        }

        /// <summary>Brings the view back in line with the sheets after they were changed.</summary>
        public void RefreshControl()
        {
            if (ActiveSheetIndex >= _sheets.Count)
            {
                ActiveSheetIndex = 0;
            }
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), _sheets.Save());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = savedState as Pair;
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state.First);
            if (state.Second != null)
            {
                _sheets.Load((object[])state.Second);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Page.RegisterRequiresPostBack(this);
                Page.ClientScript.GetPostBackEventReference(this, string.Empty);
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == "save")
            {
                AfterCommand handler = OnAfterSaveCommand;
                if (handler != null)
                {
                    handler(this, new CommandEventArgs("Save", null));
                }
            }
            else if (eventArgument != null && eventArgument.StartsWith("sheet:", StringComparison.Ordinal))
            {
                ActiveSheetIndex = int.Parse(eventArgument.Substring(6), CultureInfo.InvariantCulture);
                RefreshControl();
            }
        }

        /// <summary>In EditMode, takes the posted text of each cell box back into the active sheet.</summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (!EditMode || ActiveSheetIndex >= _sheets.Count)
            {
                return false;
            }
            string prefix = UniqueID + "$c";
            WebCells cells = _sheets[ActiveSheetIndex].Cells;
            foreach (string key in postCollection.AllKeys)
            {
                if (key == null || !key.StartsWith(prefix, StringComparison.Ordinal)) continue;
                string[] rc = key.Substring(prefix.Length).Split('_');
                int row, column;
                if (rc.Length == 2 && int.TryParse(rc[0], out row) && int.TryParse(rc[1], out column))
                {
                    cells[row, column].StringValue = postCollection[key];
                }
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        private string PostBackLink(string argument)
        {
            return Page != null ? Page.ClientScript.GetPostBackClientHyperlink(this, argument, true) : "#";
        }

        private void Preset(out Color header, out Color grid)
        {
            switch (PresetStyle)
            {
                case PresetStyle.Colorful1: header = Color.FromArgb(0x99, 0xCC, 0xFF); grid = Color.FromArgb(0x33, 0x66, 0x99); break;
                case PresetStyle.Colorful2: header = Color.FromArgb(0xFF, 0xCC, 0x99); grid = Color.FromArgb(0x99, 0x66, 0x33); break;
                case PresetStyle.Professional1: header = Color.FromArgb(0x80, 0x80, 0x80); grid = Color.Black; break;
                case PresetStyle.Professional2: header = Color.FromArgb(0x33, 0x33, 0x66); grid = Color.FromArgb(0x33, 0x33, 0x66); break;
                case PresetStyle.Traditional1: header = Color.FromArgb(0xF5, 0xF5, 0xDC); grid = Color.FromArgb(0x80, 0x80, 0x00); break;
                default: header = Color.FromArgb(0xE0, 0xE0, 0xE0); grid = Color.Silver; break;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"excelweb-toolbar\"><a href=\"" + HttpUtility.HtmlAttributeEncode(PostBackLink("save")) + "\">Save</a>");
            for (int i = 0; i < _sheets.Count; i++)
            {
                writer.Write(" | <a href=\"" + HttpUtility.HtmlAttributeEncode(PostBackLink("sheet:" + i.ToString(CultureInfo.InvariantCulture))) + "\">"
                    + (i == ActiveSheetIndex ? "<b>" : string.Empty) + HttpUtility.HtmlEncode(_sheets[i].Name) + (i == ActiveSheetIndex ? "</b>" : string.Empty) + "</a>");
            }
            writer.Write("</div>");
            if (_sheets.Count == 0 || ActiveSheetIndex >= _sheets.Count)
            {
                return;
            }
            Color header, grid;
            Preset(out header, out grid);
            WebCells cells = _sheets[ActiveSheetIndex].Cells;
            int rows = cells.MaxRow, columns = cells.MaxColumn;
            writer.Write("<table class=\"excelweb-sheet excelweb-" + PresetStyle + "\" style=\"border-collapse:collapse\"><tr><th style=\"background-color:" + ColorTranslator.ToHtml(header) + "\"></th>");
            for (int c = 0; c < columns; c++)
            {
                Unit width = cells.GetColumnWidth(c);
                writer.Write("<th style=\"background-color:" + ColorTranslator.ToHtml(header) + (width.IsEmpty ? string.Empty : ";width:" + width) + "\">" + ColumnName(c) + "</th>");
            }
            writer.Write("</tr>");
            for (int r = 0; r < rows; r++)
            {
                writer.Write("<tr><th style=\"background-color:" + ColorTranslator.ToHtml(header) + "\">" + (r + 1) + "</th>");
                for (int c = 0; c < columns; c++)
                {
                    WebCell cell = cells.Items.ContainsKey(WebCells.Key(r, c)) ? cells[r, c] : null;
                    writer.Write("<td style=\"border:1px solid " + ColorTranslator.ToHtml(grid) + (cell == null ? string.Empty : CellCss(cell.Style)) + "\">");
                    string text = cell == null ? string.Empty : cell.StringValue;
                    if (EditMode)
                    {
                        writer.Write("<input type=\"text\" name=\"" + UniqueID + "$c" + r + "_" + c + "\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" />");
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(text));
                    }
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }

        private static string CellCss(TableItemStyle style)
        {
            string css = string.Empty;
            if (style.Font.Bold) css += ";font-weight:bold";
            if (!style.ForeColor.IsEmpty) css += ";color:" + ColorTranslator.ToHtml(style.ForeColor);
            if (!style.BackColor.IsEmpty) css += ";background-color:" + ColorTranslator.ToHtml(style.BackColor);
            if (style.HorizontalAlign != HorizontalAlign.NotSet) css += ";text-align:" + style.HorizontalAlign.ToString().ToLowerInvariant();
            return css;
        }

        private static string ColumnName(int column)
        {
            string name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }
}
