/*
 * Collects distinct values in arrival order. Reset sizes the store, and each Process appends a
 * value unless an equal one (by EqualsValue) is already held. GetResult wraps the first _vCount
 * entries as a one-dimensional array node. StatisticsAlgorithmUniqueOnly instead flags held values
 * that arrive again and drops them when the result is built, leaving values seen once.
 */
using Aspose.Cells.Collections;
using System;
namespace Aspose.Cells.FormulaModel
{
	internal class StatisticsAlgorithmUnique : IStatisticsAlgorithm
	{
		protected IFormulaCalcNode[] _values;
		protected int _vCount;
		/// <summary>
		/// Expected number of inputs from Reset, or -1 when unknown; growth of _values never
		/// exceeds it when known.
		/// </summary>
		protected int _totalCount = -1;
		public void Reset(int totalRowCount, int totalColCount)
		{
			if (totalRowCount > 0)
			{
				if (totalRowCount == 1)
				{
					this._totalCount = totalColCount;
				}
				else
				{
					if (totalColCount == 1)
					{
						this._totalCount = totalRowCount;
					}
					else
					{
						// Comparing against int.MaxValue / rows avoids overflowing the product;
						// 100000 rows by 30000 columns fails the test, leaving the count unknown.
						if (totalColCount < 2147483647 / totalRowCount)
						{
							this._totalCount = totalRowCount * totalColCount;
						}
						else
						{
							this._totalCount = -1;
						}
					}
				}
			}
			else
			{
				this._totalCount = -1;
			}
			// Starts with at most 64 slots, fewer when fewer inputs are expected.
			this._values = new IFormulaCalcNode[(this._totalCount < 0) ? 64 : Math.Min(64, this._totalCount)];
		}
		public IFormulaCalcNode Result
		{
			get
			{
				return this.GetResult(true);
			}
		}
		public virtual IFormulaCalcNode GetResult(bool vertical)
		{
			return new FormulaCalcNodeArray1D(new FormulaArray1DCalcNode(this._values), vertical, 0, this._vCount, 0, 1, FormulaCalcNodeDouble.VALUENODE_ZERO, RefMode.Value, FormulaNodeType.Function, false);
		}
		protected int CheckUnique(IFormulaCalcNode value)
		{
			if (this._vCount > 0)
			{
				// Scans linearly from the newest entry and returns the matching index, or -1.
				for (int i = this._vCount - 1; i > -1; i--)
				{
					if (this._values[i].EqualsValue(value))
					{
						return i;
					}
				}
			}
			return -1;
		}
		public bool IsNegligibleAlways(IFormulaCalcNode value, bool isRef)
		{
			return false;
		}
		public bool IsNegligible(IFormulaCalcNode value, bool isRef)
		{
			return this.CheckUnique(value) > -1;
		}
		public virtual IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef)
		{
			value = value.GetSingleValue(relInfo);
			if (this.CheckUnique(value) > -1)
			{
				return null;
			}
			if (this._vCount == this._values.Length)
			{
				// Doubles the capacity, capped at the expected total.
				IFormulaCalcNode[] values = new IFormulaCalcNode[(this._totalCount < 0) ? (this._vCount << 1) : Math.Min(this._vCount << 1, this._totalCount)];
				Array.Copy(this._values, 0, values, 0, this._vCount);
				this._values = values;
			}
			this._values[this._vCount++] = value;
			return null;
		}
		/// <summary>
		/// count is ignored, as repeats do not change which values are distinct.
		/// </summary>
		public IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef, int count)
		{
			return this.Process(value, relInfo, isRef);
		}
	}
	internal class StatisticsAlgorithmUniqueOnly : StatisticsAlgorithmUnique
	{
		private BoolArray _flags;
		/// <summary>
		/// Moves kept values forward in place, then discards the flags.
		/// </summary>
		public override IFormulaCalcNode GetResult(bool vertical)
		{
			if (this._flags != null)
			{
				int k = 0;
				int i = 0;
				while (i < this._vCount)
				{
					if (!this._flags[i])
					{
						if (k < i)
						{
							this._values[k] = this._values[i];
						}
						k++;
					}
					i++;
				}
				this._vCount = k;
				this._flags = null;
			}
			return base.GetResult(vertical);
		}
		public override IFormulaCalcNode Process(IFormulaCalcNode value, FormulaCalcRelInfo relInfo, bool isRef)
		{
			value = value.GetSingleValue(relInfo);
			int idx = this.CheckUnique(value);
			if (idx > -1)
			{
				if (this._flags == null)
				{
					this._flags = BoolArray.CreateBoolArray(this._values.Length);
				}
				this._flags[idx] = true;
				return null;
			}
			if (this._vCount == this._values.Length)
			{
				IFormulaCalcNode[] values = new IFormulaCalcNode[(this._totalCount < 0) ? (this._vCount << 1) : Math.Min(this._vCount << 1, this._totalCount)];
				Array.Copy(this._values, 0, values, 0, this._vCount);
				this._values = values;
				if (this._flags != null)
				{
					// The flags grow with the value array so every index stays addressable.
					this._flags = this._flags.ToLength(values.Length);
				}
			}
			this._values[this._vCount++] = value;
			return null;
		}
	}
}
