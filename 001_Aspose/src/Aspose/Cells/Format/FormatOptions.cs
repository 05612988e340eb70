/*
 * Holds the settings a formatter reads: the digits calculator, the globalization settings, and the
 * characters used for undisplayable content and for the question mark.
 */
namespace Aspose.Cells.Format
{
    internal class FormatOptions
    {

        internal IDigitsCalculator DigitsCalculator
        {
            get { return m_DigitsCalculator; }
            set { m_DigitsCalculator = value; }
        }

        internal GlobalizationSettings Globalization
        {
            get { return m_Globalization; }
            set { m_Globalization = value; }
        }

        internal char CharForUndisplayable
        {
            get { return m_CharForUndisplayable; }
            set { m_CharForUndisplayable = value; }
        }

        internal char CharForQuestionMark
        {
            get { return m_CharForQuestionMark; }
            set { m_CharForQuestionMark = value; }
        }

        private IDigitsCalculator m_DigitsCalculator = null;
        private GlobalizationSettings m_Globalization = null;
        /// <summary>
        /// Defaults: '#' for undisplayable content and '8' for the question mark character; the
        /// calculator and the globalization settings start as null.
        /// </summary>
        private char m_CharForUndisplayable = '#';
        private char m_CharForQuestionMark = '8';
    }
}
