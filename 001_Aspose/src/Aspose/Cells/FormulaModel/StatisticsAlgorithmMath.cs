/*
 * Shared base for numeric aggregate functions. It turns each incoming node into a number, a zero
 * or a skip, and hands numbers and zeros to subclass hooks. Process reduces the node to a single
 * value and then dispatches on its type, with three constructor flags choosing how blanks,
 * booleans, text and errors are treated. Subclasses implement ProcessValue and ProcessZero to
 * update their own state, the IsNegligibleZero hooks to report whether a zero would change that
 * state, Reset to clear it and Result to read it. The count overloads handle one value that stands
 * for count repeated inputs.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class StatisticsAlgorithmMath : IStatisticsAlgorithm
    {
        /// <summary>
        /// When set, booleans and non-numeric values from references are counted: true as 1, others
        /// as 0. When not set, they are skipped.
        /// </summary>
        protected readonly bool _isA;
        /// <summary>
        /// When set, blank references are processed as zero and booleans give #VALUE!. Other values
        /// must convert with the SN accepted type, or the result is #VALUE!.
        /// </summary>
        protected readonly bool _strict;
        /// <summary>
        /// When set, error values are skipped instead of being returned from Process.
        /// </summary>
        protected readonly bool _ignoreError;

        public StatisticsAlgorithmMath(bool isA, bool strict, bool ignoreError)
        {
            _isA = isA;
            _strict = strict;
            _ignoreError = ignoreError;
        }

        /// <summary>
        /// Subclasses return true to skip blank values passed directly instead of treating them as
        /// zero.
        /// </summary>
        protected virtual bool IgnoreNullParam { get { return false; } }

        /// <summary>
        /// Reports whether value can be left out without changing the result, using the same rules
        /// as Process. A non-strict blank reference is always skippable. Other blanks, and numeric
        /// zeros, defer to IsNegligibleZeroAlways. Any other value is not skippable.
        /// </summary>
        public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
        {
            if (value.IsNullNode)
            {
                if (isRef)
                {
                    if (_strict)
                    {
                        return IsNegligibleZeroAlways();
                    }

                    return true;
                }

                if (IgnoreNullParam)
                {
                    return true;
                }

                return IsNegligibleZeroAlways();
            }
            else if (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero)
            {
                return IsNegligibleZeroAlways();
            }
            return false;
        }

        /// <summary>
        /// Makes the same decision as IsNegligibleAlways but asks IsNegligibleZero, which a
        /// subclass may answer from its current state. Max, for example, skips zeros once it holds
        /// a value of 0 or more.
        /// </summary>
        public bool IsNegligible(IFormulaCalcNode value, bool isRef)
        {
            if (value.IsNullNode)
            {
                if (isRef)
                {
                    if (_strict)
                    {
                        return IsNegligibleZero();
                    }

                    return true;
                }

                if (IgnoreNullParam)
                {
                    return true;
                }

                return IsNegligibleZero();
            }
            else if (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero)
            {
                return IsNegligibleZero();
            }
            return false;
        }

        protected abstract bool IsNegligibleZeroAlways();

        protected abstract bool IsNegligibleZero();

        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef)
        {
            // Collapses ranges or expressions to the value for the current position before the
            // type switch.
            value = value.GetSingleValue(relInfo);
            switch (value.NodeType)
            {
                case FormulaNodeType.Null:
                    // A blank cell from a reference counts as zero only in strict mode; otherwise
                    // it is skipped.
                    if (isRef)
                    {
                        if (_strict)
                        {
                            return ProcessZero();
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    else
                    {
                        if (IgnoreNullParam)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        return ProcessZero();
                    }
                case FormulaNodeType.Double:
                    return ProcessValue(((FormulaCalcNodeDouble)value).DoubleValue, isRef);
                case FormulaNodeType.Error:
                    if (_ignoreError)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return value;
                case FormulaNodeType.Boolean:
                    if (_strict)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        // Booleans count as 1 or 0 when _isA is set or when they are typed
                        // directly as an argument. Booleans found through a reference are skipped
                        // unless _isA is set.
                        if (_isA || !isRef)
                        {
                            if (((FormulaNodeBoolean)value).BooleanValue)
                            {
                                return ProcessValue(1, isRef);
                            }
                            return ProcessZero();
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }
                default:
                    // Strict mode converts any other value with the SN accepted type, and returns
                    // #VALUE! when the conversion yields null.
                    if (_strict)
                    {
                        FormulaCalcNodeDouble d = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SN);
                        if (d == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        return ProcessValue(d.DoubleValue, isRef);
                    }
                    else
                    {
                        if (isRef)
                        {
                            // In non-strict mode, text and other values from references count as
                            // zero for the A variants and are skipped otherwise.
                            if (_isA)
                            {
                                return ProcessZero();
                            }
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        // Directly passed non-numeric values are converted with the SBN accepted
                        // type; a null from the conversion gives #VALUE!.
                        FormulaCalcNodeDouble d = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (d == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        return ProcessValue(d.DoubleValue, isRef);
                    }
            }
        }

        /// <summary>
        /// Handles one value that stands for count repeated inputs, passing count on to the
        /// ProcessValue and ProcessZero overloads that take it.
        /// </summary>
        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef, int count)
        {
            value = value.GetSingleValue(relInfo);
            switch (value.NodeType)
            {
                case FormulaNodeType.Null:
                    if (isRef)
                    {
                        if (_strict)
                        {
                            return ProcessZero(count);
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    else
                    {
                        return ProcessZero(count);
                    }
                case FormulaNodeType.Double:
                    return ProcessValue(((FormulaCalcNodeDouble)value).DoubleValue, count);
                case FormulaNodeType.Error:
                    if (_ignoreError)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return value;
                case FormulaNodeType.Boolean:
                    if (_strict)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        if (_isA || !isRef)
                        {
                            if (((FormulaNodeBoolean)value).BooleanValue)
                            {
                                return ProcessValue(1, count);
                            }
                            return ProcessZero(count);
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }
                default:
                    if (_strict)
                    {
                        FormulaCalcNodeDouble d = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SN);
                        if (d == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        return ProcessValue(d.DoubleValue, count);
                    }
                    else
                    {
                        if (isRef)
                        {
                            if (_isA)
                            {
                                return ProcessZero(count);
                            }
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        FormulaCalcNodeDouble d = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (d == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        return ProcessValue(d.DoubleValue, count);
                    }
            }
        }

        /// <summary>
        /// Subclass hook for one number. Whatever it returns is what Process returns for that
        /// input.
        /// </summary>
        protected abstract IFormulaCalcNode ProcessValue(double d, bool isRef);

        /// <summary>
        /// Hook for a number repeated count times; for example, value 5 with count 3 stands for 5,
        /// 5, 5.
        /// </summary>
        protected abstract IFormulaCalcNode ProcessValue(double d, int count);

        protected abstract IFormulaCalcNode ProcessZero(int count);

        protected abstract IFormulaCalcNode ProcessZero();

        public abstract void Reset(int totalRowCount, int totalColCount);

        public abstract IFormulaCalcNode Result { get; }
    }
}
