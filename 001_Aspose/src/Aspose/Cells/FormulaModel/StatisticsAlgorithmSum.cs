/*
 * Accumulates a sum: the caller calls Reset, feeds values through either Process overload, then
 * reads Result. A number from a reference is held back in _last rather than added at once. It is
 * folded in when the next number arrives, when a literal of another type or a non-reference empty
 * arrives, or when Result is read. Result adds it with CalcMath.Add, while every other addition
 * uses plain +. Process returns null after adding a value, FalseInstance when a value is skipped,
 * the error node when errors are not ignored, and #VALUE! for a literal that does not convert.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// 求和运算
    /// </summary>
    internal class StatisticsAlgorithmSum : IStatisticsAlgorithm
    {
        /// <summary>
        /// When true, error values are skipped instead of returned.
        /// </summary>
        protected readonly bool _ignoreError;

        /// <summary>
        /// Running total, excluding any pending _last.
        /// </summary>
        private double _value = 0;

        /// <summary>
        /// True while _last holds a referenced number not yet added to _value.
        /// </summary>
        private bool _hasLast = false;

        /// <summary>
        /// Meaningful only while _hasLast is true.
        /// </summary>
        private double _last = 0;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="ignoreError">是否忽略错误</param>
        public StatisticsAlgorithmSum(bool ignoreError)
        {
            this._ignoreError = ignoreError;
        }

        /// <summary>
        /// 重置状态值
        /// </summary>
        /// <param name="totalRowCount">总行数</param>
        /// <param name="totalColCount">总列数</param>
        public void Reset(int totalRowCount, int totalColCount)
        {
            // _last needs no clearing because a false _hasLast marks it unused; the row and column
            // counts are ignored.
            _value = 0;
            _hasLast = false;
        }

        /// <summary>
        /// 处理结果
        /// </summary>
        public IFormulaCalcNode Result
        {
            get
            {
                // Reading Result folds in the pending number and clears the flag, so a second read
                // returns the same total.
                if (_hasLast)
                {
                    this._value = CalcMath.Add(this._value, this._last, true);
                    _hasLast = false;
                }
                return new FormulaCalcNodeDouble(this._value);
            }
        }

        /// <summary>
        /// 判断是否一定可以忽略
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="isRef">是否引用</param>
        /// <returns>是否一定可以忽略</returns>
        public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
        {
            return value.IsNullNode;
        }

        /// <summary>
        /// 判断是否可忽略
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="isRef">是否引用</param>
        /// <returns>是否可忽略</returns>
        public bool IsNegligible(IFormulaCalcNode value, bool isRef)
        {
            return value.IsNullNode;
        }

        /// <summary>
        /// 处理算法总体逻辑
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="relInfo">单元格相对公式所在位置信息</param>
        /// <param name="isRef">是否引用</param>
        /// <returns>计算结果</returns>
        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef)
        {
            value = value.GetSingleValue(relInfo);
            switch (value.NodeType)
            {
                case FormulaNodeType.Null:
                    {
                        // A referenced empty keeps the pending number waiting, while a literal
                        // empty flushes it; neither adds anything.
                        if (_hasLast)
                        {
                            if (!isRef)
                            {
                                _value += _last;
                                _hasLast = false;
                            }
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }

                case FormulaNodeType.Double:
                    {
                        // A referenced number flushes the previous pending value and becomes
                        // pending itself, so at most one number is ever held back. A literal
                        // number flushes and is added directly.
                        if (_hasLast)
                        {
                            _value += _last;
                            if (isRef)
                            {
                                _last = ((FormulaCalcNodeDouble)value).DoubleValue;
                            }
                            else
                            {
                                _value += ((FormulaCalcNodeDouble)value).DoubleValue;
                                _hasLast = false;
                            }
                        }
                        else
                        {
                            if (isRef)
                            {
                                _hasLast = true;
                                _last = ((FormulaCalcNodeDouble)value).DoubleValue;
                            }
                            else
                            {
                                _value += ((FormulaCalcNodeDouble)value).DoubleValue;
                            }
                        }
                        break;
                    }

                case FormulaNodeType.Error:
                    {
                        // With _ignoreError the error is skipped like an empty; otherwise the
                        // error node itself is returned.
                        if (_ignoreError)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        return value;
                    }

                case FormulaNodeType.Boolean:
                    {
                        // Booleans from references are skipped without flushing. A literal TRUE
                        // adds 1, while a literal FALSE flushes and adds nothing.
                        if (isRef)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        if (_hasLast)
                        {
                            this._value += _last;
                            _hasLast = false;
                        }
                        if (((FormulaNodeBoolean)value).BooleanValue)
                        {
                            this._value++;
                        }
                        else
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        break;
                    }

                default:
                    {
                        // Referenced values of other types are skipped. Literals are converted
                        // with FormulaValueAcceptedType.SBN, and a null conversion yields #VALUE!.
                        if (isRef)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        if (this._hasLast)
                        {
                            this._value += this._last;
                            this._hasLast = false;
                        }
                        FormulaCalcNodeDouble value2 = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (value2 == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        this._value += value2.DoubleValue;
                        break;
                    }
            }
            return null;
        }

        /// <summary>
        /// 处理算法总体逻辑
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="relInfo">单元格相对公式所在位置信息</param>
        /// <param name="isRef">是否引用</param>
        /// <param name="count">次数</param>
        /// <returns>计算结果</returns>
        public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef, int count)
        {
            // Follows the same rules for count copies of one value. A referenced number adds
            // count-1 copies at once and keeps one pending: 3 with count 4 adds 9 now and 3 later,
            // for 12. Literal numbers and TRUE add value·count.
            value = value.GetSingleValue(relInfo);
            switch (value.NodeType)
            {
                case FormulaNodeType.Null:
                    {
                        if (_hasLast)
                        {
                            if (!isRef)
                            {
                                _value += _last;
                                _hasLast = false;
                            }
                        }
                        return FormulaNodeBoolean.FalseInstance;
                    }

                case FormulaNodeType.Double:
                    {
                        if (_hasLast)
                        {
                            _value += _last;
                            if (isRef)
                            {
                                _last = ((FormulaCalcNodeDouble)value).DoubleValue;
                                if (count > 1)
                                {
                                    _value += _last * (count - 1);
                                }
                            }
                            else
                            {
                                _value += ((FormulaCalcNodeDouble)value).DoubleValue * count;
                                _hasLast = false;
                            }
                        }
                        else
                        {
                            if (isRef)
                            {
                                _hasLast = true;
                                _last = ((FormulaCalcNodeDouble)value).DoubleValue;
                                if (count > 1)
                                {
                                    _value += _last * (count - 1);
                                }
                            }
                            else
                            {
                                _value += ((FormulaCalcNodeDouble)value).DoubleValue * count;
                            }
                        }
                    }
                    break;

                case FormulaNodeType.Error:
                    {
                        if (_ignoreError)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        return value;
                    }

                case FormulaNodeType.Boolean:
                    {
                        if (isRef)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        if (_hasLast)
                        {
                            _value += _last;
                            _hasLast = false;
                        }
                        if (((FormulaNodeBoolean)value).BooleanValue)
                        {
                            _value += count;
                        }
                        else
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        break;
                    }

                default:
                    {
                        if (isRef)
                        {
                            return FormulaNodeBoolean.FalseInstance;
                        }
                        if (_hasLast)
                        {
                            _value += _last;
                            _hasLast = false;
                        }
                        FormulaCalcNodeDouble value2 = value.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (value2 == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        _value += value2.DoubleValue * count;
                        break;
                    }
            }
            return null;
        }
    }
}
