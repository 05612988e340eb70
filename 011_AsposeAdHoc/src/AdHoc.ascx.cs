/*
 * Runs a three-page wizard over a DataTable in which the user picks output fields, builds filter
 * rules and chooses a sort order, then turns those choices into a filtered, sorted and
 * column-trimmed copy of the data. DataBind fills the field, filter and sort source lists from
 * aFlds and stores the table in Session under the control ID. The navigation handlers keep the
 * current page in ViewState under "_CurPage" and skip any page whose show flag is off. At the end
 * they raise Finish. Filter handlers keep the chosen operator button's ID in ViewState under
 * "_WhrSign" until a rule is added or reset. Most list changes end with UpdateSQLWindow.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Aspose.AdHoc
{
	public partial class AdHoc : WebControl, System.Web.UI.INamingContainer
	{
		/// <summary>
		/// Does nothing while dtSrc is null. A second bind clears every list first, so fields from
		/// an earlier source do not survive into the new one.
		/// </summary>
		public override void DataBind()
		{
			string sMachine = this.Page.Request.Url.Host;


			if (this.dtSrc != null)
			{
				LoadVars();
				// In disconnected mode the count display is switched off, and false is saved in
				// ViewState so it stays off on later postbacks.
				if (bDisData)
				{
					bShowCnt = false;
					this.ViewState[this.ID + "_ShowCnt"] = false;
					this.oCnt1.Visible = false;
				}
				if (bDataBound)
					ClearAll();
				bDataBound = true;
				this.ViewState[this.ID + "_DB"] = true;
				// BuildFieldArray must run before LoadFields, which iterates aFlds.
				BuildFieldArray();
				LoadFields();
				SetPaging();
				UpdateWhrCount();
				// LoadExportData checks this Session key and does nothing when it is missing, so
				// export only works after a bind.
				this.Page.Session[this.ID + "_dtSrc"] = this.dtSrc;
			}
		}

		/// <summary>
		/// When HttpContext.Current is null, the child controls are created directly instead of
		/// through EnsureChildControls.
		/// </summary>
		protected override void RenderContents(System.Web.UI.HtmlTextWriter writer)
		{
			if (System.Web.HttpContext.Current == null)
				CreateChildControls();
			else
				this.EnsureChildControls();
			base.RenderContents(writer);
		}

		private void AdHoc_Load(object sender, System.EventArgs e)
		{
			bVarLoad = false;
		}

		/// <summary>
		/// Hides the whole control and raises Canceled only if something is subscribed.
		/// </summary>
		private void cmdCncl_Click(object sender, System.EventArgs e)
		{
			LoadVars();
			this.Visible = false;
			if (this.Canceled != null)
				this.Canceled();
		}

		/// <summary>
		/// Back button. From page 2 it always returns to page 1. From page 3 it returns to page 2
		/// when filters are shown, and otherwise skips straight to page 1.
		/// </summary>
		private void cmdNav1_Click(object sender, System.EventArgs e)
		{
			LoadVars();

			nCurPage = Microsoft.VisualBasic.CompilerServices.IntegerType.FromObject(this.ViewState[this.ID + "_CurPage"]);
            if (nCurPage == 2)
            {
                this.oPnl1.Visible = true;
                this.oPnl2.Visible = false;
                this.oPnl3.Visible = false;
                this.oNav1.Enabled = false;
                this.oNav2.Enabled = true;
                this.oNav2.Text = AssemblyResourceManager.GetString("Next", CultureInfo);
                this.oNavLable1.Text = AssemblyResourceManager.GetString("Select_Fields", CultureInfo);
                nCurPage = 1;
                this.ViewState[this.ID + "_CurPage"] = nCurPage;
            }
            else if (nCurPage == 3)
            {
                if (bShowWhr)
                {
                    this.oPnl1.Visible = false;
                    this.oPnl2.Visible = true;
                    this.oPnl3.Visible = false;
                    // On the filter page, Back stays enabled only when the field-selection page is
                    // part of the wizard.
                    this.oNav1.Enabled = bShowSel;
                    this.oNavLable1.Text = AssemblyResourceManager.GetString("Add_Filters", CultureInfo);
                    nCurPage = 2;
                    this.ViewState[this.ID + "_CurPage"] = nCurPage;
                }
                else
                {
                    this.oPnl1.Visible = true;
                    this.oPnl2.Visible = false;
                    this.oPnl3.Visible = false;
                    this.oNav1.Enabled = false;
                    this.oNavLable1.Text = AssemblyResourceManager.GetString("Select_Fields", CultureInfo);
                    nCurPage = 1;
                    this.ViewState[this.ID + "_CurPage"] = nCurPage;
                }
                this.oNav2.Enabled = true;
                this.oNav2.Text = AssemblyResourceManager.GetString("Next", CultureInfo);
            }
            // Raised after every Back click, including one made on page 1 where nothing changed.
            if (this.PageChanged != null)
				this.PageChanged();
		}
		/// <summary>
		/// Next/Finish button. Page 1 needs at least one chosen field in oLst2. The next page is
		/// picked from bShowWhr, then bShowOrd. For example, with filters hidden and sorting shown,
		/// page 1 goes to page 3 and the button reads Finish.
		/// </summary>
		private void cmdNav2_Click(object sender, System.EventArgs e)
		{
			System.Web.UI.Page oPage;

			LoadVars();

			nCurPage = Microsoft.VisualBasic.CompilerServices.IntegerType.FromObject(this.ViewState[this.ID + "_CurPage"]);

			// The evaluation alert is only written out; navigation continues after it.
			if (License.IsEval())
			{
				oPage = this.Page;
				this.WriteJava(ref oPage, "alert('Aspose.Report.AdHoc Evaluation Verson');", "LicenseError");
				this.Page = oPage;
			}

			if (nCurPage == 1)
			{
				if (this.oLst2.Items.Count > 0)
				{
					if (bShowWhr)
					{
						this.oPnl1.Visible = false;
						this.oPnl2.Visible = true;
						this.oPnl3.Visible = false;
						this.oNav1.Enabled = true;
						this.oNav2.Enabled = true;
						// The button reads Next only when a sorting page follows the filter page;
						// otherwise it reads Finish.
						this.oNav2.Text = Microsoft.VisualBasic.CompilerServices.StringType.FromObject(Interaction.IIf(bShowOrd, AssemblyResourceManager.GetString("Next", CultureInfo), AssemblyResourceManager.GetString("Finish", CultureInfo)));
						this.oNavLable1.Text = AssemblyResourceManager.GetString("Add_Filters", CultureInfo);
						nCurPage = 2;
						this.ViewState[this.ID + "_CurPage"] = nCurPage;
						if (this.PageChanged != null)
							this.PageChanged();
					}
					else if (bShowOrd)
					{
						this.oPnl1.Visible = false;
						this.oPnl2.Visible = false;
						this.oPnl3.Visible = true;
						this.oNav1.Enabled = true;
						this.oNav2.Enabled = true;
						this.oNav2.Text = AssemblyResourceManager.GetString("Finish", CultureInfo);
						this.oNavLable1.Text = AssemblyResourceManager.GetString("Determine_Sorting", CultureInfo);
						nCurPage = 3;
						this.ViewState[this.ID + "_CurPage"] = nCurPage;
						if (this.PageChanged != null)
							this.PageChanged();
					}
					else
					{
						// With no later page enabled, Finish is raised from page 1 and the panels
						// stay as they are.
						if (this.Finish != null)
							this.Finish();
					}
				}
				else
				{
					oPage = this.Page;
                    this.WriteJava(ref oPage, string.Format("alert('{0}');", AssemblyResourceManager.GetString("At_least_one_field_must_be_selected", CultureInfo)), "UserError");
					this.Page = oPage;
				}
			}
			else if (nCurPage == 2)
			{
				if (bShowOrd)
				{
					this.oPnl1.Visible = false;
					this.oPnl2.Visible = false;
					this.oPnl3.Visible = true;
					this.oNav1.Enabled = true;
					this.oNav2.Enabled = true;
					this.oNav2.Text = AssemblyResourceManager.GetString("Finish", CultureInfo);
					this.oNavLable1.Text = AssemblyResourceManager.GetString("Determine_Sorting", CultureInfo);
					nCurPage = 3;
					this.ViewState[this.ID + "_CurPage"] = nCurPage;
					if (this.PageChanged != null)
						this.PageChanged();
				}
				else
				{
					if (this.Finish != null)
						this.Finish();
				}
			}
			else if (nCurPage == 3)
			{
				if (this.Finish != null)
					this.Finish();
			}
		}
		/// <summary>
		/// Moves the selected field from the available list oLst1 to the chosen list oLst2.
		/// </summary>
		private void cmdSel1_Click(object sender, System.EventArgs e)
		{
			this.ListMove(ref this.oLst1, ref this.oLst2);
			UpdateSQLWindow();
		}
		private void cmdSel2_Click(object sender, System.EventArgs e)
		{
			this.ListMoveAll(ref this.oLst1, ref this.oLst2);
			UpdateSQLWindow();
		}
		private void cmdSel3_Click(object sender, System.EventArgs e)
		{
			int nIdx = 0;
			ListControl oLst;

			// Items returned to oLst1 are re-sorted, and the index taken before sorting is
			// restored. The same position stays selected, not necessarily the same item.
			this.ListMove(ref this.oLst2, ref this.oLst1);
			nIdx = this.oLst1.SelectedIndex;
			oLst = this.oLst1;
			this.SortListBox(ref oLst, false, true);
			this.oLst1 = (ListBox)oLst;
			this.oLst1.SelectedIndex = nIdx;
			UpdateSQLWindow();
		}
		private void cmdSel4_Click(object sender, System.EventArgs e)
		{
			int nIdx = 0;
			ListControl oLst;

			this.ListMoveAll(ref this.oLst2, ref this.oLst1);
			nIdx = this.oLst1.SelectedIndex;
			oLst = this.oLst1;
			this.SortListBox(ref oLst, false, true);
			this.oLst1 = (ListBox)oLst;
			this.oLst1.SelectedIndex = nIdx;
			UpdateSQLWindow();
		}

		private void cmdSel5_Click(object sender, System.EventArgs e)
		{
			// The flag chooses the direction in which ListPos moves items in oLst2. The order of
			// oLst2 later sets the output column order in LoadExportData.
			this.ListPos(ref this.oLst2, true);
			UpdateSQLWindow();
		}
		private void cmdSel6_Click(object sender, System.EventArgs e)
		{
			this.ListPosAll(ref this.oLst2, true);
			UpdateSQLWindow();
		}
		private void cmdSel7_Click(object sender, System.EventArgs e)
		{
			this.ListPos(ref this.oLst2, false);
			UpdateSQLWindow();
		}
		private void cmdSel8_Click(object sender, System.EventArgs e)
		{
			this.ListPosAll(ref this.oLst2, false);
			UpdateSQLWindow();
		}

		private void cmdLicense_Click(object sender, System.EventArgs e)
		{
			// Passing false lets the request finish instead of ending the response at once.
			this.Page.Response.Redirect("http://www.vendor.example/purchase", false);
		}

		/// <summary>
		/// oLst5 holds the available sort fields and oLst6 holds the chosen sort order.
		/// </summary>
		private void cmdSrt1_Click(object sender, System.EventArgs e)
		{
			this.ListMove(ref this.oLst5, ref this.oLst6);
			UpdateSQLWindow();
		}
		private void cmdSrt2_Click(object sender, System.EventArgs e)
		{
			this.ListMoveAll(ref this.oLst5, ref this.oLst6);
			UpdateSQLWindow();
		}
		private void cmdSrt3_Click(object sender, System.EventArgs e)
		{
			int nIdx = 0;
			ListControl oLst;

			// The " DESC" suffix and flag are handed to ListMove for items going back to oLst5,
			// which is then re-sorted like the field list.
			ListMove(ref this.oLst6, ref this.oLst5, " DESC", true);
			nIdx = this.oLst5.SelectedIndex;
			oLst = this.oLst5;
			this.SortListBox(ref oLst, false, true);
			this.oLst5 = (ListBox)oLst;
			this.oLst5.SelectedIndex = nIdx;
			UpdateSQLWindow();
		}
		private void cmdSrt4_Click(object sender, System.EventArgs e)
		{
			int nIdx = 0;
			ListControl oLst;

			ListMoveAll(ref this.oLst6, ref this.oLst5, " DESC", true);
			nIdx = this.oLst5.SelectedIndex;
			oLst = this.oLst5;
			this.SortListBox(ref oLst, false, true);
			this.oLst5 = (ListBox)oLst;
			this.oLst5.SelectedIndex = nIdx;
			UpdateSQLWindow();
		}

		private void cmdSrt5_Click(object sender, System.EventArgs e)
		{
			this.ListPos(ref this.oLst6, true);
			UpdateSQLWindow();
		}
		private void cmdSrt6_Click(object sender, System.EventArgs e)
		{
			this.ListPosAll(ref this.oLst6, true);
			UpdateSQLWindow();
		}
		private void cmdSrt7_Click(object sender, System.EventArgs e)
		{
			this.ListPos(ref this.oLst6, false);
			UpdateSQLWindow();
		}
		private void cmdSrt8_Click(object sender, System.EventArgs e)
		{
			this.ListPosAll(ref this.oLst6, false);
			UpdateSQLWindow();
		}
		/// <summary>
		/// Removes a trailing " DESC" from the selected sort entry, so "Name DESC" becomes "Name".
		/// The comparison is binary, so it is case-sensitive. Nothing changes when no entry is
		/// selected or the suffix is absent.
		/// </summary>
		private void cmdSrt9_Click(object sender, System.EventArgs e)
		{
			string sTxt = "";

			if (this.oLst6.SelectedIndex >= 0)
			{
				sTxt = this.oLst6.SelectedItem.Text;
				if (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Strings.Right(sTxt, 5), " DESC", false) == 0)
				{
					this.oLst6.SelectedItem.Text = Strings.Left(sTxt, checked(sTxt.Length - 5));
					UpdateSQLWindow();
				}
			}
		}
		/// <summary>
		/// Appends " DESC" only when it is not already there, so repeated clicks never double the
		/// suffix.
		/// </summary>
		private void cmdSrt10_Click(object sender, System.EventArgs e)
		{
			string sTxt = "";

			if (this.oLst6.SelectedIndex >= 0)
			{
				sTxt = this.oLst6.SelectedItem.Text;
				if (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Strings.Right(sTxt, 5), " DESC", false) != 0)
				{
					this.oLst6.SelectedItem.Text = sTxt + " DESC";
					UpdateSQLWindow();
				}
			}
		}

		/// <summary>
		/// Stores the clicked operator button's ID as the pending operator. oOpt1 is enabled only
		/// when the ID contains none of "like", "between" or "null". BuildWhrRule(true) then
		/// refreshes the rule preview, and SetWhrFields shows the matching value inputs.
		/// </summary>
		private void cmdWhr1_Click(object sender, System.EventArgs e)
		{

			Button oBtn = (Button)sender;

			this.ViewState[this.ID + "_WhrSign"] = oBtn.ID;

			if (oBtn.ID.IndexOf("like") < 0 & oBtn.ID.IndexOf("between") < 0 & oBtn.ID.IndexOf("null") < 0)
				this.oOpt1.Enabled = true;
			else
			{
				this.oOpt1.Enabled = false;
			}
			oBtn = null;

			BuildWhrRule(true);
			SetWhrFields();

		}
		/// <summary>
		/// Adds a filter rule. It needs a pending operator, and shows "Rule_incomplete" otherwise.
		/// The rule text is BuildWhrRule(false) plus a space plus the value. An identical rule text
		/// is rejected with an alert.
		/// </summary>
		private void cmdWhr2_Click(object sender, System.EventArgs e)
		{
			string sOp = "";
			string sFilter = "";
			bool bIsNull = false;
			System.Web.UI.Page oPage;

			if (this.ViewState[this.ID + "_WhrSign"] != null)
			{

				// A null-type operator is recognised from the localized "null" word in the preview
				// label. A match at index 0 does not count. In that case no value is required.
				bIsNull = this.oLbl5.Text.IndexOf(AssemblyResourceManager.GetString("null", CultureInfo)) > 0;
				if (bIsNull)
					sOp = "";
				else
				{
					sOp = GetWhrValue();
				}

				// Passes for a non-empty value, or for an empty value with a null operator. When
				// GetWhrValue returns an empty string for a normal operator, the click does
				// nothing and shows no message.
				if ((((sOp) != null) && sOp.Length > 0) || (((sOp) != null) && (sOp.Length == 0) && bIsNull))
				{
					sFilter = BuildWhrRule(false);
					sFilter = sFilter + " " + sOp;
					if (this.oLst4.Items.FindByText(sFilter) != null)
					{
						oPage = this.Page;
						this.WriteJava(ref oPage, string.Format("alert('{0}');", AssemblyResourceManager.GetString("Rule_added", CultureInfo)), "UserError");
						this.Page = oPage;
					}
					else
					{
						this.oLst4.Items.Add(sFilter);
						UpdateSQLWindow();
						UpdateWhrCount();
						this.ViewState.Remove(this.ID + "_WhrSign");
						// After a successful add, the pending operator and all value inputs are
						// reset, as cmdWhr3_Click does.
						this.oDDL1.Items.Clear();
						this.oDDL1.Visible = false;
						this.oLbl4.Visible = false;
						this.oTxt1.Text = "";
						this.oTxt1.Visible = false;
						this.oTxt2.Text = "";
						this.oTxt2.Visible = false;
						this.oOpt1.SelectedIndex = 0;
						this.oOpt1.Enabled = false;
						BuildWhrRule(true);
						// The selection is cleared before the new rule is selected, so only that
						// rule ends up selected.
						this.oLst4.SelectedIndex = -1;
						this.oLst4.Items.FindByText(sFilter).Selected = true;
					}
				}
			}
			else
			{
				oPage = this.Page;
				this.WriteJava(ref oPage, string.Format("alert('{0}');", AssemblyResourceManager.GetString("Rule_incomplete", CultureInfo)), "UserError");
				this.Page = oPage;
			}
		}
		/// <summary>
		/// Drops the pending operator and value inputs without adding a rule.
		/// </summary>
		private void cmdWhr3_Click(object sender, System.EventArgs e)
		{

			this.ViewState.Remove(this.ID + "_WhrSign");
			this.oDDL1.Items.Clear();
			this.oDDL1.Visible = false;
			this.oLbl4.Visible = false;
			this.oTxt1.Text = "";
			this.oTxt1.Visible = false;
			this.oTxt2.Text = "";
			this.oTxt2.Visible = false;
			this.oOpt1.SelectedIndex = 0;
			this.oOpt1.Enabled = false;
			BuildWhrRule(true);

		}
		/// <summary>
		/// Removes the selected rule. It then selects the first remaining rule so that a following
		/// removal has a target, and alerts when nothing is selected.
		/// </summary>
		private void cmdWhr4_Click(object sender, System.EventArgs e)
		{
			System.Web.UI.Page oPage;

			if (this.oLst4.SelectedIndex >= 0)
			{
				this.oLst4.Items.Remove(this.oLst4.SelectedItem);
				UpdateSQLWindow();
				UpdateWhrCount();
				if (this.oLst4.Items.Count > 0)
					this.oLst4.SelectedIndex = 0;
			}
			else
			{
				oPage = this.Page;
				this.WriteJava(ref oPage, string.Format("alert('{0}');", AssemblyResourceManager.GetString("No_rule", CultureInfo)), "UserError");
				this.Page = oPage;
			}
		}

		/// <summary>
		/// Picking another field in the filter list abandons any half-built rule, using the same
		/// reset as cmdWhr3_Click.
		/// </summary>
		private void lstWhr1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			this.ViewState.Remove(this.ID + "_WhrSign");
			this.oDDL1.Items.Clear();
			this.oDDL1.Visible = false;
			this.oLbl4.Visible = false;
			this.oTxt1.Text = "";
			this.oTxt1.Visible = false;
			this.oTxt2.Text = "";
			this.oTxt2.Visible = false;
			this.oOpt1.SelectedIndex = 0;
			this.oOpt1.Enabled = false;
			BuildWhrRule(true);

		}

		private void optWhr1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			BuildWhrRule(true);
			SetWhrFields();

		}

		/// <summary>
		/// Empties all six lists and drops the stored "_Flds" and pending-operator entries. It also
		/// restores the filter label and reapplies paging; DataBind calls it before rebuilding.
		/// </summary>
		private void ClearAll()
		{

			this.oLst1.Items.Clear();
			this.oLst2.Items.Clear();
			this.oLst3.Items.Clear();
			this.oLst4.Items.Clear();
			this.oLst5.Items.Clear();
			this.oLst6.Items.Clear();

			this.ViewState.Remove(this.ID + "_Flds");

			this.ViewState.Remove(this.ID + "_WhrSign");
			this.oDDL1.Items.Clear();
			this.oDDL1.Visible = false;
			this.oLbl4.Visible = false;
			this.oTxt1.Text = "";
			this.oTxt1.Visible = false;
			this.oTxt2.Text = "";
			this.oTxt2.Visible = false;
			this.oOpt1.SelectedIndex = 0;
			this.oOpt1.Enabled = false;
			this.oLbl5.Text = "&nbsp;" + AssemblyResourceManager.GetString("Filter_where", CultureInfo);

			SetPaging();

		}

		/// <summary>
		/// For any host other than localhost and the two listed names, bForceEval makes the result
		/// true whatever the license says. For those hosts the result equals License.IsEval(). Only
		/// the latter two names are lowercased before comparison.
		/// </summary>
		private bool DemoMode()
		{

			bool bForceEval = true;
			bool bForceRuntime = false;
			string sMachine = "";

			sMachine = this.Page.Request.Url.Host;
			if ((Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(sMachine, "localhost", false) != 0) & (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Strings.LCase(sMachine), "www.vendor.example", false) != 0) & (Microsoft.VisualBasic.CompilerServices.StringType.StrCmp(Strings.LCase(sMachine), "vendor.example", false) != 0))
				return bForceEval | License.IsEval();
			else
			{
				return bForceRuntime | License.IsEval();
			}
		}

		/// <summary>
		/// Applies the current rules to the table's DefaultView just long enough to count the rows.
		/// It then clears RowFilter so the shared view is left unfiltered. Any exception, such as
		/// an invalid filter expression, yields 0.
		/// </summary>
		private long GetWhereMatchCount()
		{
			long functionReturnValue = 0;
			try
			{
				string sFlt;
				sFlt = CvtWhrRulesToWhrStr(true, false);

				System.Data.DataView oDV = dtSrc.DefaultView;
				oDV.RowFilter = sFlt;
				functionReturnValue = oDV.Count;
				oDV.RowFilter = "";
				oDV = null;
			}
			catch (Exception)
			{
				functionReturnValue = 0;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Builds the export objects. dvFlt is the table's DefaultView, filtered and sorted by the
		/// current rules. A DataSet copy is made when nOpt is above 1 or field selection is shown.
		/// Disconnected mode throws before anything is done.
		/// </summary>
		private void LoadExportData(int nOpt)
		{
			if (bDisData)
				throw new Exception("Filtered data objects can not be used when a disconnected data source is used.  Please refer to the DisconnectedData property.");

			if (this.Page.Session[this.ID + "_dtSrc"] != null)
			{
				System.Collections.ArrayList FldChg = new System.Collections.ArrayList();

				LoadVars();

				dvFlt = dtSrc.DefaultView;

				bool bMatch;
				int i;
				int j;
				string sFld;
				string sArg;
				string sSrt = BuildOrd();

				sArg = CvtWhrRulesToWhrStr(false, false);

				dvFlt.RowFilter = sArg;
				dvFlt.Sort = sSrt;

				if (nOpt > 1 | bShowSel)
				{
					dsFlt = DataViewToDataSet(dvFlt);
					dtFlt = dsFlt.Tables[0];
				}

				// dtFlt was assigned above, because bShowSel alone already satisfies that block's
				// condition.
				if (bShowSel)
				{
					//remove unselected columns
					for (i = 0; i <= checked(dtFlt.Columns.Count - 1); i++)
					{
						bMatch = false;
						sFld = dtFlt.Columns[i].ColumnName;
						for (j = 0; j <= checked(this.oLst2.Items.Count - 1); j++)
						{
							if (Microsoft.VisualBasic.CompilerServices.ObjectType.ObjTst(GetKeyVal(this.oLst2.Items[j].Value, KeyValType.FIELD_NAME), sFld, false) == 0)
							{
								bMatch = true;
								break;
							}
						}
						if (!bMatch)
							FldChg.Add(sFld);
					}
					// Columns are removed only after the scan, because removing them inside the
					// first loop would shift the indices being iterated.
					for (i = 0; i <= checked(FldChg.Count - 1); i++)
					{
						dtFlt.Columns.Remove(Microsoft.VisualBasic.CompilerServices.StringType.FromObject(FldChg[i]));
					}
					System.Data.DataTable tmpTbl = new System.Data.DataTable();
					System.Data.DataColumn oCol;
					System.Data.DataColumn tmpCol;
					bool bReorder = false;
					for (j = 0; j <= checked(this.oLst2.Items.Count - 1); j++)
					{
						sFld = Microsoft.VisualBasic.CompilerServices.StringType.FromObject(GetKeyVal(this.oLst2.Items[j].Value, KeyValType.FIELD_NAME));
						tmpCol = dtFlt.Columns[sFld];
						// bReorder becomes true once any chosen field's ordinal differs from its
						// position in oLst2. For example, with the table columns A at 0 and B at 1
						// and the chosen order B, A, B at j=0 has ordinal 1.
						if (!(bReorder) & (tmpCol.Ordinal != j))
							bReorder = true;

						// Copies only the column definitions in oLst2 order; rows are imported
						// below only when a reorder is needed.
						oCol = new System.Data.DataColumn(tmpCol.ColumnName, tmpCol.DataType, tmpCol.Expression, tmpCol.ColumnMapping);
						tmpTbl.Columns.Add(oCol);
					}
					// When the order already matches, tmpTbl is discarded and the trimmed dtFlt is
					// kept.
					if (bReorder)
					{
						for (i = 0; i <= checked(dtFlt.Rows.Count - 1); i++)
						{
							tmpTbl.ImportRow(dtFlt.Rows[i]);
						}
						dtFlt = tmpTbl;
					}
					dvFlt = dtFlt.DefaultView;
					// Replaces the DataSet's single table with the trimmed or reordered one.
					dsFlt.Tables.RemoveAt(0);
					dsFlt.Tables.Add(dtFlt);
				}
			}
		}
		/// <summary>
		/// Clears all six lists, then adds each visible field from aFlds to the source lists oLst1,
		/// oLst3 and oLst5. Each item shows the display name and carries the whole key string as
		/// its value, which GetKeyVal later parses. All three lists are then sorted, and oLst2,
		/// oLst4 and oLst6 start empty.
		/// </summary>
		private void LoadFields()
		{
			this.oLst1.Items.Clear();
			this.oLst2.Items.Clear();
			this.oLst3.Items.Clear();
			this.oLst4.Items.Clear();
			this.oLst5.Items.Clear();
			this.oLst6.Items.Clear();

			int i;
			string sNam;
			string sFld;
			ListControl oLst;
			for (i = 0; i <= checked(aFlds.Count - 1); i++)
			{
				sFld = Microsoft.VisualBasic.CompilerServices.StringType.FromObject(aFlds[i]);
				System.Diagnostics.Debug.WriteLine(sFld);
				if (Microsoft.VisualBasic.CompilerServices.BooleanType.FromObject(GetKeyVal(sFld, KeyValType.VISIBLE)))
				{
					sNam = Microsoft.VisualBasic.CompilerServices.StringType.FromObject(GetKeyVal(sFld, KeyValType.FIELD_DISP_NAME));
					this.oLst1.Items.Add(new ListItem(sNam, sFld));
					this.oLst3.Items.Add(new ListItem(sNam, sFld));
					this.oLst5.Items.Add(new ListItem(sNam, sFld));
				}
			}
			oLst = this.oLst1;
			this.SortListBox(ref oLst, false, true);
			this.oLst1 = (ListBox)oLst;
			oLst = null;
			oLst = this.oLst3;
			this.SortListBox(ref oLst, false, true);
			this.oLst3 = (ListBox)oLst;
			oLst = null;
			oLst = this.oLst5;
			this.SortListBox(ref oLst, false, true);
			this.oLst5 = (ListBox)oLst;
			oLst = null;
		}
	}
}
