/*
 * Helper members of the ad hoc query control restore its settings from session and view state,
 * style and place child controls, run a three-step wizard (field selection, filters, sorting) and
 * turn the user's filter choices into text for a WHERE clause. LoadVars runs once per instance,
 * guarded by bVarLoad, and SetPaging, UpdateWhrCount, BuildWhrRule and GetWhrValue call it before
 * reading delimiters, flags or dtSrc. Every persisted setting is keyed by the control ID plus a
 * suffix, so two instances on one page keep separate state. SetPaging picks the first visible
 * step, while SetCurrentPage moves to a given step and raises PageChanged. GetWhrValue and
 * BuildWhrRule read the filter widgets and the "_WhrSign" view state entry to build the value text
 * and the readable rule label, and LoadExtValues fills the value list from an external reader when
 * data is disconnected.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Aspose.AdHoc
{
	public partial class AdHoc : WebControl, INamingContainer
	{
        /// <summary>
        /// Restores the source table from session and every setting from view state. When a setting
        /// is missing, it writes a default back into view state so the next postback reads the same
        /// value. Later calls in the same instance do nothing.
        /// </summary>
        private void LoadVars()
		{
            if (!bVarLoad)
			{
				// The flag is set before any loading, so a failure further down is not retried on
				// the next call.
				bVarLoad = true;
                try
                {
                    // Any exception from reading Session or from the cast is swallowed, and dtSrc
                    // keeps whatever value it already had.
                    if (Page.Session[ID +"_dtSrc"] != null) dtSrc = (DataTable) Page.Session[ID +"_dtSrc"];
                }
                catch
                {
                }

				// The field list is only restored here; no default is created when it is absent.
				if(ViewState[ID +"_Flds"] != null) aFlds = (ArrayList) ViewState[ID +"_Flds"];
                // Defaults are a single quote for date and string literals, a doubled quote as the
                // escape for an embedded string delimiter, "[]" for field names and '%' as the
                // LIKE wildcard.
                if (ViewState[ID + "_DtDlm"] != null) cDtDlm = Conversions.ToChar(ViewState[ID + "_DtDlm"]); else { cDtDlm = '\''; ViewState[ID + "_DtDlm"] = "'"; }
                if (ViewState[ID + "_StrDlm"] != null) cStrDlm = Conversions.ToChar(ViewState[ID + "_StrDlm"]); else { cStrDlm = '\''; ViewState[ID + "_StrDlm"] = "'"; }
                if (ViewState[ID + "_StrDlmEsc"] != null) cStrDlmEsc = Conversions.ToString(ViewState[ID + "_StrDlmEsc"]); else { cStrDlmEsc = "''"; ViewState[ID + "_StrDlmEsc"] = "''"; }
                if (ViewState[ID + "_FldDlm"] != null) sFldDlm = Conversions.ToString(ViewState[ID + "_FldDlm"]); else { sFldDlm = "[]"; ViewState[ID + "_FldDlm"] = "[]"; }
                if (ViewState[ID + "_WildCard"] != null) cWildCard = Conversions.ToChar(ViewState[ID + "_WildCard"]); else { cWildCard = '%'; ViewState[ID + "_WildCard"] = "%"; }
                // When the entry is absent, threshold keeps its current field value and that value
                // is stored for later postbacks.
                if (ViewState[ID + "_threshold"] != null) threshold = Conversions.ToInteger(ViewState[ID + "_threshold"]); else { ViewState[ID + "_threshold"] = threshold; }
                if (ViewState[ID + "_TblName"] != null) sTblName = Conversions.ToString(ViewState[ID + "_TblName"]); else { sTblName = "Temp"; ViewState[ID + "_TblName"] = "Temp"; }
                if (ViewState[ID + "_DB"] != null) bDataBound = Conversions.ToBoolean(ViewState[ID + "_DB"]); else { bDataBound = false; ViewState[ID + "_DB"] = false; }
                if (ViewState[ID + "_DynFlt"] != null) bDynFlt = Conversions.ToBoolean(ViewState[ID + "_DynFlt"]); else { bDynFlt = true; ViewState[ID + "_DynFlt"] = true; }
                if (ViewState[ID + "_AdvStrOpr"] != null) bAdvStrOpr = Conversions.ToBoolean(ViewState[ID + "_AdvStrOpr"]); else { bAdvStrOpr = false; ViewState[ID + "_AdvStrOpr"] = false; }
                // The default is the neutral "en" culture, and a separate equal instance is stored
                // in view state.
                if (ViewState[ID + "_culture"] != null) _culture = (System.Globalization.CultureInfo)ViewState[ID + "_culture"]; else { _culture = new System.Globalization.CultureInfo("en"); ViewState[ID + "_culture"] = new System.Globalization.CultureInfo("en"); }
                if (ViewState[ID + "_DisData"] != null) bDisData = Conversions.ToBoolean(ViewState[ID + "_DisData"]); else { bDisData = false; ViewState[ID + "_DisData"] = false; }
                if (ViewState[ID + "_ShowCancel"] != null) bShowCancel = Conversions.ToBoolean(ViewState[ID + "_ShowCancel"]); else { bShowCancel = false; ViewState[ID + "_ShowCancel"] = false; }
                if (ViewState[ID + "_ShowRuleOperators"] != null) bShowRuleOperators = Conversions.ToBoolean(ViewState[ID + "_ShowRuleOperators"]); else { bShowRuleOperators = false; ViewState[ID + "_ShowRuleOperators"] = false; }
                if (ViewState[ID + "_ShowCnt"] != null) bShowCnt = Conversions.ToBoolean(ViewState[ID + "_ShowCnt"]); else { bShowCnt = true; ViewState[ID + "_ShowCnt"] = true; }
                if (ViewState[ID + "_ShowOrd"] != null) bShowOrd = Conversions.ToBoolean(ViewState[ID + "_ShowOrd"]); else { bShowOrd = true; ViewState[ID + "_ShowOrd"] = true; }
                if (ViewState[ID + "_ShowSel"] != null) bShowSel = Conversions.ToBoolean(ViewState[ID + "_ShowSel"]); else { bShowSel = true; ViewState[ID + "_ShowSel"] = true; }
                if (ViewState[ID + "_ShowWhr"] != null) bShowWhr = Conversions.ToBoolean(ViewState[ID + "_ShowWhr"]); else { bShowWhr = true; ViewState[ID + "_ShowWhr"] = true; }

                // Splits the field delimiter setting into an opening and a closing character. "[]"
                // gives '[' and ']', a single '"' gives '"' for both, and an empty or all-blank
                // setting gives '\0' for both, which later code treats as "no delimiter".
                if (Operators.CompareString(Strings.Trim(sFldDlm), "", false) == 0)
				{
					cFldDlm1 = '\0';
					cFldDlm2 = '\0';
				}
				else
				{
					cFldDlm1 = Conversions.ToChar(Strings.Left(sFldDlm, 1));
					if (Strings.Len(sFldDlm) > 1) cFldDlm2 = Conversions.ToChar(Strings.Mid(sFldDlm, 2, 1)); else cFldDlm2 = cFldDlm1;
				}
			}
		}

        /// <summary>
        /// Applies Tahoma 11px text and absolute positioning at nLeft/nTop with the given z-index,
        /// both through the Font properties and as inline style. The ref argument is never
        /// reassigned; clearing oC only drops the local reference.
        /// </summary>
        private void SetBaseAttr(ref WebControl oCtl, long nTop, long nLeft, long nZIndex)
		{
			WebControl oC = oCtl;
			oC.Font.Name = "Tahoma";
			oC.Style["FONT"] = "Tahoma";
			oC.Font.Size = new FontUnit("11px");
			oC.Style["FONT-SIZE"] = "11px";
			oC.Style["LEFT"] = nLeft.ToString() + "px";
			oC.Style["Z-INDEX"] = nZIndex.ToString();
			oC.Style["POSITION"] = "absolute";
			oC.Style["LEFT"] = nLeft.ToString() + "px";
			oC.Style["TOP"] = nTop.ToString() + "px";
			oC.Visible = true;
            oC = null;
		}

        /// <summary>
        /// Switches the wizard to step 1, 2 or 3 and throws if that step's section is turned off or
        /// the number is out of range. The view state entry is saved and PageChanged is raised only
        /// after a successful switch.
        /// </summary>
        private void SetCurrentPage(int nPage)
		{
            if (nPage == 1)
            {
                if (bShowSel)
                {
                    oPnl1.Visible = true;
                    oPnl2.Visible = false;
                    oPnl3.Visible = false;
                    // Back is disabled on step 1, and Next reads "Finish" when neither the filter
                    // nor the sort step is shown.
                    oNav1.Enabled = false;
                    oNav2.Enabled = true;
                    oNav2.Text = Conversions.ToString(Interaction.IIf(bShowWhr | bShowOrd, AssemblyResourceManager.GetString("Next", CultureInfo), AssemblyResourceManager.GetString("Finish", CultureInfo)));
                    oNavLable1.Text = AssemblyResourceManager.GetString("Select_Fields", CultureInfo);
                    nCurPage = 1;
                    ViewState[ID + "_CurPage"] = nCurPage;
                    if (PageChanged != null) PageChanged();
                }
                else
                {
                    throw new Exception("The CurrentPage property has been set to a page that is not visible.");
                }
            }
            else if (nPage == 2)
            {
                if (bShowWhr)
                {
                    oPnl1.Visible = false;
                    oPnl2.Visible = true;
                    oPnl3.Visible = false;
                    oNav1.Enabled = true;
                    oNav2.Enabled = true;
                    // Step 2 leads to step 3 only when sorting is shown; otherwise this is the
                    // last step.
                    oNav2.Text = Conversions.ToString(Interaction.IIf(bShowOrd, AssemblyResourceManager.GetString("Next", CultureInfo), AssemblyResourceManager.GetString("Finish", CultureInfo)));
                    oNavLable1.Text = AssemblyResourceManager.GetString("Add_Filters", CultureInfo);
                    nCurPage = 2;
                    ViewState[ID + "_CurPage"] = nCurPage;
                    if (PageChanged != null) PageChanged();
                }
                else
                {
                    throw new Exception("The CurrentPage property has been set to a page that is not visible.");
                }
            }
            else if (nPage == 3)
            {
                if (bShowOrd)
                {
                    oPnl1.Visible = false;
                    oPnl2.Visible = false;
                    oPnl3.Visible = true;
                    oNav1.Enabled = true;
                    oNav2.Enabled = true;
                    // Step 3 is always the last one, so its button always finishes.
                    oNav2.Text = AssemblyResourceManager.GetString("Finish", CultureInfo);
                    oNavLable1.Text = AssemblyResourceManager.GetString("Determine_Sorting", CultureInfo);
                    nCurPage = 3;
                    ViewState[ID + "_CurPage"] = nCurPage;
                    if (PageChanged != null) PageChanged();
                }
                else
                {
                    throw new Exception("The CurrentPage property has been set to a page that is not visible.");
                }
            }
            else
            {
                throw new Exception("The CurrentPage property has been set to a page that does not exist.");
            }
        }

        /// <summary>
        /// Sets the height and width in pixels on both the style and the Unit properties. A value
        /// of zero or less leaves that dimension untouched, so SetHW(ref c, 0, 200) changes only
        /// the width.
        /// </summary>
        private void SetHW(ref WebControl oCtl, long nHeight, long nWidth)
		{
			WebControl oC = oCtl;
			if (nHeight > 0L)
			{
				oC.Style["Height"] = nHeight.ToString() + "px";
				oC.Height = new Unit(nHeight.ToString() + "px");
			}
			if (nWidth > 0L)
			{
				oC.Style["Width"] = nWidth.ToString() + "px";
				oC.Width = new Unit(nWidth.ToString() + "px");
			}
			oC = null;
		}

        /// <summary>
        /// Chooses the starting step as the first section that is shown, in the order select,
        /// filter, sort. Back is disabled on whichever step comes first, and Next stays disabled
        /// until data has been bound. Unlike SetCurrentPage, this does not raise PageChanged.
        /// </summary>
        private void SetPaging()
        {
            LoadVars();
            if (bShowSel)
            {
                oPnl1.Visible = true;
                oPnl2.Visible = false;
                oPnl3.Visible = false;
                oNav1.Enabled = false;
                oNav2.Enabled = bDataBound;
                oNav2.Text = Conversions.ToString(Interaction.IIf(bShowWhr | bShowOrd, AssemblyResourceManager.GetString("Next", CultureInfo), AssemblyResourceManager.GetString("Finish", CultureInfo)));
                oNavLable1.Text = AssemblyResourceManager.GetString("Select_Fields", CultureInfo);
                Visible = true;
                nCurPage = 1;
            }
            else if (bShowWhr)
            {
                oPnl1.Visible = false;
                oPnl2.Visible = true;
                oPnl3.Visible = false;
                oNav1.Enabled = false;
                oNav2.Enabled = bDataBound;
                oNav2.Text = Conversions.ToString(Interaction.IIf(bShowOrd, AssemblyResourceManager.GetString("Next", CultureInfo), AssemblyResourceManager.GetString("Finish", CultureInfo)));
                oNavLable1.Text = AssemblyResourceManager.GetString("Add_Filters", CultureInfo);
                Visible = true;
                nCurPage = 2;
            }
            else if (bShowOrd)
            {
                oPnl1.Visible = false;
                oPnl2.Visible = false;
                oPnl3.Visible = true;
                oNav1.Enabled = false;
                oNav2.Enabled = bDataBound;
                oNav2.Text = AssemblyResourceManager.GetString("Finish", CultureInfo);
                oNavLable1.Text = AssemblyResourceManager.GetString("Determine_Sorting", CultureInfo);
                Visible = true;
                nCurPage = 3;
            }
            else
            {
                // With all three sections hidden, the whole control is hidden, and page 0 is
                // stored to mark that no step is current.
                Visible = false;
                nCurPage = 0;
            }
            ViewState[ID + "_CurPage"] = nCurPage;
        }

        /// <summary>
        /// The ShowSQL flag is read here rather than in LoadVars and defaults to false. The SQL
        /// text is rebuilt only while it is shown, so a hidden window keeps stale text.
        /// </summary>
        private void UpdateSQLWindow()
		{
			if (ViewState[ID +"_ShowSQL"] != null) bShowSQL = Conversions.ToBoolean(ViewState[ID +"_ShowSQL"]);else {bShowSQL = false; ViewState[ID +"_ShowSQL"] = false;}
			if (bShowSQL) oSQL1.Text = BuildSQL();
		}

        /// <summary>
        /// Child controls are ensured before oCnt1 is written. The count is formatted with "#,##0",
        /// so 12345 becomes "12,345" where the culture groups with commas, followed by the
        /// localized word and a non-breaking space.
        /// </summary>
        private void UpdateWhrCount()
		{
			long matchCount;
            this.EnsureChildControls();
			LoadVars();
			if (bShowCnt)
			{
                matchCount = GetWhereMatchCount();
				oCnt1.Text = Strings.Format(matchCount, "#,##0") + string.Format(" {0}&nbsp;", AssemblyResourceManager.GetString("Mathes", CultureInfo));
			}
		}

        /// <summary>
        /// Maps an operator button ID to its localized, lowercased phrase. The comparison is exact
        /// and case-sensitive, and any unknown ID yields the literal "Error".
        /// </summary>
        private string RuleBtnId2Text(string id)
		{
            if (Operators.CompareString(id, "cmdAHwequal", false) == 0) return AssemblyResourceManager.GetString("Is_equal_to", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwnotequal", false) == 0) return AssemblyResourceManager.GetString("Is_not_equal_to", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwlike", false) == 0) return AssemblyResourceManager.GetString("Is_like", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwnull", false) == 0) return AssemblyResourceManager.GetString("Is_null", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwnotnull", false) == 0) return AssemblyResourceManager.GetString("Is_not_null", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwnotlike", false) == 0) return AssemblyResourceManager.GetString("Is_not_like", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwgreater", false) == 0) return AssemblyResourceManager.GetString("Is_greater_than", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwgreaterequal", false) == 0) return AssemblyResourceManager.GetString("Is_greater_than_or_equal_to", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwless", false) == 0) return AssemblyResourceManager.GetString("Is_less_than", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwlessequal", false) == 0) return AssemblyResourceManager.GetString("Is_less_than_or_equal_to", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwbetween", false) == 0) return AssemblyResourceManager.GetString("Is_in_between", CultureInfo).ToLower();
            if (Operators.CompareString(id, "cmdAHwnotbetween", false) == 0) return AssemblyResourceManager.GetString("Is_not_in_between", CultureInfo).ToLower();
            return "Error";
		}

        /// <summary>
        /// Builds the readable filter rule: an optional leading space, "(AND)" or "(OR)" when the
        /// combine option is active, the localized "Filter where" text, the delimited field and the
        /// operator phrase. The returned text omits the trailing " ..." that is shown in oLbl5.
        /// </summary>
        private string BuildWhrRule(bool bSpace = true)
		{
            string ruleText;
			string signButtonId = "";
            string labelText = "";
			LoadVars();
			if (bSpace) labelText = "&nbsp;";
			// Index 0 of the combine option means AND; any other selection means OR.
			if (oOptOrAnd.Visible & oOptOrAnd.Enabled)
				if (oOptOrAnd.SelectedIndex == 0)
                    labelText += string.Format("({0}) ", AssemblyResourceManager.GetString("AND", CultureInfo));
                else
                    labelText += string.Format("({0}) ", AssemblyResourceManager.GetString("OR", CultureInfo));

            labelText += AssemblyResourceManager.GetString("Filter_where", CultureInfo);
            // Picking a field also refreshes the operator buttons through SetWhrOperators, as a
            // side effect of building the label. The field name is wrapped in the delimiters here
            // but not escaped the way DelimitFieldName does it.
            if (oLst3.SelectedIndex > -1)
			{
				SetWhrOperators();
                labelText += " " + cFldDlm1 + oLst3.SelectedItem.Text + cFldDlm2;
			}
            if (ViewState[ID + "_WhrSign"] != null)
			{
				signButtonId = Conversions.ToString(ViewState[ID +"_WhrSign"]);
                // IDs containing "null" (null and not null) take no value, so they get no prompt
                // for values.
                if (signButtonId.IndexOf("null") < 0)
                    labelText += " " + RuleBtnId2Text(signButtonId) + ", " + AssemblyResourceManager.GetString("lower_the_value(s)", CultureInfo) + ":";
                else
                    labelText += " " + RuleBtnId2Text(signButtonId);
			}
            ruleText = labelText;
            labelText += " ...";
            oLbl5.Text = labelText;
            return ruleText;
		}

        /// <summary>
        /// Returns a one-letter type code for the column whose name matches exactly, checking the
        /// type's full name case-insensitively in order: String gives "S", Date gives "D" (as in
        /// System.DateTime), Bool gives "B", and anything else gives "N". It returns null when no
        /// column matches and needs dtSrc to be loaded.
        /// </summary>
        private string GetFieldType(string sFld)
		{
            string functionReturnValue = default;
			int nCnt;
			string sType;
			for (nCnt = 0; nCnt <= dtSrc.Columns.Count - 1; nCnt++)
			{
				if (Operators.CompareString(dtSrc.Columns[nCnt].ColumnName, sFld, false) == 0)
				{
                    sType = dtSrc.Columns[nCnt].DataType.FullName;
                    if (Strings.InStr(sType, "String", CompareMethod.Text) > 0)
                        functionReturnValue = "S"; 
                    else if (Strings.InStr(sType, "Date", CompareMethod.Text) > 0)
                        functionReturnValue = "D"; 
                    else if (Strings.InStr(sType, "Bool", CompareMethod.Text) > 0)
                        functionReturnValue = "B"; 
                    else
                        functionReturnValue = "N";
					break;
				}
			}
            return functionReturnValue;
		}

        /// <summary>
        /// Doubles any closing delimiter inside the name before wrapping it, so "a]b" with "[]"
        /// becomes "[a]]b]". No doubling happens when there is no closing delimiter.
        /// </summary>
        private string DelimitFieldName(string sName)
        {
            if (cFldDlm2 != '\0') sName = sName.Replace(cFldDlm2.ToString(), new string(cFldDlm2, 2));
            return Conversions.ToString(cFldDlm1) + sName + Conversions.ToString(cFldDlm2);
        }

        /// <summary>
        /// A value at exactly midnight (milliseconds ignored) gives the short date alone; any other
        /// time gives the full date and time. Both use the current culture.
        /// </summary>
        private object FormatDateType(DateTime dtDate)
		{
            if ((dtDate.Hour == 0) & (dtDate.Minute == 0) & (dtDate.Second == 0)) return dtDate.ToShortDateString();
            return dtDate.ToString();
		}

        /// <summary>
        /// Builds the value part of the filter condition from the dropdown or the text boxes,
        /// according to the selected field's type code. A two-value condition is joined with "
        /// .AND. " around the localized AND word. When a date is invalid, it returns null after
        /// posting an alert.
        /// </summary>
        private string GetWhrValue()
        {
            string sFld, functionReturnValue = default;
            string sVal1, sVal2 = default;
            double dVal1, dVal2;
            DateTime dtVal1, dtVal2;
            string sType = default;
            string sCmd;
            LoadVars();
            if (oLst3.SelectedIndex >= 0)
                sType = Conversions.ToString(GetKeyVal(oLst3.SelectedItem.Value, KeyValType.FIELD_TYPE));
            // When the dropdown is shown and the second option is chosen, the selection is another
            // field and is delimited as a column name. Otherwise it is a literal: booleans become
            // "1" for the second item and "0" for any other item, and everything else is quoted
            // with escaping, so O'Brien becomes 'O''Brien'.
            if (oDDL1.Visible)
            {
                sFld = oDDL1.SelectedItem.Text;
                if (oOpt1.SelectedIndex == 1)
                    sFld = DelimitFieldName(sFld);
                else
                {
                    if (Operators.CompareString(sType, "B", false) == 0)
                        sFld = Conversions.ToString(Interaction.IIf(oDDL1.SelectedIndex == 1, "1", "0"));
                    else
                    {
                        sFld = Conversions.ToString(cStrDlm) + sFld.Replace(cStrDlm.ToString(), cStrDlmEsc) + Conversions.ToString(cStrDlm);
                    }
                }
                functionReturnValue = sFld;
            }
            else
            {
                string sDt1;
                string sDt2 = default;
                // Conversion.Val reads only the leading number, so "12abc" gives 12 and "abc"
                // gives 0, and bad input never raises an error. For example, "5" and "10" give "5
                // .AND. 10" with the AND text.
                if (Operators.CompareString(sType, "N", false) == 0)
                {
                    dVal1 = Conversion.Val(oTxt1.Text);
                    sVal1 = dVal1.ToString();
                    if (oTxt2.Visible)
                    {
                        dVal2 = Conversion.Val(oTxt2.Text);
                        sVal2 = dVal2.ToString();
                    }

                    functionReturnValue = Conversions.ToString(Operators.ConcatenateObject(sVal1, Interaction.IIf(!(Operators.CompareString(sVal2, "", false) == 0), " ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". " + sVal2, "")));
                }
                else if (Operators.CompareString(sType, "D", false) == 0)
                {
                    // Each visible date box must pass CheckDate. On failure, an alert script is
                    // registered under the "UserError" key and the method returns at once with
                    // null.
                    if (oTxt1.Visible)
                        if (CheckDate(oTxt1.Text))
                        {
                            dtVal1 = Conversions.ToDate(oTxt1.Text);
                            sDt1 = Conversions.ToString(FormatDateType(dtVal1));
                        }
                        else
                        {
                            System.Web.UI.Page oPage = this.Page;
                            WriteJava(ref oPage, string.Format("alert('{0}...');", AssemblyResourceManager.GetString("Invalid_date", CultureInfo)), "UserError");
                            this.Page = oPage;
                            return functionReturnValue;
                        }
                    else
                    {
                        // A hidden first box leaves sDt1 empty, which makes the whole result empty
                        // further down, even if the second box holds a date.
                        dtVal1 = default(DateTime);
                        sDt1 = "";
                    }

                    if (oTxt2.Visible)
                        if (CheckDate(oTxt2.Text))
                        {
                            dtVal2 = Conversions.ToDate(oTxt2.Text);
                            sDt2 = Conversions.ToString(FormatDateType(dtVal2));
                        }
                        else
                        {
                            System.Web.UI.Page oPage = this.Page;
                            WriteJava(ref oPage, string.Format("alert('{0}...');", AssemblyResourceManager.GetString("Invalid_date", CultureInfo)), "UserError");
                            this.Page = oPage;
                            return functionReturnValue;
                        }

                    // Both dates are wrapped in the date delimiter, and the second is added only
                    // when it was read.
                    if (sDt1.Length > 0)
                    {
                        sCmd = Conversions.ToString(cDtDlm) + sDt1 + Conversions.ToString(cDtDlm);
                        bool testX = !(Operators.CompareString(sDt2, "", false) == 0);
                        functionReturnValue = Conversions.ToString(Operators.ConcatenateObject(sCmd, Interaction.IIf(testX, " ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". " + Conversions.ToString(cDtDlm) + sDt2 + Conversions.ToString(cDtDlm), "")));
                    }
                    else
                    {
                        functionReturnValue = "";
                    }
                }
                else
                {
                    // Plain string values are trimmed and then have embedded string delimiters
                    // escaped.
                    sVal1 = oTxt1.Text.Trim().Replace(cStrDlm.ToString(), cStrDlmEsc);
                    if (oTxt2.Visible) sVal2 = oTxt2.Text.Trim().Replace(cStrDlm.ToString(), cStrDlmEsc);
                    sCmd = Conversions.ToString(ViewState[ID +"_WhrSign"]);
                    // This matches both LIKE operator IDs. The value is taken from the first box
                    // without trimming and wrapped in wildcards, so abc becomes '%abc%', and the
                    // second box is ignored.
                    if (sCmd.IndexOf("like") > 0)
                        functionReturnValue = Conversions.ToString(cStrDlm) + cWildCard + oTxt1.Text.Replace(cStrDlm.ToString(), cStrDlmEsc) + cWildCard + Conversions.ToString(cStrDlm);
                    else
                    {
                        bool testY = (Operators.CompareString(sVal2, "", false) == 0);
                        functionReturnValue = Conversions.ToString(Operators.ConcatenateObject(Conversions.ToString(cStrDlm) + sVal1 + Conversions.ToString(cStrDlm), Interaction.IIf(!testY, " ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". " + Conversions.ToString(cStrDlm) + sVal2 + Conversions.ToString(cStrDlm), "")));
                    }
                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Fills the value dropdown from the first column of each row the reader returns, in
        /// disconnected mode only. Values are trimmed, duplicate texts are skipped, and the list is
        /// sorted at the end. It throws when the control is not in disconnected mode.
        /// </summary>
        public void LoadExtValues(ref OleDbDataReader FieldDataReader)
		{
			if (bDisData)
			{
				oDDL1.Items.Clear();
				string sVal;
				while (FieldDataReader.Read())
				{
					sVal = Conversions.ToString(FieldDataReader[0]);
					sVal = sVal.Trim();
					if (oDDL1.Items.FindByText(sVal) == null) oDDL1.Items.Add(new ListItem(sVal));
				}
				// SortListBox takes a ref ListControl, so the dropdown goes through a local
				// variable and is cast back afterwards.
				ListControl oList = oDDL1;
				SortListBox(ref oList);
				oDDL1 = (DropDownList)oList;
			}
			else
			{
                throw new Exception("The LoadExtValues routine should not be called unless a disconnected data source is used.  Please refer to the DisconnectedData property.");
			}
		}

        /// <summary>
        /// Same as the OleDb overload, but reads from a SqlDataReader.
        /// </summary>
        public void LoadExtValues(ref System.Data.SqlClient.SqlDataReader FieldDataReader)
		{
			if (bDisData)
			{
				oDDL1.Items.Clear();
				string sVal;
				while (FieldDataReader.Read())
				{
					sVal = Conversions.ToString(FieldDataReader[0]);
					sVal = sVal.Trim();
					if (oDDL1.Items.FindByText(sVal) == null) oDDL1.Items.Add(new ListItem(sVal));
				}
				ListControl oList = oDDL1;
				SortListBox(ref oList);
				oDDL1 = (DropDownList)oList;
			}
			else
			{
                throw new Exception("The LoadExtValues routine should not be called unless a disconnected data source is used.  Please refer to the DisconnectedData property.");
			}
		}
    }
}
