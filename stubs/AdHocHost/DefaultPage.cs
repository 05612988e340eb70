// Stand-in host page for the query-wizard control Aspose.AdHoc.AdHoc (a short example doing the
// host's part): binds a table of orders to the wizard on the first request (and loads a saved
// statement given as ?sql=...), and when the user finishes the wizard shows the SQL it built, its
// readable filter and the matching rows.
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AdHocHost
{
    public class DefaultPage : Page
    {
        protected Aspose.AdHoc.AdHoc AdHoc1;
        protected Label Sql;
        protected Label Readable;
        protected GridView Result;

        /// <summary>The sample data the host hands to the wizard.</summary>
        public static DataTable Orders()
        {
            DataTable table = new DataTable("Orders");
            table.Columns.Add("OrderID", typeof(int));
            table.Columns.Add("Customer", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add(11077, "RATTC", 1255.60m);
            table.Rows.Add(11076, "BONAP", 792.75m);
            table.Rows.Add(11075, "RICSU", 498.10m);
            table.Rows.Add(11074, "SIMOB", 232.09m);
            return table;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            AdHoc1.Finish += AdHoc1_Finish;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack)
            {
                AdHoc1.TableName = "Orders";
                AdHoc1.DataSource = Orders();
                AdHoc1.DataBind();
                // A saved statement (?sql=...) is loaded into the wizard; a load error shows in place of the SQL.
                if (Request.QueryString["sql"] != null)
                    try { AdHoc1.ParseSQLStatement(Request.QueryString["sql"], true); }
                    catch (Exception ex) { Sql.Text = Server.HtmlEncode(ex.Message); }
            }
        }

        private void AdHoc1_Finish()
        {
            Sql.Text = Server.HtmlEncode(AdHoc1.FilteredSQL);
            Readable.Text = Server.HtmlEncode(AdHoc1.FilteredHumanReadableWhereStatement);
            Result.DataSource = AdHoc1.FilteredDataView;
            Result.DataBind();
        }
    }
}
