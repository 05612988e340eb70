/*
 * Gives fixed answers that depend on no font: a preset digit limit, an 11-character limit for all
 * other counts, and no print view.
 */
namespace Aspose.Cells.Format
{
    internal class CellsDigitCalculatorStatic : IDigitsCalculator
    {

        private int m_MaxDigits;
        private bool m_SignInclusive;

        internal CellsDigitCalculatorStatic(int maxDigits, bool signInclusive)
        {
            m_MaxDigits = maxDigits;
            m_SignInclusive = signInclusive;
        }

        public int GetMaxDigits(string append, bool negative)
        {
            // For negative numbers with signInclusive, one position is taken off; for example, 10
            // becomes 9. append is ignored.
            if (negative && m_SignInclusive)
            {
                return m_MaxDigits - 1;
            }
            return m_MaxDigits;
        }

        public int GetMaxCount(string append, char c)
        {
            return string.IsNullOrEmpty(append) ? 11 : 11 - append.Length;
        }

        public int GetMaxCount(string append, string extend)
        {
            // Integer division by the length of extend: append "ab" and extend "xy" give 9 / 2 =
            // 4.
            return (string.IsNullOrEmpty(append) ? 11 : 11 - append.Length)/extend.Length;
        }

        public bool IsDisplayable(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            return content.Length <= 11;
        }

        public int GetDisplayable(char[] cs)
        {
            return cs.Length < 11 ? cs.Length : 11;
        }

        public bool IsPrintView
        {
            get { return false; }
        }
    }
}
