/*
 * Base for range wrappers that read cells of an external sheet. It holds the relation info used to
 * turn raw cell data into formula nodes, a scratch CellData for each instance, and the node that
 * stands for an absent cell. Subclasses find a stored row and call GetValue to read one column
 * from it, falling back to the default node. They use IsDefaultValue to skip stored cells that
 * would read the same as an absent one.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Parser;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class RangeDataWrapperExternal : RangeDataWrapperAbstract
    {
        protected const int MASK_IDLE = 0x80;

        protected const int MASK_LASTDEFINED2 = 0x00000080;

        protected readonly FormulaCalcRelInfo _relInfo;

        protected readonly CellData _dataBuffer;

        protected readonly IFormulaCalcNode _defaultValue;


        protected RangeDataWrapperExternal(
            RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo,
            bool refreshError)
            : base(refMode, baseType)
        {
            _relInfo = relInfo;
            _dataBuffer = new CellData();
            if (refreshError)
            {
                // With refreshError an absent cell reads as the shared RefInstance error node,
                // otherwise as the null node.
                _defaultValue = FormulaNodeError.RefInstance;
            }
            else
            {
                _defaultValue = FormulaCalcNodeNull.Instance;
            }
        }

        protected RangeDataWrapperExternal(
            RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo,
            IFormulaCalcNode valDefault)
            : base(refMode, baseType)
        {
            _relInfo = relInfo;
            _dataBuffer = new CellData();
            _defaultValue = valDefault;
        }

        /// <summary>
        /// A null relInfo keeps the source's; the scratch buffer is new, so the copy never writes
        /// into the source's buffer.
        /// </summary>
        protected RangeDataWrapperExternal(RangeDataWrapperExternal source, FormulaCalcRelInfo relInfo)
            : base(source._options)
        {
            if (relInfo != null)
            {
                _relInfo = relInfo;
            }
            else
            {
                _relInfo = source._relInfo;
            }

            _dataBuffer = new CellData();
            _defaultValue = source._defaultValue;
        }

        public override bool IsIdle
        {
            get => (_options & MASK_IDLE) != 0;
            set => SetFlag(MASK_IDLE, value);
        }

        public override IFormulaCalcNode DefaultValue
        {
            get => _defaultValue;
        }

        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get => _defaultValue;
        }

        public override bool IsDefault(IFormulaCalcNode value)
        {
            // Reference comparison: only the exact default instance counts, not an equal node.
            return ReferenceEquals(value, _defaultValue);
        }

        /// <summary>
        /// True when a stored cell would read the same as the default: a null cell when the default
        /// is the null node, or an error cell with code 23 when the default is RefInstance.
        /// </summary>
        protected bool IsDefaultValue(CellData cd)
        {
            if (cd.RawType == RawCellValueType.Null)
            {
                return _defaultValue.IsNullNode;
            }

            return cd.RawType == RawCellValueType.Error
                   && (byte)cd.Value == 23
                   && ReferenceEquals(_defaultValue, FormulaNodeError.RefInstance);
        }

        protected IFormulaCalcNode GetValue(ExternalRow rowData, int column)
        {
            _dataBuffer.Column = (short)column;
            // GetPosition can move the buffer's column to another cell; only when it still equals
            // the requested column is that cell converted, otherwise the default is returned.
            int pos = rowData.GetPosition(_dataBuffer, -1, -1, true, true);
            if (_dataBuffer.Column == column)
            {
                _dataBuffer.Column--;
                rowData.ToCellData(pos, _dataBuffer);
                return FormulaNodeValueUtil.PlainDataToFormulaCalcNode(_dataBuffer, _relInfo);
            }

            return _defaultValue;
        }
    }
}
