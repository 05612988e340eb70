/*
 * Substitutes any number of lambda parameter values. The name nodes are in _pns and their values
 * are in _pvs at the same absolute positions, _offset through _end - 1. SetParam fills _pvs, and
 * then the base BuildItem clones the expression and replaces each matching name. UpdateLambda
 * instead substitutes into the stored expression itself. _excludeFlags holds one zero-based flag
 * per parameter, marking names declared again by a nested LAMBDA or LET.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmLambdaUpdateMultiple : CombinedAlgorithmLambdaUpdatePlural, ICombinedAlgorithmMultiple, ICombinedAlgorithmPlural, ICombinedAlgorithm
    {
        private readonly IFormulaCalcNode[] _pns;
        private readonly IFormulaCalcNode[] _pvs;
        private readonly int _offset;
        private readonly int _end;
        private Aspose.Cells.Collections.BoolArray _excludeFlags;
        /// <summary>
        /// _pvs gets offset + count slots, so the parameter at pns[x] finds its value at pvs[x] and
        /// the slots below offset stay unused. For offset 1 and count 2, pvs has 3 slots and the
        /// values live at 1 and 2.
        /// </summary>
        public CombinedAlgorithmLambdaUpdateMultiple(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, IFormulaCalcNode[] pns, int offset, int count) : this(relInfo, expression, pns, new IFormulaCalcNode[offset + count], offset, count)
        {
        }
        public CombinedAlgorithmLambdaUpdateMultiple(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, IFormulaCalcNode[] pns, IFormulaCalcNode[] pvs, int offset, int count) : base(relInfo, expression)
        {
            _pns = pns;
            _pvs = pvs;
            _offset = offset;
            _end = offset + count;
            _excludeFlags = Aspose.Cells.Collections.BoolArray.CreateBoolArray(count);
        }
        /// <summary>
        /// The copy shares the name nodes but gets fresh exclusion flags and its own value array,
        /// with only the parameter slice copied.
        /// </summary>
        private CombinedAlgorithmLambdaUpdateMultiple(CombinedAlgorithmLambdaUpdateMultiple source) : base(source._relInfo, source._expression)
        {
            _pns = source._pns;
            _offset = source._offset;
            _end = source._end;
            _excludeFlags = Aspose.Cells.Collections.BoolArray.CreateBoolArray(_end - _offset);
            _pvs = new IFormulaCalcNode[source._pvs.Length];
            System.Array.Copy(source._pvs, _offset, _pvs, _offset, _end - _offset);
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaUpdateMultiple(this);
        }
        /// <summary>
        /// Unlike BuildItem, this rewrites the stored expression in place. The returned node is the
        /// value itself when the whole expression is one parameter name.
        /// </summary>
        internal IFormulaCalcNode UpdateLambda()
        {
            if (Process(_expression))
            {
                return _nodeHandlerResult;
            }
            return _expression;
        }
        protected override bool IsMatchedParameter(NameCommonInfo ni)
        {
            for (int x = _offset; x < _end; x++)
            {
                // Excluded parameters never match. The flag index x - _offset maps absolute
                // position x to its zero-based flag.
                if (!_excludeFlags[x - _offset] && ((FormulaCalcNodeName)_pns[x]).NameProps == ni)
                {
                    return true;
                }
            }
            return false;
        }
        protected override IFormulaCalcNode GetMatchedValue(NameCommonInfo ni)
        {
            for (int x = _offset; x < _end; x++)
            {
                if (!_excludeFlags[x - _offset] && ((FormulaCalcNodeName)_pns[x]).NameProps == ni)
                {
                    // A null value is only logged when debugging is enabled. It is still returned,
                    // which leaves the name unreplaced.
                    if (Aspose.Cells.Internal.Porting.PalDebugUtil.DebugEnabled() && _pvs[x] == null)
                    {
                        Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(x) + "th parameter value is null for LAMBDA, should be bug.");
                    }
                    return _pvs[x];
                }
            }
            return null;
        }
        /// <summary>
        /// The backup is a full copy, so exclusions made inside a nested scope are dropped when it
        /// is restored.
        /// </summary>
        protected override Aspose.Cells.Collections.BoolArray BackupExcludeFlags()
        {
            return (Aspose.Cells.Collections.BoolArray)_excludeFlags.GetCopy();
        }
        protected override void CheckExclusion(NameCommonInfo ni)
        {
            for (int x = _offset; x < _end; x++)
            {
                // Every position holding this name is excluded, not only the first one.
                if (((FormulaCalcNodeName)_pns[x]).NameProps == ni)
                {
                    _excludeFlags[x - _offset] = true;
                }
            }
        }
        protected override bool IsAllExcluded()
        {
            // True when no flag is false, that is, when the current scope declares every parameter
            // again.
            return !_excludeFlags.ContainsFalse();
        }
        protected override void RestoreExcludeFlags(Aspose.Cells.Collections.BoolArray backup)
        {
            _excludeFlags = backup;
        }
        public void ResetForItem()
        {
        }
        /// <summary>
        /// The index is used as given, while lookups read only _pvs[_offset] through _pvs[_end -
        /// 1].
        /// </summary>
        public bool SetParam(int index, IFormulaCalcNode p)
        {
            p.Cache(true);
            _pvs[index] = p;
            return false;
        }
    }
}
