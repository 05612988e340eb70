/*
 * Defines small per-item strategies used when a formula is evaluated item by item, such as array
 * elements or range cells, plus accumulators for functions over pairs of numbers. Each
 * ICombinedAlgorithm variant takes its argument values through SetParam1/SetParam2,
 * SetParam(index, …) or a single argument p. It then yields the item's value from BuildItem, which
 * gives an unevaluated node, or from CalcDefault, which gives a computed value. A true return from
 * a setter means the outcome is already fixed, for example by an error or a deciding boolean, and
 * InterruptedValue then reports it. Several classes reuse one mutable node or accumulator between
 * items, so their calls must run in order, one item at a time. GetCopy gives each relative context
 * its own instance, or the same one where that state is not tied to a context.
 */
using System;
using System.Collections.Generic;

using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Rendering;
using Aspose.Cells.Ss;
using Aspose.Cells.Tables;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Substitutes values for two LAMBDA parameters in _expression, using the base class's Process
    /// with the matching and exclusion hooks overridden below.
    /// </summary>
    internal class CombinedAlgorithmLambdaUpdateTwo : CombinedAlgorithmLambdaUpdatePlural, ICombinedAlgorithmTwo
    {
        /// <summary>
        /// Parameter names are identified by object reference, never by comparing their text.
        /// </summary>
        readonly NameCommonInfo _pn1;
        readonly NameCommonInfo _pn2;
        /// <summary>
        /// Each flag becomes true when CheckExclusion meets the matching parameter name.
        /// BackupExcludeFlags snapshots both flags and RestoreExcludeFlags puts them back.
        /// </summary>
        bool _exclude1 = false;
        bool _exclude2 = false;
        /// <summary>
        /// Current values bound to the two parameters, set by UpdateLambda or by
        /// SetParam1/SetParam2.
        /// </summary>
        IFormulaCalcNode _pv1;
        IFormulaCalcNode _pv2;

        public CombinedAlgorithmLambdaUpdateTwo(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression,
            NameCommonInfo pn1, NameCommonInfo pn2) : base(relInfo, expression)
        {
            this._pn1 = pn1;
            this._pn2 = pn2;
        }
        /// <summary>
        /// The copy shares the names and current values, but both exclusion flags start false
        /// again.
        /// </summary>
        private CombinedAlgorithmLambdaUpdateTwo(CombinedAlgorithmLambdaUpdateTwo source) : base(source._relInfo, source._expression)
        {
            this._pn1 = source._pn1;
            this._pn2 = source._pn2;
            this._pv1 = source._pv1;
            this._pv2 = source._pv2;
        }

        /// <summary>
        /// The relInfo argument is not used; the copy keeps the source's _relInfo and _expression.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaUpdateTwo(this);
        }
        /// <summary>
        /// Stores both values, then runs Process over the expression. If Process reports a rewrite,
        /// the rewritten node in _nodeHandlerResult is returned; otherwise the original expression
        /// is returned unchanged.
        /// </summary>
        internal IFormulaCalcNode UpdateLambda(IFormulaCalcNode v1, IFormulaCalcNode v2)
        {
            v1.Cache(true);
            v2.Cache(true);

            _pv1 = v1;
            _pv2 = v2;

            if (Process(_expression))
            {
                return _nodeHandlerResult;
            }
            return _expression;
        }

        /// <summary>
        /// Reference equality means a different NameCommonInfo instance carrying the same name is
        /// not treated as a parameter.
        /// </summary>
        protected override bool IsMatchedParameter(NameCommonInfo ni)
        {
            return ReferenceEquals(ni, _pn1) || ReferenceEquals(ni, _pn2);
        }
        /// <summary>
        /// Returns null for any other name. A null bound value is returned as it is and is only
        /// logged when debugging is enabled.
        /// </summary>
        protected override IFormulaCalcNode GetMatchedValue(NameCommonInfo ni)
        {
            if (ReferenceEquals(ni, _pn1))
            {
                if (PalDebugUtil.DebugEnabled() && _pv1 == null)
                {
                    PalDebugUtil.Debug("First parameter value is null for LAMBDA, should be bug.");
                }
                return _pv1;
            }
            if (ReferenceEquals(ni, _pn2))
            {
                if (PalDebugUtil.DebugEnabled() && _pv2 == null)
                {
                    PalDebugUtil.Debug("Second parameter value is null for LAMBDA, should be bug.");
                }
                return _pv2;
            }
            return null;
        }
        /// <summary>
        /// Index 0 holds the first parameter's flag and index 1 the second's; RestoreExcludeFlags
        /// reads them back in the same order.
        /// </summary>
        protected override BoolArray BackupExcludeFlags()
        {
            BoolArray ba = BoolArray.CreateBoolArray(2);
            ba[0] = _exclude1;
            ba[1] = _exclude2;
            return ba;
        }
        /// <summary>
        /// _pn1 is tested first. If both fields refer to the same object, only _exclude1 is ever
        /// set, so IsAllExcluded then stays false.
        /// </summary>
        protected override void CheckExclusion(NameCommonInfo ni)
        {
            if (ReferenceEquals(ni, _pn1))
            {
                _exclude1 = true;
                return;
            }
            if (ReferenceEquals(ni, _pn2))
            {
                _exclude2 = true;
            }
        }
        /// <summary>
        /// True only when both parameters have been excluded.
        /// </summary>
        protected override bool IsAllExcluded()
        {
            return _exclude1 && _exclude2;
        }
        protected override void RestoreExcludeFlags(BoolArray backup)
        {
            _exclude1 = backup[0];
            _exclude2 = backup[1];
        }

        /// <summary>
        /// Binding a value never ends the item early, so the result is always false.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            p1.Cache(true);
            _pv1 = p1;
            return false;
        }
        public bool SetParam2(IFormulaCalcNode p2)
        {
            p2.Cache(true);
            _pv2 = p2;
            return false;
        }
    }

    /// <summary>
    /// Short-circuits AND (_and true) or OR (_and false) over boolean-convertible arguments. For
    /// AND with TRUE then FALSE, the first call returns false and the second returns true with
    /// InterruptedValue FALSE. If no argument decides the result, BuildItem and CalcDefault give
    /// TRUE for AND and FALSE for OR.
    /// </summary>
    internal class CombinedAlgorithmLogic : ICombinedAlgorithmTwo, ICombinedAlgorithmMultiple
    {
        readonly FormulaCalcRelInfo _relInfo;
        readonly bool _and;
        /// <summary>
        /// The boolean that decided the item; it is only meaningful after a setter has returned
        /// true.
        /// </summary>
        bool _interruptedValue;

        internal CombinedAlgorithmLogic(FormulaCalcRelInfo relInfo, bool _and_)
        {
            this._relInfo =  relInfo;
            this._and = _and_;
        }

        /// <summary>
        /// With a null relInfo the same instance is shared; otherwise a fresh instance is bound to
        /// the given context.
        /// </summary>
        public ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            if (relInfo == null)
            {
                return this;
            }
            return new CombinedAlgorithmLogic(relInfo == null ? _relInfo : relInfo, _and);
        }
        /// <summary>
        /// Raw mode is fixed off; assignments are ignored.
        /// </summary>
        public bool RawValueMode
        {
            get { return false; }
            set { }
        }
        /// <summary>
        /// Copies the base row and column into this instance's own FormulaCalcRelInfo object, so
        /// anyone else holding that object sees the change too.
        /// </summary>
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (!ReferenceEquals(relInfo, _relInfo))
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }
        public FormulaNodeType BaseType
        {
            get { return FormulaNodeType.Operator; }
        }

        /// <summary>
        /// A value that converts to null is treated like FALSE. With AND it ends the item as FALSE,
        /// and with OR it lets the item continue.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            FormulaNodeBoolean fb = p1.ToBooleanValue(_relInfo);
            if (fb != null && fb.BooleanValue)
            {
                if (!_and)
                {
                    _interruptedValue = true;
                    return true;
                }
            }
            else if (_and)
            {
                _interruptedValue = false;
                return true;
            }
            return false;
        }
        public bool SetParam2(IFormulaCalcNode p2)
        {
            return SetParam1(p2);
        }
        public void ResetForItem()
        {
        }
        /// <summary>
        /// The index is ignored because every argument plays the same role.
        /// </summary>
        public bool SetParam(int index, IFormulaCalcNode p)
        {
            return SetParam1(p);
        }

        /// <summary>
        /// Only reached when no argument interrupted: every argument was true for AND, or none was
        /// true for OR.
        /// </summary>
        public IFormulaCalcNode BuildItem()
        {
            return (_and ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
        }
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            return (_and ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
        }
        public IFormulaCalcNode InterruptedValue
        {
            get { return (_interruptedValue ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance); }
        }
        /// <summary>
        /// Reports true, so the interrupted value is always taken as the final item result.
        /// </summary>
        public bool InterruptedAlways
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Base class for strategies that apply a formula operator to item values. It holds the shared
    /// relative context and the raw-mode switch.
    /// </summary>
    internal abstract class CombinedAlgorithmOperator : ICombinedAlgorithm
    {
        protected readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// The base row and column are only stored here and passed on to copies.
        /// </summary>
        protected readonly int _baseRow;
        protected readonly int _baseCol;
        /// <summary>
        /// When true, the wrappers return new, unevaluated operator nodes instead of evaluating or
        /// reusing their single shared node.
        /// </summary>
        protected bool _rawMode;

        public abstract ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo);
        public CombinedAlgorithmOperator(FormulaCalcRelInfo relInfo, int baseRow, int baseCol)
        {
            this._relInfo = relInfo;
            this._baseRow = baseRow;
            this._baseCol = baseCol;
            this._rawMode = false;
        }

        /// <summary>
        /// Updates the shared context object in place when a different context is supplied.
        /// </summary>
        public virtual void Shift(FormulaCalcRelInfo relInfo)
        {
            if (!ReferenceEquals(relInfo, _relInfo))
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }
        public bool RawValueMode
        {
            get { return _rawMode; }
            set { _rawMode = value; }
        }
        public FormulaNodeType BaseType
        {
            get { return FormulaNodeType.Operator; }
        }
    }

    /// <summary>
    /// Applies a binary operator with the varying item as the left operand and a fixed right
    /// operand, vRight. The constructor clones the operator through CreateInstance and keeps the
    /// template's right operand in _origRight so that Shift can restore it.
    /// </summary>
    internal class CombinedAlgorithmOperatorLeftWrapper : CombinedAlgorithmOperator, ICombinedAlgorithmSingle
    {
        readonly FormulaCalcNodeOperatorTwo _oprNode;
        readonly IFormulaCalcNode _origRight;
        /// <summary>
        /// True while the right operand still has to be reduced to a single value, which happens
        /// once on the next BuildItem or CalcDefault call.
        /// </summary>
        bool _initRight;

        public CombinedAlgorithmOperatorLeftWrapper(FormulaCalcRelInfo relInfo, FormulaCalcNodeOperatorTwo oprNode, int baseRow, int baseCol,
            IFormulaCalcNode vRight) : base(relInfo, baseRow, baseCol)
        {
            _origRight = oprNode.Right;
            _oprNode = oprNode.CreateInstance();
            _oprNode.Left = FormulaCalcNodeNull.Instance;
            _oprNode.Right = vRight;
            _initRight = true;
        }
        /// <summary>
        /// The copy is built from the current _oprNode, so its right operand and its _origRight are
        /// this instance's current right operand, which may already be reduced, not the original
        /// template's.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmOperatorLeftWrapper(relInfo == null ? _relInfo : relInfo, _oprNode, _baseRow, _baseCol, _oprNode.Right);
        }
        /// <summary>
        /// Restores the unreduced right operand and marks it for reduction again, so that
        /// GetSingleValue is evaluated against the shifted context.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            if (_origRight != null)
            {
                _oprNode.Right = _origRight;
                _initRight = true;
            }
        }

        /// <summary>
        /// Outside raw mode the shared _oprNode is filled in and returned, so the caller must use
        /// it before the next BuildItem or CalcDefault call overwrites its left operand.
        /// </summary>
        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            if (_rawMode)
            {
                FormulaCalcNodeOperatorTwo newOprNode = _oprNode.CreateInstance();
                newOprNode.Left = p;
                newOprNode.Right = _oprNode.Right;
                return newOprNode;
            }
            if (_initRight)
            {
                _initRight = false;
                _oprNode.Right = _oprNode.Right.GetSingleValue(_relInfo);
            }
            _oprNode.Left = p;
            _oprNode.ClearCacheForBuildingWrapperItem();
            return _oprNode;
        }
        /// <summary>
        /// The order of checks matters. With denyRecursion set, an operand that needs recursive
        /// calculation yields null. In raw mode such an operand yields an unevaluated node.
        /// Otherwise the operator is evaluated.
        /// </summary>
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            if (denyRecursion)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    return null;
                }
            }
            else if (_rawMode)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    FormulaCalcNodeOperatorTwo newOprNode = _oprNode.CreateInstance();
                    newOprNode.Left = p;
                    newOprNode.Right = _oprNode.Right;
                    return newOprNode;
                }
            }
            if (_initRight)
            {
                _initRight = false;
                _oprNode.Right = _oprNode.Right.GetSingleValue(_relInfo);
            }
            _oprNode.Left = p;
            _oprNode.ClearCacheForBuildingWrapperItem();
            IFormulaCalcNode value = _oprNode.Calculate(_relInfo);
            // Any numeric zero result is replaced by the shared VALUENODE_ZERO node. The cast
            // relies on IsNumericNode identifying FormulaCalcNodeDouble.
            return (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero ? FormulaCalcNodeDouble.VALUENODE_ZERO : value);
        }
    }

    /// <summary>
    /// Mirror of the left wrapper: the varying item becomes the right operand and the fixed vLeft
    /// stays on the left.
    /// </summary>
    internal class CombinedAlgorithmOperatorRightWrapper : CombinedAlgorithmOperator, ICombinedAlgorithmSingle
    {
        readonly FormulaCalcNodeOperatorTwo _oprNode;
        readonly IFormulaCalcNode _origLeft;
        bool _initLeft;

        public CombinedAlgorithmOperatorRightWrapper(FormulaCalcRelInfo relInfo, FormulaCalcNodeOperatorTwo oprNode, int baseRow, int baseCol,
            IFormulaCalcNode vLeft) : base(relInfo, baseRow, baseCol)
        {
            _origLeft = oprNode.Left;
            _oprNode = oprNode.CreateInstance();
            _oprNode.Left = vLeft;
            _oprNode.Right = FormulaCalcNodeNull.Instance;
            _initLeft = true;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmOperatorRightWrapper(relInfo == null ? _relInfo : relInfo, _oprNode, _baseRow, _baseCol, _oprNode.Left);
        }
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            // Unlike the left wrapper, a left operand that is a SimpleValue is not restored, so
            // its reduced value is kept across shifts.
            if (_origLeft != null && !_origLeft.SimpleValue)
            {
                _oprNode.Left = _origLeft;
                _initLeft = true;
            }
        }

        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            if (_rawMode)
            {
                FormulaCalcNodeOperatorTwo newOprNode = _oprNode.CreateInstance();
                newOprNode.Left = _oprNode.Left;
                newOprNode.Right = p;
                return newOprNode;
            }
            if (_initLeft)
            {
                _initLeft = false;
                _oprNode.Left = _oprNode.Left.GetSingleValue(_relInfo);
            }
            _oprNode.Right = p;
            _oprNode.ClearCacheForBuildingWrapperItem();
            return _oprNode;
        }
        /// <summary>
        /// Follows the same decision order as the left wrapper's CalcDefault, but substitutes p on
        /// the right.
        /// </summary>
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            if (denyRecursion)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    return null;
                }
            }
            else if (_rawMode)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    FormulaCalcNodeOperatorTwo newOprNode = _oprNode.CreateInstance();
                    newOprNode.Left = _oprNode.Left;
                    newOprNode.Right = p;
                    return newOprNode;
                }
            }
            if (_initLeft)
            {
                _initLeft = false;
                _oprNode.Left = _oprNode.Left.GetSingleValue(_relInfo);
            }
            _oprNode.Right = p;
            _oprNode.ClearCacheForBuildingWrapperItem();
            IFormulaCalcNode value = _oprNode.Calculate(_relInfo);
            return (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero ? FormulaCalcNodeDouble.VALUENODE_ZERO : value);
        }
    }

    /// <summary>
    /// Applies a binary operator whose two operands arrive through SetParam1 and SetParam2. It
    /// never interrupts, so InterruptedValue is null.
    /// </summary>
    internal class CombinedAlgorithmOperatorTwo : CombinedAlgorithmOperator, ICombinedAlgorithmTwo
    {
        readonly FormulaCalcNodeOperatorTwo _oprNode;
        public CombinedAlgorithmOperatorTwo(FormulaCalcRelInfo relInfo, FormulaCalcNodeOperatorTwo oprNode, int baseRow, int baseCol) : base(relInfo, baseRow, baseCol)
        {
            _oprNode = oprNode.CreateInstance();
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmOperatorTwo(relInfo == null ? _relInfo : relInfo, _oprNode, _baseRow, _baseCol);
        }

        /// <summary>
        /// The operand is stored without evaluation; false lets the caller go on to the second
        /// operand.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            _oprNode.Left = p1;
            return false;
        }
        public bool SetParam2(IFormulaCalcNode p2)
        {
            _oprNode.Right = p2;
            return false;
        }
        /// <summary>
        /// In raw mode a copy is returned so that callers can keep it. Otherwise the shared node is
        /// returned and is overwritten by the next item's setters.
        /// </summary>
        public IFormulaCalcNode BuildItem()
        {
            if (_rawMode)
            {
                return _oprNode.GetCopy();
            }
            _oprNode.ClearCacheForBuildingWrapperItem();
            return _oprNode;
        }
        /// <summary>
        /// The recursion check looks at the whole operator node, with both operands already set,
        /// rather than at a single argument.
        /// </summary>
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            if (denyRecursion)
            {
                if (_oprNode.NeedRecursiveCalculation(_relInfo, true))
                {
                    return null;
                }
            }
            else if (_rawMode)
            {
                if (_oprNode.NeedRecursiveCalculation(_relInfo, true))
                {
                    return _oprNode.GetCopy();
                }
            }
            _oprNode.ClearCacheForBuildingWrapperItem();
            IFormulaCalcNode value = _oprNode.Calculate(_relInfo);
            return (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero ? FormulaCalcNodeDouble.VALUENODE_ZERO : value);
        }

        public IFormulaCalcNode InterruptedValue
        {
            get { return null; }
        }
        public bool InterruptedAlways
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Applies a unary operator to each item, reusing one node as the left and right wrappers do.
    /// </summary>
    internal class CombinedAlgorithmOperatorUnary : CombinedAlgorithmOperator, ICombinedAlgorithmSingle
    {
        readonly FormulaCalcNodeOperatorUnary _oprNode;
        public CombinedAlgorithmOperatorUnary(FormulaCalcRelInfo relInfo, FormulaCalcNodeOperatorUnary oprNode, int baseRow, int baseCol) : base(relInfo, baseRow, baseCol)
        {
            _oprNode = oprNode.CreateInstance();
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmOperatorUnary(relInfo == null ? _relInfo : relInfo, _oprNode, _baseRow, _baseCol);
        }

        /// <summary>
        /// The shared node's Child is overwritten by each call outside raw mode.
        /// </summary>
        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            if (_rawMode)
            {
                FormulaCalcNodeOperatorUnary newOprNode = _oprNode.CreateInstance();
                newOprNode.Child = p;
                return newOprNode;
            }
            _oprNode.Child = p;
            return _oprNode;
        }
        /// <summary>
        /// Uses the same decision order as the binary wrappers: null when recursion is denied and
        /// needed, an unevaluated node in raw mode, otherwise the evaluated value with zero
        /// normalized.
        /// </summary>
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            if (denyRecursion)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    return null;
                }
            }
            else if (_rawMode)
            {
                if (p.NeedRecursiveCalculation(_relInfo, true))
                {
                    FormulaCalcNodeOperatorUnary newOprNode = _oprNode.CreateInstance();
                    newOprNode.Child = p;
                    return newOprNode;
                }
            }
            _oprNode.Child = p;
            IFormulaCalcNode value = _oprNode.Calculate(_relInfo);
            return (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero ? FormulaCalcNodeDouble.VALUENODE_ZERO : value);
        }
    }

    /// <summary>
    /// Records two argument values into a caller-supplied array, which needs at least two slots,
    /// and stops on the first error. GetCopy returns the same instance, so all contexts write into
    /// the one array.
    /// </summary>
    internal class CombinedAlgorithmPROB : ICombinedAlgorithmTwo
    {
        readonly IFormulaCalcNode[] _xp;

        internal CombinedAlgorithmPROB(IFormulaCalcNode[] xp)
        {
            this._xp = xp;
        }

        public ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return this;
        }

        public FormulaNodeType BaseType
        {
            get { return FormulaNodeType.Function; }
        }

        public bool RawValueMode
        {
            get { return true; }
            set { }
        }

        public void Shift(FormulaCalcRelInfo relInfo)
        {
        }

        /// <summary>
        /// Returns true for an error so that the item stops before the second argument is set.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            _xp[0] = p1;
            return p1.IsErrorNode;
        }

        public bool SetParam2(IFormulaCalcNode p2)
        {
            _xp[1] = p2;
            return p2.IsErrorNode;
        }

        public IFormulaCalcNode BuildItem()
        {
            return FormulaNodeBoolean.TrueInstance;
        }

        /// <summary>
        /// An item that is not interrupted gives FALSE from CalcDefault, while BuildItem gives
        /// TRUE.
        /// </summary>
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            return FormulaNodeBoolean.FalseInstance;
        }

        /// <summary>
        /// Slot 0 is checked first. When the first argument was the error, slot 1 may still hold an
        /// earlier item's value, but it is never returned in that case.
        /// </summary>
        public IFormulaCalcNode InterruptedValue
        {
            get
            {
                return _xp[0].IsErrorNode ? _xp[0] : _xp[1];
            }
        }

        public bool InterruptedAlways
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Per-item step for SUMIF. The first argument is a criterion result and the second is the
    /// value to add. A criterion that is the shared FalseInstance, by reference, ends the item with
    /// a null result. A numeric value becomes the result. An error is returned as the result. Any
    /// other value ends the item as null.
    /// </summary>
    internal class CombinedAlgorithmSUMIF : ICombinedAlgorithmTwo
    {
        FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// Carries over between items until SetParam1 or SetParam2 overwrites it, and is returned
        /// by BuildItem, CalcDefault and InterruptedValue alike.
        /// </summary>
        IFormulaCalcNode _result = FormulaCalcNodeNull.Instance;

        internal CombinedAlgorithmSUMIF(FormulaCalcRelInfo relInfo)
        {
            this._relInfo = relInfo;
        }

        public ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            if (relInfo == null)
            {
                return this;
            }
            return new CombinedAlgorithmSUMIF(relInfo);
        }

        public FormulaNodeType BaseType
        {
            get { return FormulaNodeType.Function; }
        }

        public bool RawValueMode
        {
            get { return true; }
            set { }
        }

        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (!ReferenceEquals(relInfo, _relInfo))
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }

        /// <summary>
        /// Only the FalseInstance object stops the item; any other criterion value, including other
        /// false-like nodes, lets the value through to SetParam2.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            if (ReferenceEquals(p1, FormulaNodeBoolean.FalseInstance))
            {
                _result = FormulaCalcNodeNull.Instance;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: a cell holding 5 sets the result to 5 and returns false, text sets the result
        /// to null and returns true, and #N/A sets the result to #N/A and returns true.
        /// </summary>
        public bool SetParam2(IFormulaCalcNode p2)
        {
            IFormulaCalcNode tmp = p2.GetSingleValue(_relInfo);
            if (tmp.IsNumericNode)
            {
                _result = tmp;
                return false;
            }
            if (tmp.IsErrorNode)
            {
                _result = tmp;
                return true;
            }
            _result = FormulaCalcNodeNull.Instance;
            return true;
        }

        public IFormulaCalcNode BuildItem()
        {
            return _result;
        }

        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            return _result;
        }

        public IFormulaCalcNode InterruptedValue
        {
            get { return _result; }
        }
        public bool InterruptedAlways
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Shared state for the SUMPRODUCT per-item product: a running product, a flag that drops to
    /// false once any factor is zero or non-numeric, and the index of the argument that gave an
    /// error.
    /// </summary>
    internal abstract class CombinedAlgorithmSUMPRODUCT : ICombinedAlgorithm
    {
        protected readonly FormulaCalcRelInfo _relInfo;
        protected IFormulaCalcNode _interruptedValue;

        protected CombinedAlgorithmSUMPRODUCT(FormulaCalcRelInfo relInfo)
        {
            this._relInfo = relInfo;
        }

        public abstract ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo);

        /// <summary>
        /// _notZero false means the item counts as 0 whatever _value holds; _errIndex stays -1
        /// until an error is seen.
        /// </summary>
        protected bool _notZero = true;
        protected int _errIndex = -1;
        protected double _value = 0;

        public bool RawValueMode
        {
            get { return true; }
            set { }
        }
        public void Shift(FormulaCalcRelInfo relInfo)
        {
            if (!ReferenceEquals(relInfo, _relInfo))
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }
        public FormulaNodeType BaseType
        {
            get { return FormulaNodeType.Function; }
        }
        public int ErrorIndex
        {
            get { return _errIndex; }
        }
        public IFormulaCalcNode InterruptedValue
        {
            get { return _interruptedValue; }
        }
        public bool InterruptedAlways
        {
            get { return true; }
        }
    }
    /// <summary>
    /// SUMPRODUCT item product over any number of arguments. ResetForItem must run before each
    /// item's SetParam calls, because it starts the product at 1.
    /// </summary>
    internal class CombinedAlgorithmSUMPRODUCTMultiple : CombinedAlgorithmSUMPRODUCT, ICombinedAlgorithmMultiple
    {
        public CombinedAlgorithmSUMPRODUCTMultiple(FormulaCalcRelInfo relInfo) : base(relInfo)
        {
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            // A fresh instance begins with _value 0 and relies on ResetForItem to set it to 1.
            return new CombinedAlgorithmSUMPRODUCTMultiple(relInfo == null ? _relInfo : relInfo);
        }
        public void ResetForItem()
        {
            _notZero = true;
            _value = 1;
        }
        /// <summary>
        /// After a zero or non-numeric factor, later factors are still reduced and checked for
        /// errors. Example: 2, text, then #DIV/0! at index 2 gives _notZero false and then an
        /// interruption with _errIndex 2.
        /// </summary>
        public bool SetParam(int index, IFormulaCalcNode p)
        {
            p = p.GetSingleValue(_relInfo);
            if (p.IsErrorNode)
            {
                _errIndex = index;
                _interruptedValue = p;
                return true;
            }
            if (_notZero)
            {
                if (p.IsNumericNode)
                {
                    if (((FormulaCalcNodeDouble)p).IsZero)
                    {
                        _notZero = false;
                    }
                    else
                    {
                        _value *= ((FormulaCalcNodeDouble)p).DoubleValue;
                    }
                }
                else
                {
                    _notZero = false;
                }
            }
            return false;
        }

        public IFormulaCalcNode BuildItem()
        {
            return _notZero ? new FormulaCalcNodeDouble(_value) : FormulaCalcNodeDouble.VALUENODE_ZERO;
        }
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            return _notZero ? new FormulaCalcNodeDouble(_value) : FormulaCalcNodeDouble.VALUENODE_ZERO;
        }
    }
    /// <summary>
    /// Two-argument SUMPRODUCT product. SetParam1 starts the product directly, so no ResetForItem
    /// call is needed between items.
    /// </summary>
    internal class CombinedAlgorithmSUMPRODUCTTwo : CombinedAlgorithmSUMPRODUCT, ICombinedAlgorithmTwo
    {
        public CombinedAlgorithmSUMPRODUCTTwo(FormulaCalcRelInfo relInfo) : base(relInfo)
        {
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmSUMPRODUCTTwo(relInfo == null ? _relInfo : relInfo);
        }

        /// <summary>
        /// A zero first factor sets _notZero false and leaves _value from the previous item, which
        /// BuildItem then ignores.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            p1 = p1.GetSingleValue(_relInfo);
            if (p1.IsErrorNode)
            {
                _errIndex = 0;
                _interruptedValue = p1;
                return true;
            }
            if (p1.IsNumericNode)
            {
                if (((FormulaCalcNodeDouble)p1).IsZero)
                {
                    _notZero = false;
                }
                else
                {
                    _notZero = true;
                    _value = ((FormulaCalcNodeDouble)p1).DoubleValue;
                }
            }
            else
            {
                _notZero = false;
            }
            return false;
        }
        /// <summary>
        /// A zero second factor is simply multiplied in, giving 0. A non-numeric one forces the
        /// item to VALUENODE_ZERO. Example: 3 and 4 give 12.
        /// </summary>
        public bool SetParam2(IFormulaCalcNode p2)
        {
            p2 = p2.GetSingleValue(_relInfo);
            if (p2.IsErrorNode)
            {
                _errIndex = 1;
                _interruptedValue = p2;
                return true;
            }
            if (_notZero)
            {
                if (p2.IsNumericNode)
                {
                    _value *= ((FormulaCalcNodeDouble)p2).DoubleValue;
                }
                else
                {
                    _notZero = false;
                }
            }
            return false;
        }

        public IFormulaCalcNode BuildItem()
        {
            return _notZero ? new FormulaCalcNodeDouble(_value) : FormulaCalcNodeDouble.VALUENODE_ZERO;
        }
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            return _notZero ? new FormulaCalcNodeDouble(_value) : FormulaCalcNodeDouble.VALUENODE_ZERO;
        }
    }

    /// <summary>
    /// Contract for accumulators over pairs of doubles. Reset clears them. Process takes one pair,
    /// or a pair repeated count times, and returns null to continue or an error node to stop.
    /// Result gives the final value, and ResultOfEmpty is used when no pair was processed.
    /// </summary>
    internal abstract class AbstractParallel1DNumberAlgorithm
    {
        public abstract void Reset();

        public abstract bool IsNegligibleAlways(double value1, double value2);
        public abstract bool IsNegligible(double value1, double value2);

        public abstract IFormulaCalcNode Process(double value1, double value2);
        public abstract IFormulaCalcNode Process(double value1, double value2, int count);

        public abstract IFormulaCalcNode Result { get; }
        public abstract IFormulaCalcNode ResultOfEmpty { get; }

        /// <summary>
        /// The default of null means a non-numeric pair carries no value of its own.
        /// </summary>
        public virtual IFormulaCalcNode ValueOnNonNumeric
        {
            get { return null; }
        }
    }
    /// <summary>
    /// Chi-square test: adds up (observed - expected)^2 / expected over the pairs, then passes the
    /// total and the degrees of freedom _df to CalcStat.CHIDISTRT.
    /// </summary>
    internal class ParallelAlgorithmCHITEST : AbstractParallel1DNumberAlgorithm
    {
        readonly int _df;
        double _ret = 0;
        int _count = 0;

        internal ParallelAlgorithmCHITEST(int df)
        {
            this._df = df;
        }

        public override void Reset()
        {
            _ret = 0;
            _count = 0;
        }

        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return false;
        }
        public override bool IsNegligible(double value1, double value2)
        {
            return false;
        }

        /// <summary>
        /// Example: observed 10 and expected 8 add (2*2)/8 = 0.5 to the total. An expected value of
        /// 0 stops the calculation with #DIV/0!.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _count++;

            if (value2 == 0)
            {
                return FormulaNodeError.DivInstance;
            }

            value1 -= value2;
            _ret += value1 * value1 / value2;

            return null;
        }
        /// <summary>
        /// Weights the term by count. Example: observed 10, expected 8 and count 3 add 1.5.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            if (value2 == 0)
            {
                return FormulaNodeError.DivInstance;
            }

            _count += count;

            value1 -= value2;
            _ret += value1 * value1 / value2 * count;

            return null;
        }

        public override IFormulaCalcNode Result
        {
            get
            {
                return CalcStat.CHIDISTRT(_ret, _df);
            }
        }
        /// <summary>
        /// With no pairs the result is #N/A.
        /// </summary>
        public override IFormulaCalcNode ResultOfEmpty
        {
            get
            {
                return FormulaNodeError.NAInstance;
            }
        }
    }
    /// <summary>
    /// Covariance, correlation and STEYX. All pairs are kept, along with running means of each
    /// side, so that Result can sum deviations from the means.
    /// </summary>
    internal class ParallelAlgorithmCORREL : AbstractParallel1DNumberAlgorithm
    {
        FunctionIndex _func;
        DoubleArrayList _values1;
        DoubleArrayList _values2;

        double _val1 = 0;
        double _val2 = 0;

        internal ParallelAlgorithmCORREL(FunctionIndex func, int maxCount)
        {
            this._func = func;
            // Initial capacity is maxCount below 100, otherwise half of it; for example, 250 gives
            // 125. The second list matches the first list's buffer length.
            _values1 = new DoubleArrayList(maxCount < 100 ? maxCount : maxCount / 2, 0);
            _values2 = new DoubleArrayList(_values1.Buffer.Length, 0);
        }

        /// <summary>
        /// Clears the lists with Remove rather than reallocating them.
        /// </summary>
        public override void Reset()
        {
            _values1.Remove(0, _values1.Count);
            _values2.Remove(0, _values2.Count);
            _val1 = 0;
            _val2 = 0;
        }

        public override bool IsNegligibleAlways(double value1, double value2)
        {
            return false;
        }
        public override bool IsNegligible(double value1, double value2)
        {
            return false;
        }

        /// <summary>
        /// Incremental mean: with mean 2 over two values, adding 5 gives (2*2+5)/3 = 3.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2)
        {
            _values1.Add(value1);
            _values2.Add(value2);
            _val1 = (_val1 * (_values1.Count - 1) + value1) / _values1.Count;
            _val2 = (_val2 * (_values2.Count - 1) + value2) / _values2.Count;

            return null;
        }
        /// <summary>
        /// The means are updated before Add, because the formula needs the count from before this
        /// pair. Example: old count 3, mean 3, value 6 and count 2 give (9+12)/5 = 4.2.
        /// </summary>
        public override IFormulaCalcNode Process(double value1, double value2, int count)
        {
            _val1 = (_val1 * _values1.Count + value1 * count) / (_values1.Count + count);
            _val2 = (_val2 * _values2.Count + value2 * count) / (_values2.Count + count);

            _values1.Add(value1, count);
            _values2.Add(value2, count);

            return null;
        }

        /// <summary>
        /// For pairs (1,2), (2,4), (3,6) the means are 2 and 4, which gives v12=4, v1=2 and v2=8.
        /// COVAR and COVARIANCE_P give 4/3, COVARIANCE_S gives 2, CORREL gives 4/(sqrt 2 * sqrt 8)
        /// = 1, and STEYX gives sqrt((2-16/8)/1) = 0.
        /// </summary>
        public override IFormulaCalcNode Result
        {
            get
            {
                int len = _values1.Count;

                double v12, v1, v2;
                // These checks enforce the minimum pair counts: 1 for the population covariances,
                // 2 for COVARIANCE_S and CORREL, and 3 for STEYX, whose divisor is len - 2.
                switch (_func)
                {
                    case FunctionIndex.COVAR:
                    case FunctionIndex.COVARIANCE_P:
                        {
                            if (len < 1)
                            {
                                return FormulaNodeError.DivInstance;
                            }

                            double val12 = 0;
                            for (int i = 0; i < len; i++)
                            {
                                val12 += (_values1[i] - _val1) * (_values2[i] - _val2);
                            }
                            return new FormulaCalcNodeDouble(val12 / len);
                        }
                    case FunctionIndex.COVARIANCE_S:
                        {
                            if (len < 2)
                            {
                                return FormulaNodeError.DivInstance;
                            }

                            double val12 = 0;
                            for (int i = 0; i < len; i++)
                            {
                                val12 += (_values1[i] - _val1) * (_values2[i] - _val2);
                            }
                            return new FormulaCalcNodeDouble(val12 / (len - 1));
                        }
                    case FunctionIndex.CORREL:
                        {
                            if (len < 2)
                            {
                                return FormulaNodeError.DivInstance;
                            }
                            break;
                        }
                    case FunctionIndex.STEYX:
                        {
                            if (len < 3)
                            {
                                return FormulaNodeError.DivInstance;
                            }
                            break;
                        }
                }

                v12 = 0;
                v1 = 0;
                v2 = 0;
                for (int i = 0; i < len; i++)
                {
                    double tmp1 = _values1[i] - _val1;
                    double tmp2 = _values2[i] - _val2;
                    v12 += tmp1 * tmp2;
                    v1 += tmp1 * tmp1;
                    v2 += tmp2 * tmp2;
                }

                switch (_func)
                {
                    case FunctionIndex.CORREL:
                        {
                            // A zero spread on either side gives #DIV/0! instead of dividing by
                            // zero.
                            if (v1 == 0 || v2 == 0)
                            {
                                return FormulaNodeError.DivInstance;
                            }
                            return FormulaNodeValueUtil.GetMathCalculatedResult(v12 / System.Math.Sqrt(v1) / System.Math.Sqrt(v2));
                        }
                    case FunctionIndex.STEYX:
                        {
                            if (v1 == 0 || v2 == 0)
                            {
                                return FormulaNodeError.DivInstance;
                            }
                            // The first list takes the role of the dependent values: v1 is their
                            // squared deviation sum and v12*v12/v2 removes the part explained by
                            // the second list.
                            return FormulaNodeValueUtil.GetMathCalculatedResult(
                                System.Math.Sqrt((v1 - v12 * v12 / v2) / (len - 2)));
                        }
                    default:
                        {
                            break;
                        }
                }

                // Reached for any function not handled above.
                return FormulaCalcNodeNull.Instance;
            }
        }
        /// <summary>
        /// With no pairs the result is #DIV/0!.
        /// </summary>
        public override IFormulaCalcNode ResultOfEmpty
        {
            get
            {
                return FormulaNodeError.DivInstance;
            }
        }
    }
}
