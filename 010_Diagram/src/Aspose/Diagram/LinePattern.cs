using Aspose.Diagram;
using System;
using System.Linq;

namespace Aspose.Diagram
{
    /// <summary>
    /// Represents the line pattern for the shape.
    /// </summary>
    public class LinePattern
    {
        private LinePatternValue m_Value;
        /// <summary>
        /// Kept apart from Value so that a resolved value can be stored without changing the
        /// shape's own pattern.
        /// </summary>
        private LinePatternValue m_ActualValue;
        private UnitFormulaErr m_Ufe;
        private bool m_isThemed;

        public LinePattern(LinePatternValue value)
        {
            m_Value = value;
            // Starts with an undefined unit and empty formula and error, so IsDefault depends only
            // on Value and the themed flag.
            m_Ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
        }

        /// <summary>
        /// Does this contain all default values
        /// </summary>
        internal bool IsDefault
        {
            get
            {
                // ActualValue is ignored here, so a pattern whose only change is ActualValue still
                // counts as default.
                return m_Value == LinePatternValue.Undefined && m_Ufe.IsDefault() && !m_isThemed;
            }
        }


        /// <summary>
        /// IsThemed controls if the pattern value is used from the Theme or
        /// from the shape itself.
        /// </summary>
        public bool IsThemed
        {
            get
            {
                // Themed if the flag is set or if the formula matches a fixed string-table entry,
                // so setting the flag to false does not clear a themed formula.
                return m_isThemed || m_Ufe.F == StringTable.GetString2(-231421085);
            }
            set
            {
                m_isThemed = value;
            }
        }


        /// <summary>
        /// Allows the retrieval/modification of this  Line Pattern
        /// </summary>
        public LinePatternValue Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        internal LinePatternValue ActualValue
        {
            get { return m_ActualValue; }
            set { m_ActualValue = value; }
        }


        /// <summary>
        /// Is the Actual Value overridden by theme
        /// </summary>
        internal bool IsValueThemed
        {
            // Reports the stored flag alone, unlike IsThemed, which also checks the formula.
            get { return m_isThemed; }
        }


        /// <summary>
        /// Direct access to Units Values and Formulas as well as error
        /// </summary>
        public UnitFormulaErr Ufe
        {
            get { return m_Ufe; }
        }


        public override bool Equals(Object value)
        {
            bool result = false;

            if (value is LinePattern)
            {
                LinePattern t = (LinePattern)value;
                // Only Value and Ufe are compared; the themed flag and ActualValue play no part in
                // equality.
                result = (m_Value == t.Value) && this.m_Ufe.Equals(t.Ufe);
            }

            return result;
        }

        /// <summary>
        /// Suppress compiler warning "Overrides Equals, but not GetHashCode"
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
