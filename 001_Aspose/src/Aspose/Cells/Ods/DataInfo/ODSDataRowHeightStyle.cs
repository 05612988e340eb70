/*
 * Describes one row style by three values: whether the optimal height is used, a fixed height, and
 * the page-break-before setting. The Equals overload lets a caller find an existing style with the
 * same values instead of creating another.
 */
using System;

namespace Aspose.Cells.Ods.DataInfo
{
    class ODSDataRowHeightStyle
    {
        private string m_name;
        private int m_rowHeight;
        private bool m_useOptimal;

        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal int RowHeight
        {
            get { return m_rowHeight; }
            set { m_rowHeight = value; }
        }

        internal bool UseOptimal
        {
            get { return m_useOptimal; }
            set { m_useOptimal = value; }
        }

        /// <summary>
        /// Defaults to Auto, which the parameterless constructor keeps.
        /// </summary>
        private ODSBreakBeforeType m_breakBefore = ODSBreakBeforeType.Auto;

        internal ODSBreakBeforeType BreakBefore
        {
            get { return m_breakBefore; }
            set { m_breakBefore = value; }
        }


        internal ODSDataRowHeightStyle(bool useOptimal, int height, ODSBreakBeforeType breakBeforeType)
        {
            m_rowHeight = height;
            m_useOptimal = useOptimal;
            m_breakBefore = breakBeforeType;
        }

        /// <summary>
        /// Leaves RowHeight at 0, UseOptimal false and Name null until the properties are set.
        /// </summary>
        internal ODSDataRowHeightStyle()
        {
        }


        /// <summary>
        /// Compares only the three layout values and ignores Name. Two styles with different names
        /// but equal values therefore match.
        /// </summary>
        internal bool Equals(bool useOptimal, int height, ODSBreakBeforeType pageBreak)
        {
            if (!useOptimal.Equals(m_useOptimal))
                return false;

            if (!height.Equals(m_rowHeight))
                return false;

            if (!pageBreak.Equals(m_breakBefore))
                return false;

            return true;
        }
    }
}
