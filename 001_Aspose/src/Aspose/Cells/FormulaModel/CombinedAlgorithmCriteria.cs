/*
 * Evaluates a Criteria against item values in a combined calculation and gives the shared TRUE or
 * FALSE boolean nodes. Each item is first reduced with GetSingleValue under the stored relInfo.
 * With strictType the value's node type must also equal the criteria's KeyType and pass
 * MatchValue; otherwise Match alone decides. BuildItem and CalcDefault give the same result, Shift
 * does nothing and raw value mode is never on, so an instance's context only changes through
 * GetCopy.
 */
namespace Aspose.Cells.FormulaModel
{
    class CombinedAlgorithmCriteria : ICombinedAlgorithmSingle
    {
        private readonly FormulaCalcRelInfo _relInfo;
        private readonly Criteria _criteria;
        private readonly int _baseRow;
        private readonly int _baseCol;
        private readonly bool _strictType;
        /// <summary>
        /// Read once at construction and compared with each item's node type in strict mode.
        /// </summary>
        private readonly FormulaNodeType _type;

        public CombinedAlgorithmCriteria(FormulaCalcRelInfo relInfo, Criteria criteria, int baseRow, int baseCol, bool strictType)
        {
            _relInfo = relInfo;
            _criteria = criteria;
            _baseRow = baseRow;
            _baseCol = baseCol;
            _strictType = strictType;
            _type = criteria.KeyType;
        }

        /// <summary>
        /// The copy shares the criteria; a null relInfo keeps this instance's own.
        /// </summary>
        public ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmCriteria(
                relInfo == null ? _relInfo : relInfo,
                _criteria,
                _baseRow,
                _baseCol,
                _strictType);
        }

        public Criteria Criteria
        {
            get
            {
                return _criteria;
            }
        }

        /// <summary>
        /// Position changes have no effect here; only GetCopy with a new relInfo changes the
        /// context used.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
        }

        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            if (_strictType)
            {
                p = p.GetSingleValue(_relInfo);
                return (p.NodeType == _type && _criteria.MatchValue(p))
                    ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
            }
            else
            {
                return _criteria.Match(p.GetSingleValue(_relInfo))
                    ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
            }
        }

        /// <summary>
        /// denyRecursion is not used; the result equals BuildItem's.
        /// </summary>
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            if (_strictType)
            {
                p = p.GetSingleValue(_relInfo);
                return (p.NodeType == _type && _criteria.MatchValue(p))
                    ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
            }
            else
            {
                return _criteria.Match(p.GetSingleValue(_relInfo))
                    ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
            }
        }

        public bool RawValueMode
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public FormulaNodeType BaseType
        {
            get
            {
                return FormulaNodeType.Function;
            }
        }
    }
}
