/*
 * Picks one of several section formatters for a value by testing each section's condition in
 * order, falls back to a default formatter, and formats the value with the chosen formatter.
 * Numbers are passed as their absolute value unless that section is flagged to keep the sign. The
 * constructor works out those flags once from the operators and operands, and FormatDouble applies
 * them. IndexedColorProviderStatic is a palette of 56 colors indexed from 1; its default entries
 * come from a fixed table of packed RGB numbers.
 */
using System;
using System.Drawing;
using Aspose.Cells.Collections;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Format
{
    internal class FormatterCombination : AbstractCellsFormatter
    {
        /// <summary>
        /// Section formatters, paired with m_Conds by index; every lookup reads m_Conds[i] for each
        /// formatter index i, so m_Conds must be at least as long.
        /// </summary>
        private readonly ICellsFormatter[] m_FormattersWithCond;
        private readonly FormatSpecifiedCondition[] m_Conds;
        private readonly ICellsFormatter m_FormatterDefault;
        /// <summary>
        /// One flag per condition plus a last one for the default: true passes a negative value
        /// unchanged, false formats its absolute value.
        /// </summary>
        private readonly BoolArray m_HasPositive;

        internal FormatterCombination(CellsFormatterParams formatterParams,
            ICellsFormatter[] formattersWithCond,
            FormatSpecifiedCondition[] conds,
            ICellsFormatter formatterDefault
            ): base(formatterParams)
        {
            m_FormattersWithCond = formattersWithCond;
            m_Conds = conds;
            m_FormatterDefault = formatterDefault;

            // Sized conds.Length+1 so the default formatter's flag sits at index conds.Length.
            m_HasPositive= BoolArray.CreateBoolArray(conds.Length+1);
            // A lone condition without an operator keeps the sign; the default's flag then stays
            // false.
            if (conds.Length == 1 && conds[0].Operator == OperatorType.None)
            {
                m_HasPositive[0] = true;
                return;
            }
            int condNum = 0;
            bool hasEqual = false;
            bool stopped = false;
            // Walks the conditions until one without an operator or an unknown operator, and flags
            // it never reaches stay false. A lower bound keeps the sign, and so does an upper
            // bound that admits positive values: with LessThan 10, -5 keeps its sign, while with
            // LessThan 0 it is shown as 5.
            for (int i = 0; i < conds.Length && !stopped; i++)
            {
                switch (conds[i].Operator)
                {
                    case OperatorType.Equal:
                    case OperatorType.NotEqual:
                        condNum++;
                        hasEqual = true;
                        break;
                    case OperatorType.GreaterThan:
                    case OperatorType.GreaterOrEqual:
                        condNum++;
                        m_HasPositive[i] = true;
                        // A lower bound above zero counts like an equality test when later
                        // sections and the default are flagged.
                        if (conds[i].Operand > 0)
                        {
                            hasEqual = true;
                        }
                        break;
                    case OperatorType.LessThan:
                        condNum++;
                        if (conds[i].Operand > 0)
                        {
                            m_HasPositive[i] = true;
                        }
                        break;
                    case OperatorType.LessOrEqual:
                        condNum++;
                        if (conds[i].Operand >= 0)
                        {
                            m_HasPositive[i] = true;
                        }
                        break;
                    case OperatorType.None:
                        // A section without an operator keeps the sign after an equality-like test
                        // or after two or more conditions, the same rule used for the default.
                        if (hasEqual || condNum > 1)
                        {
                            m_HasPositive[i] = true;
                        }
                        stopped = true;
                        break;
                    default:
                        stopped = true;
                        break;
                }
            }
            if (hasEqual || condNum > 1)
            {
                m_HasPositive[conds.Length] = true;
            }
        }

        internal FormatSpecifiedCondition[] Conditions
        {
            get { return m_Conds; }
        }

        internal ICellsFormatter[] Formatters
        {
            get { return m_FormattersWithCond; }
        }

        internal ICellsFormatter DefaultFormatter
        {
            get { return m_FormatterDefault; }
        }

        /// <summary>
        /// Zero returns 0. With two or more sections, a positive value is rounded by the first
        /// section's formatter and a negative one, sign kept, by the second, but only for number,
        /// scientific and percent formatters; in every other case dv comes back as is. The section
        /// conditions are not tested here.
        /// </summary>
        internal override double PrecisionAsDisplayed(double dv)
        {
            if (NumberHelper.IsZero(dv))
            {
                return 0;
            }
            if (m_FormattersWithCond.Length >= 2)
            {
                ICellsFormatter formatter = dv > 0 ? m_FormattersWithCond[0] : m_FormattersWithCond[1];
                switch (formatter.NumberPatternType)
                {
                    case NumberPatternType.Number:
                    case NumberPatternType.Scientific:
                    case NumberPatternType.Percent:
                        return ((AbstractNumberFormatter)formatter).PrecisionAsDisplayed(dv);
                }
            }
            return dv;
        }

        #region IPatternFormatter 成员
        /// <summary>
        /// Numbers and dates go through condition matching with the sign rule. Other types take
        /// their formatter from GetFormatter, and a text section gets the extra true argument only
        /// when there are exactly three conditional sections and a default.
        /// </summary>
        public override FormattedInfo Format(FormatOptions options,
            System.TypeCode vt, Object value, NumberPatternType npt)
        {
            switch (vt)
            {
                case System.TypeCode.Int32:
                    // An Int32 is widened to double and follows the same path as a double.
                    return FormatDouble(options, (int)value, npt);
                case System.TypeCode.Double:
                    return FormatDouble(options, (double)value, npt);
                case System.TypeCode.DateTime:
                    return FormatDateTime(options, (DateTime)value, npt);
                default:
                    ICellsFormatter formatter = GetFormatter(options, vt, value);
                    if (formatter != null)
                    {
                        if (m_FormattersWithCond.Length == 3 && m_FormatterDefault != null
                            && formatter.NumberPatternType == NumberPatternType.Text)
                        {
                            return ((CellsTextFormatter)formatter).Format(options, vt, value, npt, true);
                        }
                        return formatter.Format(options, vt, value, npt);
                    }
                    // No matching section and no default gives an empty result.
                    return FormattedInfo.CreateEmptyInstance(npt, '\0');
            }
        }
        #endregion

        /// <summary>
        /// Null gives null; otherwise the type code comes from the runtime type and no options are
        /// passed.
        /// </summary>
        internal ICellsFormatter GetFormatter(object value)
        {
            if (value == null)
            {
                return null;
            }
            return GetFormatter(null, Type.GetTypeCode(value.GetType()), value);
        }

        /// <summary>
        /// Returns the formatter of the first condition the value matches, or the default, which
        /// may be null; the sign flags play no part in the choice.
        /// </summary>
        internal ICellsFormatter GetFormatter(FormatOptions options, double dv)
        {
            for (int i = 0; i < m_FormattersWithCond.Length; ++i)
            {
                if (m_Conds[i].IsMatched(dv))
                {
                    return m_FormattersWithCond[i];
                }
            }
            return m_FormatterDefault;
        }

        internal ICellsFormatter GetFormatter(FormatOptions options, DateTime dt)
        {
            double dv = ToDouble(dt);
            for (int i = 0; i < m_FormattersWithCond.Length; ++i)
            {
                if (m_Conds[i].IsMatched(dv))
                {
                    return m_FormattersWithCond[i];
                }
            }
            return m_FormatterDefault;
        }

        /// <summary>
        /// Int32, Double and DateTime use the numeric overloads, an int converting to double.
        /// Strings and booleans go straight to the default when one exists; otherwise they and all
        /// other types are tested with the type-aware IsMatched, which also gets the Date1904 flag
        /// from m_Params.FormatRelInfo.
        /// </summary>
        internal ICellsFormatter GetFormatter(FormatOptions options, TypeCode type, Object value)
        {
            switch (type)
            {
                case TypeCode.Int32:
                    return GetFormatter(options, (int)value);
                case TypeCode.Double:
                    return GetFormatter(options, (double)value);
                case TypeCode.DateTime:
                    return GetFormatter(options, (DateTime)value);
                case TypeCode.String:
                case TypeCode.Boolean:
                    if (m_FormatterDefault != null)
                    {
                        return m_FormatterDefault;
                    }
                    break;
            }
            for (int i = 0; i < m_FormattersWithCond.Length; ++i)
            {
                if (m_Conds[i].IsMatched(type, value, m_Params.FormatRelInfo.Date1904))
                {
                    return m_FormattersWithCond[i];
                }
            }
            return m_FormatterDefault;
        }

        /// <summary>
        /// A null value, or one that neither a section nor the default accepts, reports General.
        /// </summary>
        internal NumberCategoryType GetNumberCategoryType(object value)
        {
            if (value == null)
            {
                return NumberCategoryType.General;
            }
            ICellsFormatter formatter = GetFormatter(null, Type.GetTypeCode(value.GetType()), value);
            if (formatter == null)
            {
                return NumberCategoryType.General;
            }
            return formatter.NumberCategoryType;
        }

        /// <summary>
        /// Unlike the one-argument overload, a null value reports this combination's own category
        /// instead of General.
        /// </summary>
        internal NumberCategoryType GetNumberCategoryType(TypeCode type, object value)
        {
            if (value == null)
            {
                return this.NumberCategoryType;
            }
            ICellsFormatter formatter = GetFormatter(null, type, value);
            if (formatter == null)
            {
                return NumberCategoryType.General;
            }
            return formatter.NumberCategoryType;
        }


        /// <summary>
        /// Text section formatters are always called with the extra true argument here; all others
        /// get the plain call.
        /// </summary>
        private FormattedInfo FormatWithFormatter(ICellsFormatter formatter,
            FormatOptions options, System.TypeCode vt, Object value, NumberPatternType npt)
        {
            if (formatter.NumberPatternType == NumberPatternType.Text)
            {
                return ((CellsTextFormatter)formatter).Format(options, vt, value, npt, true);
            } 
            return formatter.Format(options, vt, value, npt);
        }

        /// <summary>
        /// A date section receives both the DateTime and its double form, and any other section
        /// formats the double. No sign flag is applied here, unlike FormatDouble.
        /// </summary>
        private FormattedInfo FormatDateTime(FormatOptions options, DateTime dt, NumberPatternType npt)
        {
            double dv = ToDouble(dt);
            ICellsFormatter formatter = GetFormatter(options, dv);
            if (formatter != null)
            {
                if (formatter.NumberPatternType == NumberPatternType.DateTime)
                {
                    return ((AbstractDateFormatter)formatter).Format(options, dt, dv, true, npt);
                }
                else
                {
                    return FormatWithFormatter(formatter, options, System.TypeCode.Double, dv, npt);
                }
            }
            return FormattedInfo.CreateEmptyInstance(npt, '\0');
        }

        /// <summary>
        /// The first matching condition wins. The value is negated when it is negative and that
        /// section's flag is false, so such a section shows no minus sign of its own; the default
        /// uses the flag at index m_Conds.Length.
        /// </summary>
        private FormattedInfo FormatDouble(FormatOptions options, double dv, NumberPatternType npt)
        {
            for (int i = 0; i < m_FormattersWithCond.Length; ++i)
            {
                if (m_Conds[i].IsMatched(dv))
                {
                    return FormatWithFormatter(m_FormattersWithCond[i], options, System.TypeCode.Double,
                        (dv < 0 && !m_HasPositive[i]) ? -dv : dv, npt);
                }
            }
            if (m_FormatterDefault != null)
            {
                return FormatWithFormatter(m_FormatterDefault, options, System.TypeCode.Double,
                    (dv < 0 && !m_HasPositive[m_Conds.Length]) ? -dv : dv, npt);
            }
            return FormattedInfo.CreateEmptyInstance(npt, '\0');
        }

        public override NumberPatternType NumberPatternType
        {
            get { return NumberPatternType.Conditional; }
        }

        /// <summary>
        /// Reports the category of the first section, then of the default, whose pattern is number,
        /// scientific, percent or text. Failing both, it takes the first section's category, so at
        /// least one section must exist.
        /// </summary>
        public override NumberCategoryType NumberCategoryType
        {
            get
            {
                foreach (ICellsFormatter formatter in m_FormattersWithCond)
                {
                    switch (formatter.NumberPatternType)
                    {
                        case NumberPatternType.Number:
                        case NumberPatternType.Scientific:
                        case NumberPatternType.Percent:
                        case NumberPatternType.Text:
                            return formatter.NumberCategoryType;
                    }
                }
                if (m_FormatterDefault != null)
                {
                    switch (m_FormatterDefault.NumberPatternType)
                    {
                        case NumberPatternType.Number:
                        case NumberPatternType.Scientific:
                        case NumberPatternType.Percent:
                        case NumberPatternType.Text:
                            return m_FormatterDefault.NumberCategoryType;
                    }
                }
                return m_FormattersWithCond[0].NumberCategoryType;
            }
        }

        /// <summary>
        /// Updates every section and then the default, returning false at the first one that
        /// refuses; later ones are left as they were.
        /// </summary>
        public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
        {
            foreach(ICellsFormatter tf in m_FormattersWithCond)
            {
                if (!tf.OnFormatRelInfoChanged(relInfo))
                {
                    return false;
                }
            }
            if (m_FormatterDefault != null)
            {
                if (!m_FormatterDefault.OnFormatRelInfoChanged(relInfo))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Maps palette indices 1 to 56 onto a color array, returning Color.Empty outside that range.
    /// </summary>
    internal class IndexedColorProviderStatic : IIndexedColorProvider
    {
        #region IIndexedColorProvider 成员

        private Color[] m_Colors;


        /// <summary>
        /// Fills all 56 entries from GetDefaultColor for indices 1 to 56.
        /// </summary>
        internal IndexedColorProviderStatic()
        {
            m_Colors = new Color[56];
            for (int i = 0; i < m_Colors.Length; i++)
            {
                m_Colors[i] = GetDefaultColor(i + 1);
            }
        }

        /// <summary>
        /// Keeps the passed array itself, so later changes to it show through; GetColor expects it
        /// to hold at least 56 entries.
        /// </summary>
        internal IndexedColorProviderStatic(Color[] colors)
        {
            m_Colors = colors;
        }


        #region IIndexedColorProvider 成员

        /// <summary>
        /// Index 1 reads m_Colors[0]; indices outside 1..56 give Color.Empty without touching the
        /// array.
        /// </summary>
        public Color GetColor(int index)
        {
            if (index < 1 || index > 56)
            {
                return Color.Empty;
            }
            return m_Colors[index - 1];
        }

        #endregion

        #endregion
        /// <summary>
        /// Switches on index + 7, so the valid indices 1..56 select cases 8 to 63.
        /// </summary>
        internal static Color GetDefaultColor(int index)
        {
            if (index < 1 || index > 56)
            {
                return Color.Empty;
            }
            switch (index + 7)
            {
                case 0:
                    return FromRgb(0);
                case 1:
                    return FromRgb(0x00FFFFFF);
                case 2:
                    return FromRgb(0x000000FF);
                case 3:
                    return FromRgb(0x0000FF00);
                case 4:
                    return FromRgb(0x00FF0000);
                case 5:
                    return FromRgb(0x0000FFFF);
                case 6:
                    return FromRgb(0x00FF00FF);
                case 7:
                    return FromRgb(0x00FFFF00);
                case 8:
                    return FromRgb(0x00000000);
                case 9:
                    return FromRgb(0x00FFFFFF);
                case 10:
                    return FromRgb(0x000000FF);
                case 11:
                    return FromRgb(0x0000FF00);
                case 12:
                    return FromRgb(0x00FF0000);
                case 13:
                    return FromRgb(0x0000FFFF);
                case 14:
                    return FromRgb(0x00FF00FF);
                case 15:
                    return FromRgb(0x00FFFF00);
                case 16:
                    return FromRgb(0x00000080);
                case 17:
                    return FromRgb(0x00008000);
                case 18:
                    return FromRgb(0x00800000);
                case 19:
                    return FromRgb(0x00008080);
                case 20:
                    return FromRgb(0x00800080);
                case 21:
                    return FromRgb(0x00808000);
                case 22:
                    return FromRgb(0x00C0C0C0);
                case 23:
                    return FromRgb(0x00808080);
                case 24:
                    return FromRgb(0x00FF9999);
                case 25:
                    return FromRgb(0x00663399);
                case 26:
                    return FromRgb(0x00CCFFFF);
                case 27:
                    return FromRgb(0x00FFFFCC);
                case 28:
                    return FromRgb(0x00660066);
                case 29:
                    return FromRgb(0x008080FF);
                case 30:
                    return FromRgb(0x00CC6600);
                case 31:
                    return FromRgb(0x00FFCCCC);
                case 32:
                    return FromRgb(0x00800000);
                case 33:
                    return FromRgb(0x00FF00FF);
                case 34:
                    return FromRgb(0x0000FFFF);
                case 35:
                    return FromRgb(0x00FFFF00);
                case 36:
                    return FromRgb(0x00800080);
                case 37:
                    return FromRgb(0x00000080);
                case 38:
                    return FromRgb(0x00808000);
                case 39:
                    return FromRgb(0x00FF0000);
                case 40:
                    return FromRgb(0x00FFCC00);
                case 41:
                    return FromRgb(0x00FFFFCC);
                case 42:
                    return FromRgb(0x00CCFFCC);
                case 43:
                    return FromRgb(0x0099FFFF);
                case 44:
                    return FromRgb(0x00FFCC99);
                case 45:
                    return FromRgb(0x00CC99FF);
                case 46:
                    return FromRgb(0x00FF99CC);
                case 47:
                    return FromRgb(0x0099CCFF);
                case 48:
                    return FromRgb(0x00FF6633);
                case 49:
                    return FromRgb(0x00CCCC33);
                case 50:
                    return FromRgb(0x0000CC99);
                case 51:
                    return FromRgb(0x0000CCFF);
                case 52:
                    return FromRgb(0x000099FF);
                case 53:
                    return FromRgb(0x000066FF);
                case 54:
                    return FromRgb(0x00996666);
                case 55:
                    return FromRgb(0x00969696);
                case 56:
                    return FromRgb(0x00663300);
                case 57:
                    return FromRgb(0x00669933);
                case 58:
                    return FromRgb(0x00003300);
                case 59:
                    return FromRgb(0x00003333);
                case 60:
                    return FromRgb(0x00003399);
                case 61:
                    return FromRgb(0x00663399);
                case 62:
                    return FromRgb(0x00993333);
                case 63:
                    return FromRgb(0x00333333);
                default:
                    return Color.Empty;
            }
        }

        #region IIndexedColorProvider 成员


        /// <summary>
        /// Reads red from the low byte, green from the next and blue from the third, ignoring the
        /// top byte; the color is fully opaque. 0x00332211 gives red 0x11, green 0x22, blue 0x33.
        /// </summary>
        private static Color FromRgb(int colorNumber)
        {
            int red = colorNumber & 0x000000ff;
            int green = (colorNumber & 0x0000ff00) >> 8;
            int blue = (colorNumber & 0x00ff0000) >> 16;

            return Color.FromArgb(red, green, blue);
        }

        #endregion
    }
}
