/*
 * Abstract base for range-formula data wrappers that keep a default value, a base cell position
 * and option bits in the inherited _options: 128 marks idle, 256 row shifting and 512 column
 * shifting. The public constructor sets the shift bits from its flags. The protected copy
 * constructor takes the whole options value from the caller and copies only the default and the
 * base cell from the source. The stored default serves both default properties and the IsDefault
 * test.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class RangeDataWrapper2DCacheableForRangeFormula : RangeDataWrapperAbstract
    {
        protected const int MASK_IDLE = 128;
        protected const int MASK_SHIFTROW = 256;
        protected const int MASK_SHIFTCOL = 512;
        protected const int MASK_LASTDEFINED2 = 512;
        protected readonly IFormulaCalcNode _defaultValue;
        protected int _baseCellRow;
        protected int _baseCellCol;
        public RangeDataWrapper2DCacheableForRangeFormula(
          
          RefMode refMode, FormulaNodeType baseType,
          IFormulaCalcNode defaultValue,
          int baseCellRow,
          int baseCellCol,
          bool shiftRow,
          bool shiftCol) : base(refMode, baseType)
        {
            this._defaultValue = defaultValue;
            this._baseCellRow = baseCellRow;
            this._baseCellCol = baseCellCol;
            // Each shift bit is only ORed in when requested; a false flag leaves the options as
            // the base constructor set them.
            if (shiftRow)
                this._options |= 256;
            if (!shiftCol)
                return;
            this._options |= 512;
        }

        /// <summary>
        /// The source's options are not read, so the caller decides which bits carry over to the
        /// copy.
        /// </summary>
        protected RangeDataWrapper2DCacheableForRangeFormula(
          RangeDataWrapper2DCacheableForRangeFormula source,
          int options)
          : base(options)
        {
            this._defaultValue = source._defaultValue;
            this._baseCellRow = source._baseCellRow;
            this._baseCellCol = source._baseCellCol;
        }

        public override bool IsIdle
        {
          
          get
            {
                return (this._options & 128) != 0;
            }
            set
            {
                this.SetFlag(128, value);
            }
        }

        public override IFormulaCalcNode DefaultValue => this._defaultValue;

        public override IFormulaCalcNode DefaultValueWithoutRecursion => this._defaultValue;

        /// <summary>
        /// Compares against the stored default through the two-argument overload.
        /// </summary>
        public override bool IsDefault(IFormulaCalcNode value)
        {
            return IsDefault(value, this._defaultValue);
        }

        public override bool ShiftableRowForRangeFormula => (this._options & 256) != 0;

        public override bool ShiftableColumnForRangeFormula => (this._options & 512) != 0;
    }
}
