/*
 * Bundles the parser settings: the two-digit-year base, the token inspector, parenthesis handling
 * and strict year-month-day order. Copy moves all four from another instance.
 */
namespace Aspose.Cells.Format
{
    /// <summary>
    /// 数值格式解析器时所采用的参数
    /// </summary>
    internal class ParseOptions
    {
        internal ParseOptions() { }

        /// <summary>
        /// The inspector is copied by reference, so both option objects then share one inspector
        /// instance.
        /// </summary>
        internal void Copy(ParseOptions source)
        {
            _baseForDoubleDigitYear = source._baseForDoubleDigitYear;
            _parseTokenInspector = source._parseTokenInspector;
            _allowParenthese = source._allowParenthese;
            _strictYmdOrder = source._strictYmdOrder;
        }

        /// <summary>
        /// 双位数the
        /// </summary>
        private int _baseForDoubleDigitYear = 2000;

        /// <summary>
        /// 设置或者获取双位数年转换4位数年时的起始年
        /// </summary>
        public int BaseForDoubleDigitYear
        {
            // Defaults to 2000; no range is checked on set.
            get { return _baseForDoubleDigitYear; }
            set { _baseForDoubleDigitYear = value; }
        }

        private IParseTokenInspector _parseTokenInspector;

        /// <summary>
        /// 设置或者获取检查员
        /// </summary>
        public IParseTokenInspector ParseTokenInspector
        {
            get { return _parseTokenInspector; }
            set { _parseTokenInspector = value; }
        }

        private bool _allowParenthese = true;

        /// <summary>
        /// 设置或者获取启用小括号的效果
        /// </summary>
        public bool AllowParenthese
        {
            get { return _allowParenthese; }
            set { _allowParenthese = value; }
        }

        private bool _strictYmdOrder = false;

        /// <summary>
        /// 是否要求严格按照预定的年月日顺序输入
        /// </summary>
        public bool StrictYmdOrder
        {
            // Defaults to false, so year, month and day order is not enforced unless this is set.
            get { return _strictYmdOrder; }
            set { _strictYmdOrder = value; }
        }
    }
}
