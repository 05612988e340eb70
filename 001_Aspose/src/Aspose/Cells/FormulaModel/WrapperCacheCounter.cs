/*
 * Counts how many slots of a wrapper's value cache have been filled, and how often each of a few
 * shared constant nodes occurs among them: numeric zero, the null node, TRUE, FALSE and #N/A. A
 * cache calls SetDefault once it knows its default, then IncreaseCounter or
 * IncreaseDefaultValueCounter for each slot it fills. FullyCached turns true once the number of
 * fills reaches the size given to the constructor. To build a compact wrapper, the cache asks
 * SignificantValue for the most frequent constant and CountForWrapper for that constant's count.
 * Any numeric zero is swapped for the one shared zero node, so later comparisons by reference
 * match.
 */
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class WrapperCacheCounter
    {
        private int _cacheSize;
        /// <summary>
        /// Every IncreaseCounter and IncreaseDefaultValueCounter call adds to this total, whether
        /// or not the value is the default.
        /// </summary>
        private int _cachedCount;
        private int _defaultCount; //a negative value indicates the count is stored in _defaultCounter
        /// <summary>
        /// Counter of the shared zero key; SetDefault and IncreaseCounter also send any other
        /// numeric zero here.
        /// </summary>
        private SimpleCounter _zeroCounter;
        private SimpleCounter _defaultCounter;//not null only when _defaultCount<0
        /// <summary>
        /// Keys are the shared constant nodes and values their SimpleCounter; looking up any other
        /// node gives null from the Hashtable indexer.
        /// </summary>
        private Hashtable _mapSpecial;

        public WrapperCacheCounter(int size)
        {
            this._cacheSize = size;
            this._cachedCount = 0;
            this._defaultCount = 0;
            _zeroCounter = new SimpleCounter();

            this._mapSpecial = new Hashtable(8);
            _mapSpecial.Add(FormulaCalcNodeDouble.VALUENODE_ZERO, _zeroCounter);
            _mapSpecial.Add(FormulaCalcNodeNull.Instance, new SimpleCounter());
            _mapSpecial.Add(FormulaNodeBoolean.TrueInstance, new SimpleCounter());
            _mapSpecial.Add(FormulaNodeBoolean.FalseInstance, new SimpleCounter());
            _mapSpecial.Add(FormulaNodeError.NAInstance, new SimpleCounter());
        }


        public bool FullyCached => _cachedCount >= _cacheSize;

        public int CacheSize => _cacheSize;

        /// <summary>
        /// Set up default value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the value, or the shared zero node for a numeric zero</returns>
        public IFormulaCalcNode SetDefault(IFormulaCalcNode value)
        {
            // A value that is not a key gives null here, and the default's count then goes to the
            // plain _defaultCount.
            this._defaultCounter = (SimpleCounter)_mapSpecial[value];
            if (this._defaultCounter != null)
            {
                this._defaultCount = -1;
            }
            else if (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero)
            {
                // A zero that is not the shared instance still counts under the zero key, and the
                // caller gets the shared node back so its default equals cached zeros by
                // reference.
                this._defaultCounter = _zeroCounter;
                this._defaultCount = -1;
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
            return value;
        }

        public void IncreaseDefaultValueCounter()
        {
            this._cachedCount++;
            if (this._defaultCount < 0)
            {
                this._defaultCounter.Count = this._defaultCounter.Count + 1;
            }
            else
            {
                this._defaultCount++;
            }
        }

        public void IncreaseDefaultValueCounter(int count)
        {
            this._cachedCount += count;
            if (this._defaultCount < 0)
            {
                this._defaultCounter.Count = this._defaultCounter.Count + count;
            }
            else
            {
                this._defaultCount += count;
            }
        }

        /// <summary>
        /// Increase the counter for the given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the value, or the shared zero node for a numeric zero</returns>
        public IFormulaCalcNode IncreaseCounter(IFormulaCalcNode value)
        {
            this._cachedCount++;
            object obj = _mapSpecial[value];
            if (obj != null)
            {
                SimpleCounter counter = (SimpleCounter)obj;
                counter.Count++;
            }
            else if (value.IsNumericNode && ((FormulaCalcNodeDouble)value).IsZero)
            {
                this._zeroCounter.Count++;
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
            return value;
        }

        /// <summary>
        /// Only the special constants have counts here; any other value, including a non-special
        /// default, gives 0.
        /// </summary>
        public int CountForWrapper(IFormulaCalcNode significantValue)
        {
            object obj = _mapSpecial[significantValue];
            if (obj != null)
            {
                return ((SimpleCounter)obj).Count;
            }

            return 0;
        }

        /// <summary>
        /// Starts from the default's own counter when the default is special (key null, meaning the
        /// default wins), otherwise from the null node, and takes only strictly greater counts.
        /// Ties keep the earlier candidate, and Hashtable order is unspecified. Example: default
        /// TRUE at 4 and FALSE at 6 gives FALSE; FALSE at 4 with the rest lower gives null.
        /// </summary>
        public IFormulaCalcNode SignificantValue
        {
            get
            {
                IFormulaCalcNode maxKey = null;
                SimpleCounter maxCounter;
                if (this._defaultCount < 0)
                {
                    maxCounter = this._defaultCounter;
                }
                else
                {
                    maxKey = FormulaCalcNodeNull.Instance;
                    maxCounter = (SimpleCounter)_mapSpecial[maxKey];
                }

                foreach (object key in _mapSpecial.Keys)
                {
                    SimpleCounter counter2 = (SimpleCounter)_mapSpecial[key];
                    if (counter2.Count > maxCounter.Count)
                    {
                        maxKey = (IFormulaCalcNode)key;
                        maxCounter = counter2;
                    }
                }

                return maxKey;
            }
        }
    }
}
