/*
 * Turns SQL text into the control's list-box state, and turns stored rule lines back into fields,
 * operators and values. ParseSQLStatement cuts a statement at " FROM ", " WHERE " and " ORDER BY
 * ", saves the table name, and reloads the fields. It then passes each part to the select, where
 * and order-by parsers with bInternal set, so the SQL window and the rule count are refreshed once
 * at the end. Each parser throws unless the data is already bound (bDataBound). The select and
 * order-by parsers first move every field back to its source list and then move the named fields
 * across in order. The where parser rebuilds oLst4 from parenthesized conditions through
 * WhereToRule, in the line format that SplitRule later reads back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Aspose.AdHoc
{
    public partial class AdHoc : WebControl, INamingContainer
    {
        /// <summary>
        /// Splits one rule line of the form "(AND) &lt;Filter_where&gt; &lt;field&gt; &lt;operator
        /// text&gt;, &lt;value text&gt;: value1 .AND. value2" into field, SQL operator, values and
        /// joining word. All keywords are looked up in the resources for CultureInfo, so the line
        /// must have been built with the same culture.
        /// </summary>
        private void SplitRule(string sRule, ref string sFld, ref string sSgn, ref string sVal1, ref string sVal2, ref string sOrAnd)
        {
            int i;
            string andGroup = string.Format("({0})", AssemblyResourceManager.GetString("AND", CultureInfo));
            string orGroup = string.Format("({0})", AssemblyResourceManager.GetString("OR", CultureInfo));
            // The prefix and the single space after it are cut off. For example, with andGroup
            // "(AND)" of length 5, Substring(6, len - 6) drops "(AND) ". Without either prefix,
            // sOrAnd becomes "DEFAULT" and the text is left as is.
            if (sRule.StartsWith(andGroup))
            {
                sOrAnd = " AND ";
                sRule = sRule.Substring(andGroup.Length + 1, sRule.Length - andGroup.Length - 1);
            }
            else if (sRule.StartsWith(orGroup))
            {
                sOrAnd = " OR ";
                sRule = sRule.Substring(orGroup.Length + 1, sRule.Length - orGroup.Length - 1);
            }
            else
            {
                sOrAnd = "DEFAULT";
            }

            string objTemp;
            objTemp = AssemblyResourceManager.GetString("Filter_where", CultureInfo);
            // Strings.Right keeps the last n characters, so this drops the localized Filter_where
            // word and the one space that follows it.
            sRule = Strings.Right(sRule, sRule.Length - objTemp.Length - 1); //Filter_where
            // i is the 1-based position of the closing field delimiter, so Left keeps the field
            // name together with both delimiters.
            i = sRule.IndexOf(cFldDlm2) + 1;
            sFld = Strings.Left(sRule, i);
            sRule = Strings.Trim(Strings.Right(sRule, sRule.Length - i));
            i = sRule.IndexOf(",");
            // A rule with no comma that contains the localized "null" is an is-null or is-not-null
            // rule. WhereToRule writes those lines without a comma or values, so both values are
            // returned empty.
            if (i < 0 & sRule.ToLower().IndexOf(AssemblyResourceManager.GetString("null", CultureInfo)) >= 0)
            {
                sSgn = StrOprToSgnOpr(sRule);
                sVal1 = "";
                sVal2 = "";
            }
            else
            {
                // The operator text ends at the comma. The values start after the first colon,
                // which follows the localized "the value(s)" or "another field" words.
                string sStrOpr = Strings.Left(sRule, i);
                sSgn = StrOprToSgnOpr(sStrOpr);
                i = sRule.IndexOf(":") + 1;
                sRule = Strings.Trim(Strings.Right(sRule, sRule.Length - i));
                // Values for a between rule are joined by " .AND. ", which is how WhereToRule
                // builds them. A match at position 0 is not taken as a separator.
                i = sRule.IndexOf(" ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". "); //AND
                if (i > 0)
                {
                    sVal1 = Strings.Trim(Strings.Left(sRule, i));
                    // 7 is the length of " .AND. " when the localized word has three letters. For
                    // "5 .AND. 10" (length 10), i = 1, sVal1 = "5", and Right(10 - 8) gives "10".
                    sVal2 = Strings.Trim(Strings.Right(sRule, sRule.Length - (i + 7)));
                }
                else
                {
                    sVal1 = sRule;
                    sVal2 = "";
                }
            }
        }

        /// <summary>
        /// Lowercases and trims the operator text, then compares it with each lowercased localized
        /// operator name in turn. It returns the SQL form, "~" for in between or "!~" for not in
        /// between. If nothing matches, it returns null.
        /// </summary>
        private string StrOprToSgnOpr(string sStrOpr)
        {
            sStrOpr = sStrOpr.ToLower();
            var StrOprToSgnOpr = default(string);
            string op = Strings.Trim(sStrOpr);
            if (string.Compare(op, AssemblyResourceManager.GetString("Is_equal_to", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "="; else  //equal to
                if (string.Compare(op, AssemblyResourceManager.GetString("Is_null", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "IS NULL"; else  //is null
                    if (string.Compare(op, AssemblyResourceManager.GetString("Is_not_null", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "IS NOT NULL"; else  //is not null
                        if (string.Compare(op, AssemblyResourceManager.GetString("Is_not_equal_to", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "<>"; else  //is not equal to
                            if (string.Compare(op, AssemblyResourceManager.GetString("Is_like", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "LIKE"; else  //is like
                                if (string.Compare(op, AssemblyResourceManager.GetString("Is_not_like", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "NOT LIKE"; else  //is not like
                                    if (string.Compare(op, AssemblyResourceManager.GetString("Is_less_than", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "<"; else  //is less than
                                        if (string.Compare(op, AssemblyResourceManager.GetString("Is_less_than_or_equal_to", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "<="; else  //is less than or equal                   
                                        if (string.Compare(op, AssemblyResourceManager.GetString("Is_greater_than", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = ">"; else  //is greater than                   
                                            if (string.Compare(op, AssemblyResourceManager.GetString("Is_greater_than_or_equal_to", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = ">="; else  //is greater than or equal             
                                                if (string.Compare(op, AssemblyResourceManager.GetString("Is_in_between", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "~"; else  //is in between
                                                    if (string.Compare(op, AssemblyResourceManager.GetString("Is_not_in_between", CultureInfo).ToLower()) == 0) StrOprToSgnOpr = "!~";  //is not in between
            return StrOprToSgnOpr;
        }

        /// <summary>
        /// Public overload: a missing field is skipped rather than raised, and the call counts as
        /// external, so the SQL window is refreshed.
        /// </summary>
        public bool ParseOrderByStatement(string sOrderBy)
        {
            return ParseOrderByStatement(sOrderBy, false, false);
        }

        public bool ParseOrderByStatement(string sOrderBy, bool bRaiseErrorIfFieldNotFound)
        {
            return ParseOrderByStatement(sOrderBy, bRaiseErrorIfFieldNotFound, false);
        }

        /// <summary>
        /// bInternal is true only when called from ParseSQLStatement. It changes the method name
        /// used in error messages and leaves the SQL window refresh to the caller.
        /// </summary>
        private bool ParseOrderByStatement(string sOrderBy, bool bRaiseErrorIfFieldNotFound, bool bInternal)
        {
            // LoadVars and EnsureChildControls run first so that the list boxes exist and hold
            // their state before they are changed.
            LoadVars();
            EnsureChildControls();

            string[] vFlds;
            bool bDescending;
            int i;
            string sMethodName = StringType.FromObject(Interaction.IIf(bInternal, "ParseSQLStatement", "ParseOrderByStatement"));


            if (bDataBound)
            {
                // Delimiters are stripped so that each name can be looked up by GetKey. The comma
                // split then gives one entry for each order-by field.
                sOrderBy = sOrderBy.Replace(Convert.ToString(cFldDlm1), "");
                sOrderBy = sOrderBy.Replace(Convert.ToString(cFldDlm2), "");
                vFlds = sOrderBy.Split(Convert.ToChar(","));
                // Moving everything from oLst6 back to oLst5 makes the parsed statement replace
                // the current sort order rather than add to it.
                ListMoveAll(ref oLst6, ref oLst5);

                for (i = 0; i <= vFlds.GetUpperBound(0); i++)
                {
                    sOrderBy = vFlds[i];
                    // Only an exact, case-sensitive " DESC" suffix is recognised. "Name DESC"
                    // becomes "Name" with bDescending true.
                    if (string.Compare(Strings.Right(sOrderBy, 5), " DESC") == 0)
                    {
                        sOrderBy = Strings.Left(sOrderBy, sOrderBy.Length - 5);
                        bDescending = true;
                    }
                    else
                    {
                        bDescending = false;
                    }

                    if (!string.IsNullOrEmpty(GetKey(sOrderBy)))
                    {
                        oLst5.SelectedIndex = -1;
                        // The field is found in oLst5 by its display name, selected alone, and
                        // moved to oLst6 with " DESC" appended to its text when it is descending.
                        // The sort order therefore follows the order of the statement.
                        oLst5.Items.FindByText(StringType.FromObject(GetKeyVal(GetKey(sOrderBy), KeyValType.FIELD_DISP_NAME))).Selected = true;
                        ListMove(ref oLst5, ref oLst6, StringType.FromObject(Interaction.IIf(bDescending, " DESC", "")));
                    }
                    else if (bRaiseErrorIfFieldNotFound)
                        throw new Exception(sMethodName + ": Field(" + Strings.Trim(vFlds[i]) + ") not found in current data.");
                }
                if (!bInternal)
                    UpdateSQLWindow();
                return true;
            }
            else
            {    // not bDataBound
                throw new Exception((sMethodName + " method executed prior to DataBind.  The data must be bound in order to process a " + Interaction.IIf(bInternal, "SQL", "order by") + " statement."));
            }

        }

        /// <summary>
        /// Disables all twelve rule-editing buttons. The select parser calls this after it empties
        /// the selected-field list.
        /// </summary>
        private void DepressRuleButtons()
        {
            oCmd9.Enabled = false;
            oCmd10.Enabled = false;
            oCmd11.Enabled = false;
            oCmd12.Enabled = false;
            oCmdIsNull.Enabled = false;
            oCmdIsNotNull.Enabled = false;
            oCmd13.Enabled = false;
            oCmd14.Enabled = false;
            oCmd15.Enabled = false;
            oCmd16.Enabled = false;
            oCmd17.Enabled = false;
            oCmd18.Enabled = false;
        }

        public bool ParseSelectStatement(string sSelect)
        {
            return ParseSelectStatement(sSelect, false, false);
        }

        public bool ParseSelectStatement(string sSelect, bool bRaiseErrorIfFieldNotFound)
        {
            return ParseSelectStatement(sSelect, bRaiseErrorIfFieldNotFound, false);
        }

        /// <summary>
        /// Same pattern as the order-by parser, but applied to oLst1/oLst2. Fields are added to
        /// oLst2 in the order they appear in the select list.
        /// </summary>
        private bool ParseSelectStatement(string sSelect, bool bRaiseErrorIfFieldNotFound, bool bInternal)
        {
            LoadVars();
            EnsureChildControls();

            string[] vFlds;
            int i;
            string sMethodName = StringType.FromObject(Interaction.IIf(bInternal, "ParseSQLStatement", "ParseSelectStatement"));

            if (bDataBound)
            {
                sSelect = sSelect.Replace(Convert.ToString(cFldDlm1), "");
                sSelect = sSelect.Replace(Convert.ToString(cFldDlm2), "");
                vFlds = sSelect.Split(Convert.ToChar(","));
                ListMoveAll(ref oLst2, ref oLst1);
                DepressRuleButtons();

                for (i = 0; i <= vFlds.GetUpperBound(0); i++)
                {
                    if (!string.IsNullOrEmpty(GetKey(vFlds[i])))
                    {
                        oLst1.SelectedIndex = -1;
                        oLst1.Items.FindByText(StringType.FromObject(GetKeyVal(GetKey(vFlds[i]), KeyValType.FIELD_DISP_NAME))).Selected = true;
                        ListMove(ref oLst1, ref oLst2);
                    }
                    else if (bRaiseErrorIfFieldNotFound)
                        throw new Exception(sMethodName + ": Field(" + Strings.Trim(vFlds[i]) + ") not found in current data.");
                }
                if (!bInternal)
                    UpdateSQLWindow();
                return true;
            }
            else
            {    // not bDataBound
                throw new Exception((sMethodName + " method executed prior to DataBind.  The data must be bound in order to process a " + Interaction.IIf(bInternal, "SQL", "select") + " statement."));
            }
        }

        public bool ParseSQLStatement(string sSQL)
        {
            return ParseSQLStatement(sSQL, false);
        }

        /// <summary>
        /// Slicing mixes 0-based IndexOf with 1-based Mid and Right. For "SELECT a,b FROM t", i = 7
        /// and j = 11, so Mid(sSQL, 8, 3) gives "a,b" and the table starts at 1-based position 17,
        /// which is "t".
        /// </summary>
        public bool ParseSQLStatement(string sSQL, bool bRaiseErrorIfFieldNotFound)
        {
            LoadVars();
            EnsureChildControls();

            int i = sSQL.IndexOf(" ") + 1;
            int j = sSQL.IndexOf(" FROM ") + 1;
            string sTable, sOrderBy = "";
            string sSelect = Strings.Mid(sSQL, i + 1, j - i - 1);
            i = j + 6;
            // IndexOf returns -1 when the text is absent, so j is 0 in that case. j > 1 therefore
            // means the keyword was found.
            j = sSQL.IndexOf(" WHERE ", i) + 1;
            string sWhere;
            if (j > 1)  // Where clause exists
            {
                // j is the 1-based position of the space before " WHERE ", so j - i is the exact
                // length of the table name.
                sTable = Strings.Mid(sSQL, i, j - i);
                // Where exists
                i = j + 7;
                j = sSQL.IndexOf(" ORDER BY ", i) + 1;
                if (j > 1)
                {    // Order By exists
                    sWhere = Strings.Mid(sSQL, i, j - i);
                    // 10 is the length of " ORDER BY ", so Right takes everything after it as the
                    // order-by list.
                    i = j + 10;
                    sOrderBy = Strings.Right(sSQL, sSQL.Length - i + 1);
                }
                else
                {
                    sWhere = Strings.Right(sSQL, sSQL.Length - i + 1);
                }
                // Drops the first and last characters, which are the outer parentheses. For
                // example, "((a = 1) AND (b = 2))" becomes "(a = 1) AND (b = 2)".
                sWhere = Strings.Mid(sWhere, 2, sWhere.Length - 2);
            }
            else
            {
                sWhere = "";
                j = sSQL.IndexOf(" ORDER BY ", i) + 1;
                if (j > 1)
                {    // Order By exists
                    // Same offset as the WHERE branch: the order-by text starts 10 characters
                    // after the space at j.
                    sOrderBy = Strings.Right(sSQL, sSQL.Length - j + 1 - 10);
                    sTable = Strings.Mid(sSQL, i, j - i);
                }
                else
                {
                    sOrderBy = "";
                    // Without WHERE or ORDER BY, the table name runs to the end of the string.
                    // Here i is the 1-based start of the table name, so Right takes exactly the
                    // remainder.
                    sTable = Strings.Right(sSQL, sSQL.Length - i + 1);
                }
            }
            sTable = sTable.Replace(Convert.ToString(cFldDlm1), "");
            sTable = sTable.Replace(Convert.ToString(cFldDlm2), "");
            sTblName = sTable;
            // The table name is kept both in sTblName and in view state under the control ID.
            // LoadFields then runs with the new table set, before any field name is looked up.
            this.ViewState[this.ID + "_TblName"] = sTable;
            LoadFields();
            // Each parser either returns true or throws, so the parts run in the order select,
            // where, order by. Because they are internal calls, the refresh and rule count happen
            // once below.
            if (ParseSelectStatement(sSelect, bRaiseErrorIfFieldNotFound, true))
                if (string.Compare(sWhere, "") != 0)
                {
                    if (ParseWhereStatement(sWhere, bRaiseErrorIfFieldNotFound, true))
                        if (string.Compare(sOrderBy, "") != 0)
                            ParseOrderByStatement(sOrderBy, bRaiseErrorIfFieldNotFound, true);
                }
                else
                {
                    if (string.Compare(sOrderBy, "") != 0)
                        ParseOrderByStatement(sOrderBy, bRaiseErrorIfFieldNotFound, true);
                }
            UpdateSQLWindow();
            UpdateWhrCount();
            return true;
        }

        public bool ParseWhereStatement(string sWhere)
        {
            return ParseWhereStatement(sWhere, false, false);
        }

        public bool ParseWhereStatement(string sWhere, bool bRaiseErrorIfFieldNotFound)
        {
            return ParseWhereStatement(sWhere, bRaiseErrorIfFieldNotFound, false);
        }

        /// <summary>
        /// Clears oLst4 and walks the condition text one "(...)" group at a time. Each group
        /// becomes one rule line prefixed with its joining word.
        /// </summary>
        private bool ParseWhereStatement(string sWhere, bool bRaiseErrorIfFieldNotFound, bool bInternal)
        {
            LoadVars();
            EnsureChildControls();

            int openParenIndex, closingParenIndex;
            string sMethodName = StringType.FromObject(Interaction.IIf(bInternal, "ParseSQLStatement", "ParseWhereStatement"));

            if (bDataBound)
            {
                oLst4.Items.Clear();
                openParenIndex = 0;
                closingParenIndex = 0;
                bool bFirstRule = true;
                bool bFieldNotFound = false;
                string vtmp;
                while (true)
                {
                    try
                    {
                        openParenIndex = sWhere.IndexOf("(") + 1;
                        string andPhrase;
                        // The first rule is always joined with AND. A later rule uses AND if "and"
                        // appears in the text before its "(", and OR otherwise.
                        if (bFirstRule)
                        {
                            andPhrase = AssemblyResourceManager.GetString("AND", CultureInfo);
                            bFirstRule = false;
                        }
                        else
                        {
                            if (sWhere.ToLower().IndexOf("and", 0, openParenIndex) > 0)
                                andPhrase = AssemblyResourceManager.GetString("AND", CultureInfo);
                            else
                            {
                                andPhrase = AssemblyResourceManager.GetString("OR", CultureInfo);

                            }
                        }
                        // Both indexes are 1-based, and 0 means not found. The search for ")"
                        // starts at the matching "(".
                        closingParenIndex = sWhere.IndexOf(")", openParenIndex) + 1;
                        if (openParenIndex > 0)
                        {
                            // The taken span runs two characters past the group, and the
                            // parentheses are then removed. For "(a = 1) AND (b = 2)", open = 1
                            // and close = 7, so Mid gives "a = 1) ", which becomes "a = 1 ".
                            vtmp = Strings.Mid(sWhere, openParenIndex + 1, closingParenIndex - openParenIndex + 1);
                            vtmp = vtmp.Replace("(", "");
                            vtmp = vtmp.Replace(")", "");

                            // An empty group such as "()" ends the parse.
                            if (string.Compare(vtmp, "") == 0)
                            {
                                break;
                            }
                            vtmp = WhereToRule(vtmp);
                            if (!string.IsNullOrEmpty(vtmp))
                            {
                                // This line format, "(AND) rule ", is the one SplitRule expects.
                                oLst4.Items.Add("(" + andPhrase + ") " + vtmp + " ");
                            }
                            else if (bRaiseErrorIfFieldNotFound)
                            {
                                bFieldNotFound = true;
                                throw new Exception((sMethodName + ": Field not found in current data."));
                            }
                            // Stops when the ")" is the last character. Otherwise the text up to
                            // and including it is dropped, leaving for example " AND (b = 2)" for
                            // the next pass.
                            if (closingParenIndex == sWhere.Length)
                            {
                                break;
                            }
                            sWhere = Strings.Right(sWhere, sWhere.Length - closingParenIndex);
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A field that is not found is raised when requested. Any other parsing
                        // error ends the loop quietly and keeps the rules read so far.
                        if (bFieldNotFound)
                            throw;
                        break;
                    }
                }
                // Only external calls refresh the SQL window and the rule count. ParseSQLStatement
                // does both itself once all parts are parsed.
                if (!bInternal)
                    UpdateSQLWindow();
                if (!bInternal)
                    UpdateWhrCount();
                return true;
            }
            else
            {    // not bDataBound
                throw new Exception((sMethodName + " method executed prior to DataBind.  The data must be bound in order to process a " + Interaction.IIf(bInternal, "SQL", "where") + " statement."));
            }
        }

        /// <summary>
        /// Converts one SQL condition such as "&lt;field&gt; = 5" into rule text: the Filter_where
        /// word, the delimited display name, the operator text, then "the value(s): 5" or "another
        /// field: &lt;field&gt;". Returns null if the field is not in the current data.
        /// </summary>
        private string WhereToRule(string sWhr)
        {
            bool lDate = default;
            string WhereToRule = default;
            int i, eq;
            string sFld, sVal2;
            string sRule = AssemblyResourceManager.GetString("Filter_where", CultureInfo) + " ";
            // The field runs up to and including its closing delimiter. Delimiters are stripped
            // for the lookup, and the field is then rewritten with its display name between
            // delimiters.
            i = sWhr.IndexOf(cFldDlm2) + 1;
            sFld = Strings.Left(sWhr, i);
            string sVal;
            string temp = sFld.Replace(Convert.ToString(cFldDlm1), "");
            temp = temp.Replace(Convert.ToString(cFldDlm2), "");
            if (string.IsNullOrEmpty(GetKey(temp)))
                return WhereToRule; // not found in current data
            sFld = StringType.FromObject(Convert.ToString(cFldDlm1) + GetKeyVal(GetKey(temp), KeyValType.FIELD_DISP_NAME) + cFldDlm2);
            sWhr = Strings.Right(sWhr, sWhr.Length - i).Trim();

            if (string.Compare(GetKey(temp), "") != 0)
            { // found in current data
                string type = StringType.FromObject(GetKeyVal(GetKey(temp), KeyValType.FIELD_TYPE));

                // " AND " inside a single condition marks a between test. For "BETWEEN 1 AND 5",
                // sVal1 is the word after the first space, "1". The remainder "AND 5" then gives
                // sVal2 "5", and the two are joined with " .AND. " for SplitRule.
                if (Strings.InStr(sWhr, " AND ", CompareMethod.Text) > 1)
                {
                    sVal = "is in between";
                    i = sWhr.IndexOf(" ") + 1;
                    eq = sWhr.IndexOf(" ", i) + 1;
                    string sVal1 = Strings.Mid(sWhr, i + 1, eq - i - 1);
                    sWhr = Strings.Right(sWhr, sWhr.Length - eq);
                    i = sWhr.IndexOf(cFldDlm2) + 1;
                    i = sWhr.IndexOf(" ", i + 2) + 1;
                    sVal2 = Strings.Right(sWhr, sWhr.Length - i);
                    sWhr = sVal1 + " ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". " + sVal2; //AND
                }
                else if (Strings.InStr(sWhr, " OR ", CompareMethod.Text) > 1)
                {
                    sVal = "is not in between";
                    i = sWhr.IndexOf(" ") + 1;
                    eq = sWhr.IndexOf(" ", i) + 1;
                    string sVal1 = Strings.Mid(sWhr, i + 1, eq - i - 1);
                    sWhr = Strings.Right(sWhr, sWhr.Length - eq);
                    i = sWhr.IndexOf(cFldDlm2) + 1;
                    i = sWhr.IndexOf(" ", i + 2) + 1;
                    sVal2 = Strings.Right(sWhr, sWhr.Length - i);
                    sWhr = sVal1 + " ." + AssemblyResourceManager.GetString("AND", CultureInfo) + ". " + sVal2;
                }
                else if (string.Compare(Strings.Left(sWhr, 8), "NOT LIKE") == 0)
                {    // Not Like Criteria
                    // "NOT LIKE" is two words, so the operator runs to the second space. It is
                    // then turned into its localized text by SgnOprToStrOpr.
                    i = sWhr.IndexOf(" ");
                    i = sWhr.IndexOf(" ", i + 1);
                    sVal = SgnOprToStrOpr(Strings.Left(sWhr, i));
                    sWhr = Strings.Trim(Strings.Right(sWhr, sWhr.Length - i));
                    // A value that starts with the opening field delimiter names another field,
                    // not a literal. lDate records this.
                    if (string.Compare(Strings.Left(sWhr, 1), Convert.ToString(cFldDlm1)) == 0)
                        lDate = true;
                }
                else
                {
                    // Text containing both "is" and "null" is treated entirely as the operator.
                    // The rule is returned with no comma and no value, which matches SplitRule's
                    // null branch.
                    if (sWhr.ToLower().IndexOf("is") >= 0 & sWhr.ToLower().IndexOf("null") >= 0)
                    {
                        sVal = SgnOprToStrOpr(sWhr);
                        sRule += sFld + " " + sVal;
                        WhereToRule = sRule;
                        return WhereToRule;
                    }
                    // For single-word operators such as "=" or "LIKE", the operator is the first
                    // word and the rest is the value.
                    i = sWhr.IndexOf(" ");
                    sVal = SgnOprToStrOpr(Strings.Left(sWhr, i));
                    sWhr = Strings.Trim(Strings.Right(sWhr, sWhr.Length - i));
                    if (string.Compare(Strings.Left(sWhr, 1), Convert.ToString(cFldDlm1)) == 0)
                        lDate = true;
                }

                // When the value is another field, its name is replaced by that field's display
                // name, looked up through GetKey with its second argument true.
                if (lDate)
                {
                    string temp2 = sWhr.Replace(Convert.ToString(cFldDlm1), "");
                    temp2 = temp2.Replace(Convert.ToString(cFldDlm2), "");
                    temp2 = StringType.FromObject(GetKeyVal(GetKey(temp2, true), KeyValType.FIELD_DISP_NAME));
                    sWhr = Convert.ToString(cFldDlm1) + temp2 + Convert.ToString(cFldDlm2);
                }
                // The comma and the colon in this text are the markers SplitRule uses to find the
                // operator text and the values.
                sRule = StringType.FromObject(sRule + ((sFld + " " + sVal) + ", " + Interaction.IIf(lDate, AssemblyResourceManager.GetString("lower_another_field", CultureInfo) + ": ", AssemblyResourceManager.GetString("lower_the_value(s)", CultureInfo) + ": ") + sWhr));
                WhereToRule = sRule;
            }
            else
            {    // not found in current data
            }
            return WhereToRule;
        }

        /// <summary>
        /// Returns true when DateType.FromString can convert the text, and false when the
        /// conversion throws any exception.
        /// </summary>
        private bool CheckDate(string sV)
        {
            try
            {
                DateType.FromString(sV);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private DataSet DataViewToDataSet(DataView dvToConvert)
        {
            DataRow drNewRow;

            // Copy brings the schema and rows, and Clear then empties the rows. Only the rows
            // visible through the view are re-added, in the view's filtered and sorted order,
            // copied by column index.
            var dtCopy = new DataTable();
            dtCopy = dvToConvert.Table.Copy();
            dtCopy.Rows.Clear();
            int i, j;
            for (i = 0; i < dvToConvert.Count; i++)
            {
                drNewRow = dtCopy.NewRow();
                for (j = 0; j < dvToConvert.Table.Columns.Count; j++)
                    drNewRow[j] = dvToConvert[i][j];
                dtCopy.Rows.Add(drNewRow);
                drNewRow = null;
            }

            var dsCopy = new DataSet();
            dsCopy.Tables.Add(dtCopy);
            return dsCopy;
        }

        private void ListMove(ref ListBox lstFrom, ref ListBox lstTo)
        {
            ListMove(ref lstFrom, ref lstTo, "", false);
        }

        private void ListMove(ref ListBox lstFrom, ref ListBox lstTo, string sToken)
        {
            ListMove(ref lstFrom, ref lstTo, sToken, false);
        }

        /// <summary>
        /// Moves the selected item of lstFrom to the end of lstTo. With bRemoveToken it strips
        /// sToken from the end of the text when present; otherwise it appends sToken. The item
        /// value is kept unchanged.
        /// </summary>
        private void ListMove(ref ListBox lstFrom, ref ListBox lstTo, string sToken, bool bRemoveToken)
        {
            int indx = lstFrom.SelectedIndex;
            if (indx >= 0)
            {
                if (bRemoveToken)
                {
                    if (string.Compare(Strings.Right(lstFrom.SelectedItem.Text, sToken.Length), sToken) == 0)
                    { // Remove sToken
                        lstTo.Items.Add(new ListItem(Strings.Left(lstFrom.SelectedItem.Text, lstFrom.SelectedItem.Text.Length - sToken.Length), lstFrom.SelectedItem.Value));
                    }
                    else
                    {    // Leave sToken
                        lstTo.Items.Add(new ListItem(lstFrom.SelectedItem.Text, lstFrom.SelectedItem.Value));
                    }
                }
                else
                {    // Add sToken
                    lstTo.Items.Add(new ListItem(lstFrom.SelectedItem.Text + sToken, lstFrom.SelectedItem.Value));
                }
                lstFrom.Items.RemoveAt(indx);
                // Selection stays at the same index, moves back one if the last item was removed,
                // or becomes -1 if the list is now empty. For example, removing index 2 from three
                // items leaves index 1 selected.
                lstFrom.SelectedIndex = (int)Interaction.IIf(lstFrom.Items.Count == 0, -1, Interaction.IIf(indx > lstFrom.Items.Count - 1, indx - 1, indx));
            }
            else
            {    // Nothing Was Selected
                // Without a selection, a localized alert script is written to the page under the
                // "UserError" key. Page is passed by reference and then assigned back.
                Page page = this.Page;
                WriteJava(ref page, string.Format("alert('{0}');", AssemblyResourceManager.GetString("No_item", CultureInfo)), "UserError");
                this.Page = page;

            }
        }

        private void ListMoveAll(ref ListBox lstFrom, ref ListBox lstTo)
        {
            // Overloads of ListMoveAll that default sToken to "" and bRemoveToken to false.
            ListMoveAll(ref lstFrom, ref lstTo, "", false);
        }

        private void ListMoveAll(ref ListBox lstFrom, ref ListBox lstTo, string sToken)
        {
            ListMoveAll(ref lstFrom, ref lstTo, sToken, false);
        }



    }

}
