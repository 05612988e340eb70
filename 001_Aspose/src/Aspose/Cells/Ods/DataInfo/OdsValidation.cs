/*
 * Holds a data validation read from a content validation and applies it to a Validation. IsSame
 * compares the condition and the message settings but not Name, BaseCell, DisplayList or Areas, so
 * validations that differ only in where they apply compare equal. To copies the flags and texts,
 * then Parse turns the condition string into a validation type, operator and formulas with the
 * workbook's formula parser.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class OdsValidation
    {
        internal string Name;
        internal string Condition;
        internal string BaseCell;
        internal bool AllowEmptyCell;
        internal string HelpTitle;
        internal string HelpContent;
        internal bool HelpDisplay;
        internal string MessageTitle;
        internal string MessageContent;
        internal bool MessageDisplay;
        internal string MessageType;
        internal string DisplayList;
        internal AreaCollectionMergeAndConcat Areas;

        internal OdsValidation()
        {
            Areas = new AreaCollectionMergeAndConcat(4);
            // Blank cells are allowed unless this is set to false.
            AllowEmptyCell = true;
        }

        internal bool IsSame(OdsValidation dv)
        {
            return Condition == dv.Condition
                && AllowEmptyCell == dv.AllowEmptyCell
                && HelpTitle == dv.HelpTitle
                && HelpContent == dv.HelpContent
                && HelpDisplay == dv.HelpDisplay
                && MessageTitle == dv.MessageTitle
                && MessageContent == dv.MessageContent
                && MessageDisplay == dv.MessageDisplay
                && MessageType == dv.MessageType;
        }

        internal void To(Validation dv, ODSDataImpWorksheet data)
        {
            dv.mAreas = this.Areas;
            dv.IgnoreBlank = AllowEmptyCell;
            dv.ShowInput = HelpDisplay;
            dv.DisplayListOrder = this.DisplayList;
            // Input title and message are set only when the help is shown, and the error texts
            // only when the message is shown.
            if (HelpDisplay)
            {
                dv.InputTitle = HelpTitle;
                dv.InputMessage = HelpContent;
            }
            dv.ShowError = MessageDisplay;
            if (MessageDisplay)
            {
                dv.ErrorTitle = MessageTitle;
                dv.ErrorMessage = MessageContent;
                switch (MessageType)
                {
                    case "stop": dv.AlertStyle = ValidationAlertType.Stop; break;
                    case "warning": dv.AlertStyle = ValidationAlertType.Warning; break;
                    case "information": dv.AlertStyle = ValidationAlertType.Information; break;
                    // Any message type other than stop or warning, including none, maps to
                    // Information.
                    default: dv.AlertStyle = ValidationAlertType.Information; break;
                }
            }

            // Parsing runs last and may set the type, operator and formulas.
            this.Parse(dv, data);
        }

        private void Parse(Validation dv, ODSDataImpWorksheet data)
        {
            // A missing condition, or one with no opening parenthesis, allows any value.
            if (string.IsNullOrEmpty(this.Condition))
            {
                dv.Type = ValidationType.AnyValue;
                return;
            }
            string refersTo;
            int index = this.Condition.IndexOf('(');
            if (index == -1)
            {
                dv.Type = ValidationType.AnyValue;
                return;
            }
            string header = null;
            // An "of:" or "oooc:" prefix is left out of the function name, which is the text
            // before the first '('.
            if (this.Condition.StartsWith("of:"))
            {
                header = "of:";
            }
            else if (this.Condition.StartsWith("oooc:"))
            {
                header = "oooc:";
            }
            string func = (header != null) ?
                this.Condition.Substring(header.Length, index - header.Length) : this.Condition.Substring(0, index);
            refersTo = this.Condition;
            switch (func)
            {
                case "cell-content-is-time":
                    dv.Type = ValidationType.Time;
                    // Type checks keep only what follows the first "and ":
                    // "of:cell-content-is-whole-number() and cell-content()>5" leaves
                    // "cell-content()>5" for ParseFormatContion.
                    refersTo = GetContentCondition();
                    break;
                case "cell-content-is-date":
                    dv.Type = ValidationType.Date;
                    refersTo = GetContentCondition();
                    break;
                case "cell-content-is-whole-number":
                    dv.Type = ValidationType.WholeNumber;
                    refersTo = GetContentCondition();
                    break;
                case "cell-content-is-decimal-number":
                    dv.Type = ValidationType.Decimal;
                    refersTo = GetContentCondition();
                    break;
                case "cell-content-text-length":
                    dv.Type = ValidationType.TextLength;
                    // Text length keeps what follows the first ')': "cell-content-text-length()>3"
                    // leaves ">3".
                    index = this.Condition.IndexOf(')');
                    refersTo = this.Condition.Substring(index + 1).Trim();
                    break;
                case "cell-content-text-length-is-between":
                case "cell-content-text-length-is-not-between":
                    string[] formula = new string[2];
                    // Between forms fill both formulas themselves and return, so they skip the
                    // shared operator parsing below.
                    OdsCondFormats.ParseBetween(refersTo, index, formula);
                    dv.Type = ValidationType.TextLength;
                    dv.Operator = (func == "cell-content-text-length-is-between") ? OperatorType.Between : OperatorType.NotBetween;
                    dv.SetReadFormula(formula[0], formula[1], data.impWorkbook.odFormulaParser);
                    return;
                case "cell-content-is-in-list":
                    dv.Type = ValidationType.List;
                    this.ParseList(dv, index, data);
                    return;
                case "is-true-formula":
                    // The formula is the text between the first '(' and the last character, e.g.
                    // "is-true-formula(A1>0)" gives "=A1>0".
                    refersTo = this.Condition.Substring(index + 1, this.Condition.Length - index - 2);
                    dv.Type = ValidationType.Custom;
                    dv.SetReadFormula("=" + refersTo, null, data.impWorkbook.odFormulaParser);
                    return;
                default:
                    break;
            }

            // The four content types, text length and any unknown function, which keeps the full
            // condition, get their operator and formulas here.
            string[] formulaRefers = new string[2];
            dv.Operator = OdsCondFormats.ParseFormatContion(refersTo, formulaRefers);
            dv.SetReadFormula(formulaRefers[0], formulaRefers[1], data.impWorkbook.odFormulaParser);

        }

        private void ParseList(Validation dv, int index, ODSDataImpWorksheet data)
        {
            // The list source is the text between the first '(' and the final character, trimmed.
            string refersTo = this.Condition.Substring(index + 1, this.Condition.Length - index - 2).Trim();
            string sheetName;
            if (refersTo.StartsWith("["))
            {
                // Range case: the brackets are removed, the sheet name is taken before the first
                // dot without a leading '$', and ":." joins are collapsed. E.g. "[$Sheet2.A1:.A5]"
                // gives "='Sheet2'!A1:A5", or "=A1:A5" when Sheet2 is the validation's own sheet.
                refersTo = refersTo.Substring(1, refersTo.Length - 2);
                int indexDot = refersTo.IndexOf('.');
                if (indexDot != -1)
                {
                    sheetName = (refersTo[0] == '$') ? refersTo.Substring(1, indexDot - 1) : refersTo.Substring(0, indexDot);
                    refersTo = refersTo.Substring(indexDot + 1);
                    refersTo = refersTo.Replace(":.", ":");
                    if (sheetName == dv.m_Validations.Worksheet.Name)
                    {
                        refersTo = "=" + refersTo;
                    }
                    else
                    {
                        refersTo = "='" + sheetName + "'!" + refersTo;
                    }
                    dv.SetReadFormula(refersTo, null, data.impWorkbook.odFormulaParser);
                }
                else
                {
                    // Without a dot, the bracket contents are passed through unchanged.
                    dv.SetReadFormula(refersTo, null, data.impWorkbook.odFormulaParser);
                }
            }
            else
            {
                // Literal list: the separators between quoted items become commas, so "a";"b"
                // becomes ="a","b".
                refersTo = refersTo.Replace("\";\"", ",");
                dv.SetReadFormula("=" + refersTo, null, data.impWorkbook.odFormulaParser);
            }
        }

        private string GetContentCondition()
        {
            // Returns everything after the first "and ", trimmed.
            int index = this.Condition.IndexOf("and ");
            return this.Condition.Substring(index + 4).Trim();
        }

    }
}
