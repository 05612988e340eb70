/*
 * Holds the fields of one Numbers format struct and converts them into an Excel number format
 * string kept in ExcelNumberFormat. Read fills the fields from a protobuf message and, when the
 * message ends, calls ToFormat. ToFormat uses the custom format string if there is one; otherwise
 * it picks a builder by format_type: ToNumber for 256 to 259, ToFraction for 262, and fixed
 * strings for a few other types. ToExcelCustom rewrites Numbers-style quoting, currency signs and
 * some special characters into Excel syntax. ToConditionFormat runs later, called by the owning
 * list reader, and wraps the finished string with bracketed conditional sections taken from
 * Conditions.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Aspose.Cells.Protobufs;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Tables;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Aspose.Cells.Numbers;
using Aspose.Cells.Charts;
using Aspose.Cells.Shapes;
using Aspose.Cells.Charts.Axes;
using Aspose.Cells.Charts.TGraphicElements;
using Aspose.Cells.Log;
using Aspose.Cells.DigitalSignature;
using Aspose.Cells.FileFormats;
using Aspose.Cells.CalcEngine;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Slicers;
using System.Linq;
using Aspose.Cells.DataValidations;
using Aspose.Cells.Connection;
using Aspose.Cells.CustomData;
using Aspose.Cells.Data;
using Aspose.Cells.WebExtensions;
using Aspose.Cells.Sorting;
using Aspose.Cells.ConditionalFormattings;
using Aspose.Cells.Numbers.ConditionalFormattings;
using Aspose.Cells.Numbers.DataValidations;
namespace Aspose.Cells.Numbers13
{
    internal class TSKFormatStructArchive
    {
        internal int format_type;
        int decimal_places;
        private string currency_code;
        int negative_style;
        bool show_thousands_separator;
        bool use_accounting_style;
        int custom_id = 17;
        internal uint duration_style;
        int duration_base;
        int base_places;
        bool base_use_minus_sign;
        int fraction_accuracy;
        bool suppress_date_format;
        bool suppress_time_format;
        string date_time_format;
        internal uint duration_unit_largest;
        internal uint duration_unit_smallest;
        string custom_format_string;
        bool requires_fraction_replacement;
        double scale_factor = 19;
        internal bool use_automatic_duration_units;
        internal TSPUUID custom_uid;
        internal TSKCustomFormatListArchive custom_format;

        [Internal.Porting.CXXRawPointerMember]
        Numbers13Data _Numbers13Data;
        int minInteger = 1;
        [Internal.Porting.CXXRawPointerMember]
        internal List<TSKCustomFormatArchiveCondition> Conditions = null;
        /// <summary>
        /// Set by ToFormat and possibly replaced by ToConditionFormat; stays null or empty when no
        /// branch assigns it.
        /// </summary>
        internal string ExcelNumberFormat;
        /// <summary>
        /// decimal_places 253 and format_type 270 remain in place when the message omits those
        /// fields; ToNumber tests for 253, and ToFormat assigns nothing for 270.
        /// </summary>
        internal TSKFormatStructArchive(Numbers13Data numbersData)
        {
            this._Numbers13Data = numbersData;
            decimal_places = 253;
            this.minInteger = 1;
            this.format_type = 270;
        }

        /// <summary>
        /// Builds Excel sections separated by ';', one per condition, each led by a bracketed
        /// comparison when the condition's value is nonzero. The struct's own format is appended as
        /// a last section when any comparison was written. For example, conditions (type 3, 100,
        /// format 0.0) and (type 1, 50, format 0) over an own format of 0.00 give
        /// [&gt;100]0.0;[&lt;50]0;0.00, with the number text coming from DoubleToStrG. Must run
        /// after ToFormat, because it reads both its own ExcelNumberFormat and that of each
        /// condition.
        /// </summary>
        internal void ToConditionFormat()
        {
            if (Conditions == null || Conditions.Count == 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            bool hasCond = false;
            for (int i = 0; i < Conditions.Count; i++)
            {
                TSKCustomFormatArchiveCondition cond = Conditions[i];
                // condition_value_dbl wins when it is nonzero; when both values are 0 no bracket
                // is written, so that condition's section carries no comparison.
                double d = cond.condition_value_dbl != 0 ? cond.condition_value_dbl : cond.condition_value;
                if (d != 0)
                {
                    hasCond = true;
                    sb.Append('[');
                    // condition_type values 0 to 4 map to =, <, <=, > and >=; any other type
                    // leaves only the number inside the brackets.
                    switch (cond.condition_type)
                    {
                        case 4: sb.Append(">="); break;
                        case 3: sb.Append(">"); break;
                        case 2: sb.Append("<="); break;
                        case 1: sb.Append("<"); break;
                        case 0: sb.Append("="); break;
                    }
                    sb.Append(Internal.Porting.PalFormatter.DoubleToStrG(d));
                    sb.Append(']');
                }

                // Reaching the fifth condition stops the loop before its format is written and
                // clears hasCond, so the struct's own format is not added as a trailing section.
                if (i == 4)
                {
                    hasCond = false;
                    break;
                }

                sb.Append(cond.condition_format.ExcelNumberFormat);

                if (i == Conditions.Count - 1)
                {
                    break;
                }

                sb.Append(';');
            }
            if (hasCond)
            {
                sb.Append(';');
                sb.Append(this.ExcelNumberFormat);
            }
            this.ExcelNumberFormat = sb.ToString();
        }
        /// <summary>
        /// Assembles the integer part, the decimal part, an optional E+ exponent and a % sign, then
        /// adds currency text and negative-number sections. Example: format_type 256,
        /// decimal_places 2, thousands separator on and negative_style 2 give
        /// #,##0.00_);(#,##0.00).
        /// </summary>
        void ToNumber()
        {
            int decimalPlace = decimal_places;
            int superPlace = -1;
            // Applies to more than 30 decimal places, the constructor default 253 being one such
            // value, combined with plain styling. Type 259 then gets a fixed scientific format,
            // and types other than 257 and 258 return with ExcelNumberFormat unchanged.
            if (decimal_places > 30)
            {
                if (negative_style == 0 && !show_thousands_separator && !use_accounting_style)
                {
                    if (format_type == 259)
                    {
                        this.ExcelNumberFormat = "0.################E+00";
                        return;
                    }
                    else if (format_type != 257 && format_type != 258 && format_type != 259)
                    {
                        return;
                    }
                }
            }
            if (format_type == 259)
            {
                superPlace = 1;
            }
            StringBuilder sb = new StringBuilder();
            // Separator formats pad the integer part out to a three-digit group; with minInteger 1
            // this writes #,## before the zero, giving #,##0.
            if (show_thousands_separator)
            {
                sb.Append("#,");
                if (minInteger < 3)
                {
                    for (int i = 0; i < 3 - minInteger; i++)
                    {
                        sb.Append('#');
                    }
                }
            }
            if (minInteger == 0)
            {
                if (!show_thousands_separator) sb.Append('#');
            }
            else
            {
                for (int i = 0; i < minInteger; i++)
                {
                    sb.Append('0');
                }
                // Reached for 256 with the default 253 decimal places only when a separator,
                // accounting style or negative style is set. It returns just the integer digits
                // and skips the currency and negative sections.
                if (this.format_type == 256 && decimalPlace == 253)
                {
                    this.ExcelNumberFormat = sb.ToString();
                    return;
                }
            }

            if (decimalPlace != 0)
            {
                if (!show_thousands_separator && minInteger == -1)
                {
                    sb.Append('0');
                }
                sb.Append('.');
                // Over 30 places writes 17 optional digits; otherwise zeros are capped at 15, so
                // decimal_places 20 gives a point followed by 15 zeros.
                if (decimalPlace > 30)
                {
                    for (int i = 0; i < 17; i++)
                    {
                        sb.Append('#');
                    }
                }
                else
                {
                    for (int i = 0; i < decimalPlace && i < 15; i++)
                    {
                        sb.Append('0');
                    }
                }
            }

            // Set only for 259, giving a one-digit exponent, such as 0.00E+0 for two decimal
            // places.
            if (superPlace != -1)
            {
                sb.Append("E+");
                for (int i = 0; i < superPlace; i++)
                {
                    sb.Append('0');
                }
            }

            if (format_type == 258)
            {
                sb.Append("%");
            }

            string s = sb.ToString();
            // Accounting style adds a second section that repeats the number in parentheses, with
            // each section led by the currency text and a '* ' fill. With an empty currency lookup
            // $ is used, for example $* 0.00;$* (0.00).
            if (this.use_accounting_style)
            {
                string c = FormattingHelper.GetCurrency(currency_code);
                string accString = string.IsNullOrEmpty(c) ? "$* " : c + "* ";
                sb.Insert(0, accString);
                sb.Append(";");
                sb.Append(accString);
                sb.Append("(");
                sb.Append(s);
                sb.Append(")");
            }
            else
            {
                string c = null;
                // A currency_code takes precedence; without one, only 257 gets a default $, for
                // example $0.00.
                if (!string.IsNullOrEmpty(currency_code))
                {
                    c = FormattingHelper.GetCurrency(currency_code);
                }
                else if (format_type == 257)
                {
                    c = "$";
                }
                if (!string.IsNullOrEmpty(c))
                {
                    sb.Insert(0, c);
                }

                // s now includes the currency prefix, so the negative section repeats it.
                s = sb.ToString();
                // negative_style 1 adds a red second section, 2 pads the positive section and puts
                // negatives in parentheses, and 3 does both; 0 and any other value add no second
                // section.
                switch (negative_style)
                {
                    case 1:
                        sb.Append(";[Red]");
                        sb.Append(s);
                        break;
                    case 2:
                        sb.Append("_);(");
                        sb.Append(s);
                        sb.Append(")");
                        break;
                    case 3:
                        sb.Append("_);[Red](");
                        sb.Append(s);
                        sb.Append(")");
                        break;
                }
            }
            this.ExcelNumberFormat = sb.ToString();
        }
        /// <summary>
        /// A negative fraction_accuracy gives that many ? digits in both numerator and denominator,
        /// so -3 gives # ???/???. Zero gives # ?/?. A positive value is written as a fixed
        /// denominator, with ceil(log10) numerator digits, so 16 gives # ??/16 and 100 gives #
        /// ??/100.
        /// </summary>
        void ToFraction()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("# ");
            int integerPlaces = fraction_accuracy;
            int fractionPlaces = fraction_accuracy;
            if (integerPlaces < 0)
            {
                integerPlaces = -fractionPlaces;
            }
            else if (integerPlaces == 0)
            {
                integerPlaces = 1;
            }
            else
            {
                integerPlaces = (int)Math.Ceiling(Math.Log10(integerPlaces));
            }

            for (int i = 0; i < integerPlaces; i++)
            {
                sb.Append('?');
            }
            sb.Append("/");
            if (fractionPlaces < 0)
            {
                fractionPlaces = -fractionPlaces;
                for (int i = 0; i < fractionPlaces; i++)
                {
                    sb.Append('?');
                }
            }
            else if (fractionPlaces == 0)
            {
                sb.Append('?');
            }
            else
            {
                string digits = Internal.Porting.PalFormatter.IntToStr(fractionPlaces);
                sb.Append(digits);
            }

            this.ExcelNumberFormat = sb.ToString();
        }
        /// <summary>
        /// A non-empty custom_format_string overrides format_type entirely. Types not listed, and
        /// 263 to 267, 269, 270 and 274, leave ExcelNumberFormat equal to custom_format_string,
        /// which is null or empty at that point.
        /// </summary>
        void ToFormat()
        {
            this.ExcelNumberFormat = custom_format_string;
            if (!String.IsNullOrEmpty(this.ExcelNumberFormat))
            {
                this.ExcelNumberFormat = ToExcelCustom(this.ExcelNumberFormat);
                return;
            }
            switch (format_type)
            {
                case 256:
                case 257:
                case 258:
                case 259:
                    ToNumber();
                    break;
                case 260:
                    this.ExcelNumberFormat = "@";
                    break;
                case 261:
                    // date_time_format must have been read from field 14, because ToExcelCustom
                    // needs a non-null string.
                    this.ExcelNumberFormat = ToExcelCustom(date_time_format);
                    break;
                case 262:
                    ToFraction();
                    break;
                case 263:
                case 264:
                case 265:
                case 266:
                case 267:
                    break;
                case 268:
                    this.ExcelNumberFormat = "";
                    break;
                case 269:
                    break;
                case 270:
                    break;
                //TSKFormatStruct::kDateFormatMMDYYYY
                case 272:
                    // The fixed pattern has no apostrophes and no special characters, so
                    // ToExcelCustom returns it as it is.
                    this.ExcelNumberFormat = ToExcelCustom("M/d/yyyy");
                    break;
                case 274:
                    break;
            }
        }
        /// <summary>
        /// Each field overwrites its earlier value, so a repeated field keeps the last one. The
        /// format string is built only when field index 0 ends the loop, after every field is
        /// known, so field order in the message does not matter.
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf)
        {
            int limit = impProtobuf.ReadLength();
            // Counts field 42 entries; each one gets a fresh TSKCustomFormatListArchive, and only
            // the last is kept in custom_format.
            int index = 0;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            ToFormat();
                            return;
                        }
                    case 1:
                        {
                            this.format_type = impProtobuf.ReadInt32();
                            break;
                        }
                    case 2:
                        {
                            this.decimal_places = impProtobuf.ReadInt32(); break;
                        }
                    case 3:
                        {
                            this.currency_code = impProtobuf.ReadString();
                            break;
                        }
                    case 4:
                        {
                            this.negative_style = impProtobuf.ReadInt32(); break;
                        }
                    case 5:
                        {
                            this.show_thousands_separator = impProtobuf.ReadBool(); break;
                        }
                    case 6:
                        {
                            this.use_accounting_style = impProtobuf.ReadBool(); break;
                        }
                    case 7:
                        {
                            this.duration_style = impProtobuf.ReadUInt32(); break;
                        }
                    case 11:
                        {
                            this.fraction_accuracy = impProtobuf.ReadInt32(); break;
                        }
                    case 14:
                        {
                            this.date_time_format = impProtobuf.ReadString(); break;
                        }
                    case 15:
                        {
                            this.duration_unit_largest = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 16:
                        {
                            this.duration_unit_smallest = impProtobuf.ReadUInt32();
                            break;
                        }
                    case 18:
                        {
                            this.custom_format_string = impProtobuf.ReadString(); break;
                        }
                    case 40:
                        {
                            this.use_automatic_duration_units = impProtobuf.ReadBool(); break;
                        }
                    case 41:
                        {
                            // When the struct is read by the list reader, that reader overwrites
                            // this with its own positional UUID after Read returns.
                            this.custom_uid = TSPUUID.Read(impProtobuf);
                            break;
                        }
                    case 42:
                        {
                            TSKCustomFormatListArchive tSKCustomFormatListArchive = new TSKCustomFormatListArchive(this._Numbers13Data);
                            tSKCustomFormatListArchive.ReadCustomFormatArchive(impProtobuf, index);
                            this.custom_format = tSKCustomFormatListArchive;
                            index++;
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Copies the pattern while turning apostrophe-quoted text into Excel quoting and expanding
        /// the currency sign; for format types 261 and 272 it also turns a into AM/PM.
        /// </summary>
        string ToExcelCustom(string str)
        {
            char[] chars = str.ToCharArray();
            StringBuilder sb = new StringBuilder(chars.Length);
            bool bConvert = false;
            for (int i = 0; i < chars.Length; i++)
            {
                // A quoted run is scanned up to its closing apostrophe, treating a doubled
                // apostrophe inside as a literal one; an unclosed run extends to the end of the
                // string.
                if (chars[i] == '\x0027')
                {
                    bool flag = false;
                    int j = i + 1;
                    for (; j < chars.Length; j++)
                    {
                        if (chars[j] == '\x0027')
                        {
                            if (j + 1 < chars.Length && chars[j + 1] == '\x0027')
                            {
                                flag = true;
                                j++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    if (flag)
                    {
                        // Four apostrophes in a row quote a single apostrophe and become a
                        // backslash followed by an apostrophe. Any other run with doubled
                        // apostrophes is put in double quotes, with each pair reduced to one, so
                        // 'it''s' becomes "it's".
                        if (j == i + 3)
                        {
                            sb.Append('\\');
                            sb.Append('\'');
                        }
                        else
                        {
                            sb.Append('\"');
                            for (int k = i + 1; k < j; k++)
                            {
                                sb.Append(chars[k]);
                                if (chars[k] == '\x0027')
                                {
                                    k++;
                                }
                            }
                            sb.Append('\"');
                        }
                    }
                    else
                    {
                        // A single quoted character is escaped with a backslash, so 'h' becomes
                        // \h; longer runs are wrapped in double quotes.
                        if (j == i + 2)
                        {
                            sb.Append('\\');
                            sb.Append(chars[i + 1]);
                        }
                        else
                        {
                            sb.Append('\"');
                            sb.Append(chars, i + 1, j - (i + 1));
                            sb.Append('\"');
                        }
                    }
                    // Jumping to j skips the run, and the loop's i++ then steps past the closing
                    // apostrophe.
                    i = j;
                }
                else if (chars[i] == '\x00A4')
                {
                    string s = FormattingHelper.GetCurrency(currency_code);
                    if (!string.IsNullOrEmpty(s))
                    {
                        sb.Append(s);
                    }
                    if (this.use_accounting_style)
                    {
                        sb.Append('*');
                    }
                }
                else if (chars[i] == '\x0061' && (this.format_type == 272 || this.format_type == 261))
                {
                    sb.Append("AM/PM");
                }
                else if (chars[i] == '\xE421')
                {
                    sb.Append('@');
                    sb.Append('\"');
                    bConvert = true;
                }
                else
                {
                    sb.Append(chars[i]);
                }
            }
            if (bConvert)
            {
                sb.Append('\"');
            }
            return sb.ToString();
        }
    }
}
