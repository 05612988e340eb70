/*
 * Finds the most frequent number among the processed inputs, and can return several tied modes as
 * an array. Each double from Process is tallied in _countMap, and _orderedKey records the keys in
 * the order first seen, so ties resolve to the earliest value. Blank cells and other non-numeric
 * values that come through references are skipped, while the same inputs passed directly yield
 * #VALUE!. Errors are returned unless _ignoreError is set. Result reads the tallies once all
 * inputs are in, and gives #N/A when no value occurs at least twice.
 */
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class StatisticsAlgorithmMODE : IStatisticsAlgorithm
    {
        /// <summary>
        /// Maps each distinct double, as a boxed key, to the number of times it has been seen.
        /// </summary>
        private readonly Hashtable _countMap = new Hashtable();
        /// <summary>
        /// Holds the distinct keys in first-seen order, each once. Hashtable enumeration has no
        /// defined order, so Result walks this list instead.
        /// </summary>
        private readonly ArrayList _orderedKey = new ArrayList();

        private readonly bool _ignoreError;
        /// <summary>
        /// Maximum number of modes to return. Below 2 a single value is returned; otherwise up to
        /// this many tied values.
        /// </summary>
        private readonly int _multHeight;

        public StatisticsAlgorithmMODE(bool ignoreError, int multHeight)
        {
            _ignoreError = ignoreError;
            _multHeight = multHeight;
        }

        public void Reset(int totalRowCount, int totalColCount)
        {
            _countMap.Clear();
            _orderedKey.Clear();
        }

        public IFormulaCalcNode Result
        {
            get
            {
                // No numeric input arrived at all.
                if (_countMap.Count == 0)
                {
                    return FormulaNodeError.NAInstance;
                }
                int maxCount = 0;
                if (_multHeight < 2)
                {
                    double val = 0;
                    foreach (object key in _orderedKey)
                    {
                        int count = (int)_countMap[key];
                        // The strict greater-than keeps the earliest key among equal counts: with
                        // counts 3→2 and 5→2 in that order, the result is 3.
                        if (count > maxCount)
                        {
                            maxCount = count;
                            val = (double)key;
                        }
                    }
                    // Every value occurred only once, for example inputs 1, 2, 3.
                    if (maxCount < 2)
                    {
                        return FormulaNodeError.NAInstance;
                    }
                    return new FormulaCalcNodeDouble(val);
                }
                else
                {
                    double[] vals = new double[_multHeight];
                    int valIndex = 0;
                    foreach (object key in _orderedKey)
                    {
                        int count = (int)_countMap[key];
                        // A new higher count discards earlier ties by restarting at slot 0. Slots
                        // past valIndex keep stale keys, which the trim below drops.
                        if (count > maxCount)
                        {
                            maxCount = count;
                            vals[0] = (double)key;
                            valIndex = 1;
                        }
                        else if (count == maxCount && valIndex < _multHeight)
                        {
                            vals[valIndex] = (double)key;
                            valIndex++;
                        }
                    }
                    if (maxCount < 2)
                    {
                        return FormulaNodeError.NAInstance;
                    }
                    if (valIndex > 1)
                    {
                        // Shrinks the array to the filled slots so that stale or empty entries are
                        // not returned; in the example above, length 3 becomes 2.
                        if (valIndex < vals.Length)
                        {
                            double[] temp = new double[valIndex];
                            for (int i = 0; i < valIndex; i++)
                            {
                                temp[i] = vals[i];
                            }
                            vals = temp;
                        }
                        return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(vals), true, RefMode.Value, FormulaNodeType.Function, false);
                    }
                    else
                    {
                        // Only one value has the top count, so a plain double is returned rather
                        // than an array.
                        return new FormulaCalcNodeDouble(vals[0]);
                    }
                }
            }
        }

        public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
        {
            // Only blank cells reached through a reference can be skipped. A blank passed directly
            // still produces #VALUE! in Process.
            return isRef && value.IsNullNode;
        }

        public bool IsNegligible(IFormulaCalcNode value, bool isRef)
        {
            return isRef && value.IsNullNode;
        }

        public IFormulaCalcNode Process(IFormulaCalcNode param, FormulaCalcRelInfo relInfo, bool isRef)
        {
            // Reduces the node to one value for the current position before its type is checked.
            param = param.GetSingleValue(relInfo);
            switch (param.NodeType)
            {
                case FormulaNodeType.Null:
                    if (isRef)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return FormulaNodeError.ValueInstance;
                case FormulaNodeType.Double:
                    double d = ((FormulaCalcNodeDouble)param).DoubleValue;
                    {
                        // Hashtable returns null for an absent key, which marks a value seen for
                        // the first time.
                        object vObj = _countMap[d];
                        if (vObj != null)
                        {
                            _countMap[d] = ((int)vObj) + 1;
                        }
                        else
                        {
                            _countMap.Add(d, 1);
                            // Added only on first sight, so that _orderedKey holds each key once.
                            _orderedKey.Add(d);
                        }
                    }
                    return null;
                case FormulaNodeType.Error:
                    if (_ignoreError)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return param;
                default:
                    if (isRef)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return FormulaNodeError.ValueInstance;
            }
        }

        public IFormulaCalcNode Process(IFormulaCalcNode param, FormulaCalcRelInfo relInfo, bool isRef, int count)
        {
            param = param.GetSingleValue(relInfo);
            switch (param.NodeType)
            {
                case FormulaNodeType.Null:
                    if (isRef)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return FormulaNodeError.ValueInstance;
                case FormulaNodeType.Double:
                    double d = ((FormulaCalcNodeDouble)param).DoubleValue;
                    {
                        object vObj = _countMap[d];
                        if (vObj != null)
                        {
                            // Adds the whole repeat count at once, which gives the same tally as
                            // count separate single calls.
                            _countMap[d] = ((int)vObj) + count;
                        }
                        else
                        {
                            _countMap.Add(d, count);
                            _orderedKey.Add(d);
                        }
                    }
                    return null;
                case FormulaNodeType.Error:
                    if (_ignoreError)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return param;
                default:
                    if (isRef)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                    return FormulaNodeError.ValueInstance;
            }
        }
    }
}
