/*
 * Base for digit calculators. Subclasses supply the width checks and the protected
 * GetMaxDigits(string). The public GetMaxDigits(string, bool) then adjusts that raw count for a
 * minus sign and caps it.
 */
namespace Aspose.Cells.Format
{


    /// <summary>
    /// 抽象的位数计算器。
    /// </summary>
    internal abstract class AbstractDigitsCalculator : IDigitsCalculator
    {

        /// <summary>
        /// 当前字符的最长副本。副本中未出现的字符，视为最长副本中不存在的。
        /// </summary>
        public abstract int GetMaxCount(string append, char c);

        public abstract int GetMaxCount(string append, string extend);

        /// <summary>
        /// 计算可显示位数.
        /// </summary>
        public abstract bool IsDisplayable(string content);

        public abstract int GetDisplayable(char[] cs);

        /// <summary>
        /// 打印时用，返回此文字可显示的最大的位数。
        /// </summary>
        /// <param name="append">前缀</param>
        /// <param name="negative">是否负数,需要考虑负号</param>
        /// <returns>最大可显示的整数</returns>
        public int GetMaxDigits(string append, bool negative)
        {
            // One slot is reserved for the minus sign, and the result is then clamped to 11. A raw
            // 13 with negative true becomes 12 and then 11, while a raw 8 becomes 7.
            int result = GetMaxDigits(append);
            if (negative)
            {
                result--;
            }
            return result > 11 ? 11 : result;
        }

        /// <summary>
        /// 将小数字可显示位数返回为整数。小数保留2位则乘以100.
        /// </summary>
        protected abstract int GetMaxDigits(string append);

        /// <summary>
        /// Virtual, and this base answers false.
        /// </summary>
        public virtual bool IsPrintView
        {
            get
            {
                return false;
            }
        }

        protected virtual double GetDigitWidth(DigitCalculatorFont calcFont)
        {
            return calcFont.GetDigitWidth(false, false, 1);
        }
    }
}
