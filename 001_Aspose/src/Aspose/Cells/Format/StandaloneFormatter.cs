/*
 * Formats cell values outside a workbook. A FormatRelInfo built from a region or culture supplies
 * formatters by format string or built-in number, and one reusable FormatOptions object is handed
 * to each formatter. A dynamic-font digit calculator is created from a default font and replaced
 * by OnDefaultFontChanged. It is attached to the options only for calls that pass a font and
 * width, or that resolve to a General formatter; the other calls clear it first.
 */
using System;
using System.Drawing;
using System.Globalization;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Format
{
    internal class StandaloneFormatter
    {
        private FormatRelInfo m_RelInfo;

        private CellsDigitCalculatorDynamicFont m_DigitCal;

        /// <summary>
        /// Shared across all Format calls. Each call sets DigitsCalculator before formatting, so no
        /// call inherits the previous call's setting.
        /// </summary>
        private FormatOptions m_FmtOpts = new FormatOptions();

        public StandaloneFormatter(CountryCode region, String defaultFontName, int defaultFontSize,
            FontStyle defaultFontStyle)
        {
            m_RelInfo = new FormatRelInfo(region);
            OnDefaultFontChanged(defaultFontName, defaultFontSize, defaultFontStyle);
        }


        public StandaloneFormatter(CultureInfo cultrue, String defaultFontName, int defaultFontSize,
            FontStyle defaultFontStyle)
        {
            m_RelInfo = new FormatRelInfo(cultrue);
            OnDefaultFontChanged(defaultFontName, defaultFontSize, defaultFontStyle);
        }

        public void OnDefaultFontChanged(String defaultFontName, int defaultFontSize, FontStyle defaultFontStyle)
        {
            // Replaces the calculator outright; later width-aware calls retarget its font per call
            // with SetFont.
            m_DigitCal = new CellsDigitCalculatorDynamicFont(defaultFontName, defaultFontSize,
                defaultFontStyle, false);
        }

        public FormattedInfo Format(Object value, String format, bool cache)
        {
            m_FmtOpts.DigitsCalculator = null;
            return m_RelInfo.GetFormatter(format, cache).Format(m_FmtOpts, value);
        }

        public FormattedInfo Format(Object value, int number)
        {
            m_FmtOpts.DigitsCalculator = null;
            return m_RelInfo.GetFormatter(number).Format(m_FmtOpts, value);
        }

        public FormattedInfo Format(Object value, String format, String fontName,
            int fontSize, FontStyle fontStyle, double width, bool cache)
        {
            // Font and width are written into the shared calculator, so its state is that of the
            // latest call.
            m_DigitCal.SetFont(fontName, fontSize, fontStyle);
            m_DigitCal.SetWidth(width);
            m_FmtOpts.DigitsCalculator = m_DigitCal;
            return m_RelInfo.GetFormatter(format, cache).Format(m_FmtOpts, value);
        }

        public FormattedInfo Format(Object value, Style style, double width, bool cache)
        {
            ICellsFormatter m_CellsFormatter;
            bool isGeneralFormatter = false;
            // value.GetType() requires a non-null value. The type code is used only to pick a
            // section of a conditional format.
            TypeCode typeCode = Type.GetTypeCode(value.GetType());

            // ***GeneralFormatter***
            if (style.InnerCustom == null || style.InnerCustom == "")
            {
                // With no custom format, number 0 means General and any other number selects a
                // built-in formatter.
                if (style.Number == 0)
                {
                    m_CellsFormatter = m_RelInfo.GeneralFormatter;
                    isGeneralFormatter = true;
                }
                else
                {
                    m_CellsFormatter = m_RelInfo.GetFormatter(style.Number);
                }
            }
            else
            {
                m_CellsFormatter = m_RelInfo.GetFormatter(style.InnerCustom, cache);

                // 针对数组格式单独处理
                if (m_CellsFormatter.NumberPatternType == NumberPatternType.Conditional)
                {
                    // A conditional format is narrowed to the section matching this value before
                    // deciding whether General applies.
                    m_CellsFormatter = ((FormatterCombination)m_CellsFormatter)
                        .GetFormatter(m_FmtOpts, typeCode, value);

                    if (m_CellsFormatter.NumberPatternType == NumberPatternType.General)
                    {
                        isGeneralFormatter = true;
                    }
                }
                else if (m_CellsFormatter.NumberPatternType == NumberPatternType.General)
                {
                    isGeneralFormatter = true;
                }
            }

            // Only General formatting receives the style's font and the column width through the
            // calculator; every other formatter gets null.
            if (isGeneralFormatter)
            {
                Font font = style.Font;
                m_DigitCal.SetFont(font.Name, font.Size, font.GetFontStyle());
                m_DigitCal.SetWidth(width);
                m_FmtOpts.DigitsCalculator = m_DigitCal;
            }
            else
            {
                m_FmtOpts.DigitsCalculator = null;
            }
            return m_CellsFormatter.Format(m_FmtOpts, value);
        }
    }
}
