/*
 * Builds SQL text (SELECT, WHERE and ORDER BY) from the control's list boxes, and sets up the
 * operator buttons and value-entry controls for the where-rule being edited. The field selected in
 * oLst3 drives SetWhrOperators and SetWhrFields, which fill oDDL1 through LoadFieldsOfType or
 * LoadUnqValues. Stored rules in oLst4 are parsed by SplitRule and combined by CvtWhrRulesToWhrStr
 * and JoinRuleParts into SQL, DataView RowFilter or readable form. BuildSQL then joins the
 * selected columns, table, WHERE text and BuildOrd's ORDER BY. Most builders call LoadVars first
 * and rely on the shared field delimiters cFldDlm1/cFldDlm2 and sTblName.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Aspose.AdHoc
{
    public partial class AdHoc: WebControl, INamingContainer
    {      
        #region constraints functions

        /// <summary>
        /// Fills oDDL1 with every other field whose type code matches the field selected in oLst3,
        /// for comparing a field against a field. Each item's value is type code, underscore,
        /// display text; for example, type "N" and field "Price" give "N_Price".
        /// </summary>
        private void LoadFieldsOfType()
        {
            int i;
            string sFldTxt, sStype;
            string sSelTxt = this.oLst3.SelectedItem.Text;
            string sFldType = Conversions.ToString(this.GetKeyVal(this.oLst3.SelectedItem.Value, AdHoc.KeyValType.FIELD_TYPE));
            this.oDDL1.Items.Clear();
            int iStart = 0;
            int iLast = this.oLst3.Items.Count - 1;
            for (i = iStart; i <= iLast; i++)
            {
                sFldTxt = this.oLst3.Items[i].Text;
                sStype = Conversions.ToString(this.GetKeyVal(this.oLst3.Items[i].Value, AdHoc.KeyValType.FIELD_TYPE));
                // Both conditions use binary, case-sensitive comparison: same type code, and a
                // different display text so the selected field does not list itself.
                if (Operators.CompareString(sStype, sFldType, false) == 0 & Operators.CompareString(sFldTxt, sSelTxt, false) != 0)
                {
                    this.oDDL1.Items.Add(new ListItem(sFldTxt, sStype + "_" + sFldTxt));
                }
            }
            // SortListBox takes a ref ListControl, so the dropdown passes through a local and is
            // cast back afterwards.
            ListControl lstSort = this.oDDL1;
            SortListBox(ref lstSort);
            this.oDDL1 = (DropDownList)lstSort;
        }

        /// <summary>
        /// Supplies candidate values for the selected field in one of two ways. With bDisData set,
        /// it only builds a SELECT DISTINCT for the column, filtered by the current rules, and
        /// hands it to the ValueRequest handler; nothing is filled here, and nothing happens
        /// without a handler. Otherwise it reads distinct values from dtSrc, or falls back to a
        /// free-text box when there are too many rows.
        /// </summary>
        private void LoadUnqValues()
        {
            this.LoadVars();
            int i;
            // Despite its name, sType holds the column name (FIELD_NAME), which is used both in
            // the SQL and as the DataView column indexer.
            string sType = Conversions.ToString(this.GetKeyVal(this.oLst3.SelectedItem.Value, AdHoc.KeyValType.FIELD_NAME));
            this.oDDL1.Items.Clear();
            if (this.bDisData)
            {
                string sql = "SELECT DISTINCT " + Conversions.ToString(this.cFldDlm1) + sType + Conversions.ToString(this.cFldDlm2) + " FROM " + Conversions.ToString(this.cFldDlm1) + this.sTblName + Conversions.ToString(this.cFldDlm2);
                // false, false asks for the SQL form of the rules, with real column names between
                // the field delimiters.
                string whr = this.CvtWhrRulesToWhrStr(false, false);
                if (Operators.CompareString(whr, "", false) != 0)
                {
                    sql = sql + " WHERE (" + whr + ")";
                }
                if (this.ValueRequest != null)
                    this.ValueRequest(sType, sql);
            }
            else
            {
                DataView dv = this.dtSrc.DefaultView;
                int iThshld;
                // With bDynFlt set, the listed values are narrowed by the rules already entered,
                // written in RowFilter syntax (bForDO true).
                if (this.bDynFlt)
                {
                    string tsRowFlt = this.CvtWhrRulesToWhrStr(true, false);
                    dv.RowFilter = tsRowFlt;
                }
                iThshld = this.threshold;
                // The handler receives the threshold by ref and may change it. For example, with
                // threshold 100 and 250 rows in the view, the text box is shown instead of the
                // list.
                if (this.SelectableItemBound!=null)
                    this.SelectableItemBound(sType, ref iThshld);
                // A threshold of zero or less turns off the limit, so every distinct value is
                // listed.
                if (iThshld <= 0 || dv.Count <= iThshld)
                {
                    int iStart = 0;
                    int iLast = dv.Count - 1;
                    for (i = iStart; i <= iLast; i++)
                    {
                        // Null cells are skipped. Other values are trimmed before the duplicate
                        // check, so values differing only in outer spaces collapse into one item.
                        if (!Information.IsDBNull(RuntimeHelpers.GetObjectValue(dv[i][sType])))
                        {
                            string sItm = Strings.Trim(Conversions.ToString(dv[i][sType]));
                            // Duplicate check by exact text against items already added, which
                            // scans the list for every row.
                            if (this.oDDL1.Items.FindByText(sItm) == null)
                            {
                                this.oDDL1.Items.Add(new ListItem(sItm));
                            }
                        }
                    }
                    // The filter is set on the table's DefaultView, which is shared, so it is
                    // cleared to leave the view unfiltered for other users of dtSrc.
                    dv.RowFilter = "";
                    ListControl lstSort = this.oDDL1;
                    SortListBox(ref lstSort);
                    this.oDDL1 = (DropDownList)lstSort;
                }
                else
                {
                    // The filter is cleared here too, because the row count above may have been
                    // taken under the dynamic filter.
                    dv.RowFilter = "";
                    this.oDDL1.Visible = false;
                    TextBox tb = this.oTxt1;
                    tb.Visible = true;
                    tb.Text = "";
                    tb.Style["text-align"] = "left";
                }
            }
        }

        /// <summary>
        /// Shows the entry controls that suit the selected field's type code and the operator sign
        /// stored in ViewState under ID + "_WhrSign". Everything is hidden first, and only the
        /// controls the case needs are turned back on.
        /// </summary>
        private void SetWhrFields()
        {
            // Index 1 of oOpt1 is the compare-to-field mode: only the dropdown of same-type fields
            // is shown, and the stored sign is not read.
            if (this.oOpt1.SelectedIndex == 1)
            {
                this.oTxt1.Visible = false;
                this.oLbl4.Visible = false;
                this.oTxt2.Visible = false;
                this.oDDL1.Visible = true;
                this.LoadFieldsOfType();
                return;
            }
            string sSgnOpr = Conversions.ToString(this.ViewState[this.ID + "_WhrSign"]);
            this.oTxt1.Visible = false;
            this.oLbl4.Visible = false;
            this.oTxt2.Visible = false;
            this.oDDL1.Visible = false;
            object sType = this.GetKeyVal(this.oLst3.SelectedItem.Value, AdHoc.KeyValType.FIELD_TYPE);
            //Operators Boolean - True and False only
            if (Operators.ConditionalCompareObjectEqual(sType, "B", false))
            {
                DropDownList ddl = this.oDDL1;
                ddl.Visible = true;
                ddl.Items.Clear();
                // Boolean fields get a fixed No/Yes list with values 0 and 1, and the captions
                // come from the resources in the current CultureInfo.
                ddl.Items.Add(new ListItem(AssemblyResourceManager.GetString("No", CultureInfo), Conversions.ToString(0)));
                ddl.Items.Add(new ListItem(AssemblyResourceManager.GetString("Yes", CultureInfo), Conversions.ToString(1)));
                return;
            }
            // The last four characters of the sign; for example, "not like" gives "like". The
            // comparison below is case-sensitive.
            string sSgnEnd = Strings.Right(sSgnOpr, 4);
            //Operators String
            if (Operators.ConditionalCompareObjectEqual(sType, "S", false))
            {
                // Free text is used for like-style signs, or for any string sign when bAdvStrOpr
                // is set; otherwise equality-style signs pick from the field's distinct values.
                if (Operators.CompareString(sSgnEnd, "like", false) == 0 | this.bAdvStrOpr)
                {
                    TextBox tb1 = this.oTxt1;
                    tb1.Visible = true;
                    tb1.Text = "";
                    tb1.Style["text-align"] = "left";
                    // Only a "between" found after the first character of the sign counts, as in
                    // "not between" (position 4); the second text box and oLbl4 then appear for
                    // the upper bound.
                    if (sSgnOpr.IndexOf("between") > 0)
                    {
                        this.oLbl4.Visible = true;
                        TextBox tb2 = this.oTxt2;
                        tb2.Visible = true;
                        tb2.Text = "";
                        tb2.Style["text-align"] = "left";
                    }
                }
                else if (sSgnOpr.IndexOf("null") > 0)
                {
                    this.oDDL1.Visible = false;
                }
                else
                {
                    this.oDDL1.Visible = true;
                    this.LoadUnqValues();
                }
                return;
            }

            //Operators Date
            if (Operators.ConditionalCompareObjectEqual(sType, "D", false))
            {
                // A null-test sign on a date needs no value, so every control stays hidden.
                if (sSgnOpr.IndexOf("null") >= 0)
                {
                    return;
                }
                TextBox tb1 = this.oTxt1;
                tb1.Visible = true;
                tb1.Text = "";
                tb1.Style["text-align"] = "left";
                if (sSgnOpr.IndexOf("between") > 0)
                {
                    this.oLbl4.Visible = true;
                    TextBox tb2 = this.oTxt2;
                    tb2.Visible = true;
                    tb2.Text = "";
                    tb2.Style["text-align"] = "left";
                    return;
                }
            }
            else
            {
                //Operators Number
                if (Operators.ConditionalCompareObjectEqual(sType, "N", false))
                {
                    TextBox tb1 = this.oTxt1;
                    tb1.Visible = true;
                    tb1.Text = "";
                    // Numbers are right-aligned. Other type codes not handled above leave all
                    // controls hidden.
                    tb1.Style["text-align"] = "right";

                    if (sSgnOpr.IndexOf("between") > 0)
                    {
                        this.oLbl4.Visible = true;
                        TextBox tb2 = this.oTxt2;
                        tb2.Visible = true;
                        tb2.Text = "";
                        tb2.Style["text-align"] = "right";
                    }
                }
            }
        }

        /// <summary>
        /// Enables the operator buttons that fit the selected field's type code. oCmd11 and oCmd12
        /// are enabled only for strings. Plain strings (without bAdvStrOpr) and booleans keep only
        /// oCmd9, oCmd10 and the null buttons, while other types also get oCmd13 to oCmd18.
        /// </summary>
        private void SetWhrOperators()
        {
            string sType = Conversions.ToString(this.GetKeyVal(this.oLst3.SelectedItem.Value, AdHoc.KeyValType.FIELD_TYPE));
            this.oCmd9.Enabled = true;
            this.oCmd10.Enabled = true;
            this.oCmd11.Enabled = (Operators.CompareString(sType, "S", false) == 0);
            this.oCmd12.Enabled = (Operators.CompareString(sType, "S", false) == 0);
            this.oCmdIsNotNull.Enabled = (Operators.CompareString(sType, "D", false) == 0);
            this.oCmdIsNull.Enabled = (Operators.CompareString(sType, "D", false) == 0);
            // Both null buttons end up enabled on every path, because both branches below set them
            // true after the type-based assignment above.
            if ((Operators.CompareString(sType, "S", false) == 0 & !this.bAdvStrOpr) || Operators.CompareString(sType, "B", false) == 0)
            {
                this.oCmd13.Enabled = false;
                this.oCmd14.Enabled = false;
                this.oCmd15.Enabled = false;
                this.oCmd16.Enabled = false;
                this.oCmd17.Enabled = false;
                this.oCmd18.Enabled = false;
                this.oCmdIsNotNull.Enabled = true;
                this.oCmdIsNull.Enabled = true;
                return;
            }
            this.oCmd13.Enabled = true;
            this.oCmd14.Enabled = true;
            this.oCmd15.Enabled = true;
            this.oCmd16.Enabled = true;
            this.oCmd17.Enabled = true;
            this.oCmd18.Enabled = true;
            this.oCmdIsNotNull.Enabled = true;
            this.oCmdIsNull.Enabled = true;
        }

        #endregion

        #region utility functions.....

        #region sql queries sections

        /// <summary>
        /// Builds the ORDER BY list from oLst6, whose display texts may carry a trailing " DESC".
        /// For example, "Order Date DESC" strips five characters, finds the key for "Order Date"
        /// and yields the delimited column name followed by " DESC". With no items the result stays
        /// null, which CompareString in BuildSQL treats as equal to "", so no ORDER BY is added.
        /// </summary>
        private string BuildOrd()
        {
            LoadVars();
            bool bDesc;
            int i;
            string sKey, sFldOrd = default(string);
            int iStart = 0;
            int iLast = this.oLst6.Items.Count - 1;
            for (i = iStart; i <= iLast; i++)
            {
                string sDisp = this.oLst6.Items[i].Text;
                if (Operators.CompareString(Strings.Right(sDisp, 5), " DESC", false) == 0)
                {
                    bDesc = true;
                    sDisp = Strings.Left(sDisp, sDisp.Length - 5);
                }
                else
                {
                    bDesc = false;
                }
                sKey = this.GetKeyByDisp(sDisp);
                // The comma is added only once the list already holds a field, so the first entry
                // has no leading separator.
                sFldOrd += (string.IsNullOrEmpty(sFldOrd) ? "" : ", ") + this.cFldDlm1 + Conversions.ToString(this.GetKeyVal(sKey, AdHoc.KeyValType.FIELD_NAME)) + this.cFldDlm2 + (bDesc ? " DESC" : "");
            }
            return sFldOrd;
        }

        /// <summary>
        /// Returns "*" unless bShowSel is set; otherwise it lists the delimited columns of oLst2,
        /// looked up by display text. An empty oLst2 then gives null rather than "*".
        /// </summary>
        private string BuildSel()
        {
            this.LoadVars();
            if (this.bShowSel)
            {
                int i;
                string sFld = default(string), sKey;
                int iStart = 0;
                int iLast = this.oLst2.Items.Count - 1;
                for (i = iStart; i <= iLast; i++)
                {
                    sKey = this.GetKeyByDisp(this.oLst2.Items[i].Text);
                    sFld += (string.IsNullOrEmpty(sFld) ? "" : ", ") + this.cFldDlm1 + Conversions.ToString(this.GetKeyVal(sKey, AdHoc.KeyValType.FIELD_NAME)) + this.cFldDlm2;
                }
                return sFld;
            }
            return "*";
        }

        /// <summary>
        /// Produces the full query. For example, two selected fields and one rule give SELECT d1a
        /// d2, d1b d2 FROM d1t d2 WHERE ((...)) ORDER BY ..., where d1/d2 are the field delimiters.
        /// An empty oLst2 selects "*".
        /// </summary>
        private string BuildSQL()
        {
            int i;
            string sSelFlds1, sFldSel = default(string);
            string strSql = "SELECT ";

            this.LoadVars();
            if (this.oLst2.Items.Count > 0)
            {
                int iStart = 0;
                int iLast = this.oLst2.Items.Count - 1;
                for (i = iStart; i <= iLast; i++)
                {
                    // Here the item Value is already the key, unlike BuildSel and BuildOrd, which
                    // look keys up from display text.
                    sFldSel += (string.IsNullOrEmpty(sFldSel) ? "" : ", ") + this.cFldDlm1 + Conversions.ToString(this.GetKeyVal(this.oLst2.Items[i].Value, AdHoc.KeyValType.FIELD_NAME)) + this.cFldDlm2;
                }
            }
            else
            {
                sFldSel = "*";
            }

            strSql += sFldSel + " FROM " + Conversions.ToString(this.cFldDlm1) + this.sTblName + Conversions.ToString(this.cFldDlm2);

            sSelFlds1 = this.CvtWhrRulesToWhrStr(false, false);
            if (Operators.CompareString(sSelFlds1, "", false) != 0)
            {
                strSql = strSql + " WHERE (" + sSelFlds1 + ")";
            }
            string sOrdQry = this.BuildOrd();
            if (Operators.CompareString(sOrdQry, "", false) != 0)
            {
                strSql = strSql + " ORDER BY " + sOrdQry;
            }
            return strSql;
        }

        /// <summary>
        /// Turns the rule texts in oLst4 into one condition string. Each rule is split into field,
        /// sign, values and join string, then joined in order. Consecutive rules with the same
        /// field and sign are grouped in parentheses with OR; other rules are joined with AND,
        /// unless the rule carries a join string other than "DEFAULT". With no rules the result is
        /// null.
        /// </summary>
        private string CvtWhrRulesToWhrStr(bool bForDO = false, bool bForHR = false)
        {
            int i;
            ArrayList alFlds, alVals1, alVals2, alSgns, alOrdStr;
            bool bCurIsLast, bPrvIsFirst;
            string sWhrParts, s, sFldKey = default(string), sSgn = default(string), sVal1 = default(string), sVal2 = default(string), sOrdStr, sSgnPart;
            this.LoadVars();
            string strStr = default(string);
            if (this.oLst4.Items.Count > 0)
            {
                alFlds = new ArrayList();
                alSgns = new ArrayList();
                alVals1 = new ArrayList();
                alVals2 = new ArrayList();
                alOrdStr = new ArrayList();
                sOrdStr = "";
                bool bEach = false;
                int iStart = 0;
                int iLast = this.oLst4.Items.Count - 1;
                for (i = iStart; i <= iLast; i++)
                {
                    s = this.oLst4.Items[i].Text;
                    // SplitRule fills all five parts by ref. sOrdStr is reset only once before the
                    // loop, so each rule's value is whatever SplitRule leaves in it.
                    this.SplitRule(s, ref sFldKey, ref sSgn, ref sVal1, ref sVal2, ref sOrdStr);
                    alFlds.Add(sFldKey);
                    alSgns.Add(sSgn);
                    alVals1.Add(sVal1);
                    alVals2.Add(sVal2);
                    alOrdStr.Add(sOrdStr);
                }
                bEach = false;
                int iStart2 = 0;
                iLast = alFlds.Count - 1;

                // Trace for rules A=1, A=2, B>3, all DEFAULT: i=0 opens "(" because the next rule
                // matches; i=1 adds " OR " and closes ")"; i=2 adds " AND ". The result is ((A =
                // 1) OR (A = 2)) AND (B > 3).
                for (i = iStart2; i <= iLast; i++)
                {
                    bPrvIsFirst = false;
                    bCurIsLast = false;
                    sWhrParts = this.JoinRuleParts(Conversions.ToString(alFlds[i]), Conversions.ToString(alSgns[i]), Conversions.ToString(alVals1[i]), Conversions.ToString(alVals2[i]), bForDO, bForHR);
                    if (i == alFlds.Count - 1)
                    {
                        bCurIsLast = true;
                    }
                    // bPrvIsFirst is set when the following rule has the same field and the same
                    // sign as this one.
                    if (!bCurIsLast && (Operators.ConditionalCompareObjectEqual(alFlds[i + 1], alFlds[i], false) & Operators.ConditionalCompareObjectEqual(alSgns[i + 1], alSgns[i], false)))
                    {
                        bPrvIsFirst = true;
                    }
                    if (i > 0)
                    {
                        // The match is exact and case-sensitive; any other join text is inserted
                        // verbatim, so it must carry its own spaces.
                        if (Conversions.ToString(alOrdStr[i]).Equals("DEFAULT"))
                        {
                            if (bEach)
                            {
                                sSgnPart = " OR ";
                            }
                            else
                            {
                                sSgnPart = " AND ";
                            }
                        }
                        else
                        {
                            sSgnPart = Conversions.ToString(alOrdStr[i]);
                        }
                    }
                    else
                    {
                        sSgnPart = "";
                    }
                    // An open group is always closed at the last rule, so parentheses stay
                    // balanced.
                    if (bEach & bCurIsLast)
                    {
                        bEach = false;
                        sWhrParts = sSgnPart + sWhrParts + ")";
                    }
                    else if (!bEach && bPrvIsFirst)
                    {
                        bEach = true;
                        sWhrParts = sSgnPart + "(" + sWhrParts;
                    }
                    else if (bEach && !bPrvIsFirst)
                    {
                        bEach = false;
                        sWhrParts = sSgnPart + sWhrParts + ")";
                    }
                    else
                    {
                        sWhrParts = sSgnPart + sWhrParts;
                    }
                    strStr += sWhrParts;
                }
                alFlds = null;
                alSgns = null;
                alVals1 = null;
                alVals2 = null;
                return strStr;
            }
            return strStr;
        }

        /// <summary>
        /// Renders one rule in one of three forms. The default is SQL, with the display name mapped
        /// to its delimited column name. bForDO gives DataView RowFilter text, with valid dates
        /// wrapped in #. bForHR gives readable text, keeping the display name and translating
        /// operators through resources.
        /// </summary>
        private string JoinRuleParts(string sFld, string sSgn, string sVal1, string sVal2, bool bForDO, bool bForHR)
        {
            string sTmp1, sTmp2, sTmp;
            string sPart;
            if (!bForHR)
            {
                sTmp1 = sFld.Replace(this.cFldDlm1.ToString(), "");
                sTmp1 = sTmp1.Replace(this.cFldDlm2.ToString(), "");
                sTmp = this.GetKeyByDisp(sTmp1);
                sFld = this.cFldDlm1 + Conversions.ToString(this.GetKeyVal(sTmp, AdHoc.KeyValType.FIELD_NAME)) + this.cFldDlm2;
            }
            if (bForDO)
            {
                sTmp1 = sFld.Replace(this.cFldDlm1.ToString(), "");
                sTmp1 = sTmp1.Replace(this.cFldDlm2.ToString(), "");
                // At this point sTmp1 is the column name produced above, since bForDO calls come
                // with bForHR false.
                string sFldType = this.GetFieldType(sTmp1);
                if (Operators.CompareString(sFldType, "D", false) == 0)
                {
                    // The date delimiter is removed before CheckDate. The second value is
                    // rewrapped only when the first value passed and the second is not empty.
                    sTmp2 = sVal1.Replace(this.cDtDlm.ToString(), "");
                    if (this.CheckDate(sTmp2))
                    {
                        sVal1 = sVal1.Replace(this.cDtDlm.ToString(), "");
                        sVal1 = "#" + sVal1 + "#";
                        if (Operators.CompareString(sVal2, "", false) != 0)
                        {
                            sVal2 = sVal2.Replace(this.cDtDlm.ToString(), "");
                            sVal2 = "#" + sVal2 + "#";
                        }
                    }
                }
            }
            else if (bForHR)
            {
                sTmp1 = sFld.Replace(this.cFldDlm1.ToString(), "");
                sTmp1 = sTmp1.Replace(this.cFldDlm2.ToString(), "");
                sFld = sTmp1;
            }
            // "~" is a range and "!~" its negation. For example, field f, "~", 1 and 10 give (f >=
            // 1 AND f <= 10), while "!~" gives (f < 1 OR f > 10).
            if ((Operators.CompareString(sSgn, "~", false) == 0) | (Operators.CompareString(sSgn, "!~", false) == 0))
            {
                if (bForHR)
                {
                    sPart = "(" + sFld + " "
                        + this.SgnOprToStrOpr(sSgn == "~" ? ">=" : "<") + " "
                        + sVal1
                        + (sSgn == "~" ? " AND " : " OR ")
                        + sFld + " "
                        + this.SgnOprToStrOpr(sSgn == "~" ? "<=" : ">") + " "
                        + sVal2
                        + ")";
                }
                else
                {
                    sPart = "(" + sFld
                        + (sSgn == "~" ? " >=" : " <") + " "
                        + sVal1
                        + (sSgn == "~" ? " AND " : " OR ")
                        + sFld
                        + (sSgn == "~" ? " <= " : " > ")
                        + sVal2
                        + ")";
                }
            }
            else if (bForHR)
            {
                // Null signs such as "IS NULL" contain "NULL" after position 0 and take no value.
                if (sSgn.IndexOf("NULL") > 0)
                {
                    sPart = "(" + sFld + " " + this.SgnOprToStrOpr(sSgn) + ")";
                }
                else
                {
                    sPart = "(" + sFld + " " + this.SgnOprToStrOpr(sSgn) + " " + sVal1 + ")";
                }
            }
            else
            {
                string sFldTmp = sVal1;
                // A value starting with the first field delimiter is a field reference from
                // compare-to-field mode, so it is mapped to its real column name; any other value
                // is inserted unchanged.
                if (Operators.CompareString(Strings.Left(sVal1, 1), this.cFldDlm1.ToString(), false) == 0)
                {
                    sFldTmp = sVal1.Replace(this.cFldDlm1.ToString(), "");
                    sFldTmp = sFldTmp.Replace(this.cFldDlm2.ToString(), "");
                    sFldTmp = Conversions.ToString(this.GetKeyVal(this.GetKey(sFldTmp, true), AdHoc.KeyValType.FIELD_NAME));
                    sFldTmp = this.cFldDlm1 + sFldTmp + this.cFldDlm2;
                }
                if (sSgn.IndexOf("NULL") > 0)
                {
                    sPart = "(" + sFld + " " + sSgn + ")";
                }
                else
                {
                    sPart = "(" + sFld + " " + sSgn + " " + sFldTmp + ")";
                }
            }
            return sPart;
        }

        /// <summary>
        /// Translates a recognised operator sign into its resource text for the current
        /// CultureInfo. Any sign not in the list returns the literal "Error".
        /// </summary>
        private string SgnOprToStrOpr(string sSgnOpr)
        {
            if (Operators.CompareString(sSgnOpr, "=", false) == 0 || Operators.CompareString(sSgnOpr, "<>", false) == 0 || Operators.CompareString(sSgnOpr, "LIKE", false) == 0 || Operators.CompareString(sSgnOpr, "IS NULL", false) == 0 || Operators.CompareString(sSgnOpr, "IS NOT NULL", false) == 0 || Operators.CompareString(sSgnOpr, "NOT LIKE", false) == 0 || Operators.CompareString(sSgnOpr, ">", false) == 0 || Operators.CompareString(sSgnOpr, ">=", false) == 0 || Operators.CompareString(sSgnOpr, "<", false) == 0 || Operators.CompareString(sSgnOpr, "<=", false) == 0 || Operators.CompareString(sSgnOpr, "~", false) == 0 || Operators.CompareString(sSgnOpr, "!~", false) == 0)
            {
                return AssemblyResourceManager.GetString(sSgnOpr, this.CultureInfo);
            }
            return "Error";
        }

        #endregion

        #endregion
    }
}
