/*
 * Pairs a name with a long value and records in m_copy whether the instance came from the copy
 * constructor; m_copy is true only after copying and returns to false whenever RawValue is
 * assigned.
 */
namespace Aspose.Cells.Rendering
{
    internal class AdjustValueEx
    {
        internal string m_name;
        private long m_value;
        internal bool m_copy = false;

        public long RawValue
        {
            get { return m_value; }
            set { m_value = value; m_copy = false; }
        }

        internal AdjustValueEx(string name, long value)
        {
            m_name = name;
            m_value = value;
        }

        internal AdjustValueEx(AdjustValueEx value)
        {
            m_name = value.m_name;
            m_value = value.m_value;
            m_copy = true;
        }
    }
}
