/*
 * Combines several range wrappers element by element through an ICombinedAlgorithmMultiple: each
 * wrapper's value at a position goes to SetParam under that wrapper's index, a true result stops
 * early with InterruptedValue, and otherwise BuildItem produces the combined value. Positions
 * where every wrapper yields its own default are answered with a cached combined default instead
 * of running the algorithm. The per-wrapper iteration state (_match, _next, _firstMatched,
 * _moveIndex) is reset together in ResetIterator and read by Current and the position properties.
 * Copies, transposes and reversals are built from per-wrapper copies, while the algorithm is
 * copied against the shared relative-position info.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Calculation;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperCombinedMultiBase : RangeDataWrapperAbstract
	{
		protected const int MASK_LASTDEFINED2 = 0x40;

		protected readonly FormulaCalcRelInfo _relInfo;

		protected readonly IRangeDataWrapperFormulaNode[] _wrappers;

		protected readonly ICombinedAlgorithmMultiple _algorithm;

		protected IFormulaCalcNode _defaultValue;

		/// <summary>
		/// _match marks which wrappers sit on the current item; Current reads Current from those
		/// and DefaultValue from the rest.
		/// </summary>
		protected BoolArray _match;

		protected BoolArray _next;

		/// <summary>
		/// Index of the wrapper whose position RowIndex, ColumnIndex and DataIndex report; it
		/// equals the wrapper count after construction and ResetIterator, where reading those
		/// properties would index past the array.
		/// </summary>
		protected int _firstMatched;

		/// <summary>
		/// Combined value of the current item, returned by Current until set back to null.
		/// </summary>
		protected IFormulaCalcNode _value;

		/// <summary>
		/// -1 after ResetIterator; Current stores here the index of a wrapper whose default
		/// interrupted the algorithm when InterruptedAlways is set.
		/// </summary>
		protected int _moveIndex;

		public RangeDataWrapperCombinedMultiBase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode[] wrappers, ICombinedAlgorithmMultiple algorithm, FormulaCalcRelInfo relInfo)
			: base(refMode, baseType)
		{
			_wrappers = wrappers;
			_algorithm = algorithm;
			_relInfo = relInfo;
			_match = BoolArray.CreateBoolArray(wrappers.Length);
			_next = BoolArray.CreateBoolArray(wrappers.Length);
			_firstMatched = wrappers.Length;
		}

		protected RangeDataWrapperCombinedMultiBase(RangeDataWrapperCombinedMultiBase source, int options, IRangeDataWrapperFormulaNode[] wrappers)
			: base(options)
		{
			_wrappers = wrappers;
			_relInfo = source._relInfo;
			// The algorithm carries per-item state, so each copy gets its own; the match arrays
			// are copied as well so the copies iterate independently.
			_algorithm = (ICombinedAlgorithmMultiple)source._algorithm.GetCopy(_relInfo);
			_defaultValue = source._defaultValue;
			_value = source._value;
			_moveIndex = source._moveIndex;
			_match = (BoolArray)source._match.GetCopy();
			_next = (BoolArray)source._next.GetCopy();
			_firstMatched = source._firstMatched;
		}

		protected virtual IFormulaCalcNode GetParamBySequence(IRangeDataWrapperFormulaNode wrapper, int dataIndex)
		{
			return wrapper.GetValueBySequence(dataIndex);
		}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return GetCopy(_relInfo);
		}

		protected IRangeDataWrapperFormulaNode[] GetClonedWrappers(FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[_wrappers.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = _wrappers[i].GetCopy(relInfo);
			}
			return array;
		}

		protected IRangeDataWrapperFormulaNode[] GetTransposedWrappers()
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[_wrappers.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = _wrappers[i].Transpose();
			}
			return array;
		}

		protected IRangeDataWrapperFormulaNode[] GetReversedWrappers()
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[_wrappers.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = _wrappers[i].Reverse();
			}
			return array;
		}

		public override bool ContainsVariableItem
		{
			get
			{
				if (_relInfo.Cache == null || !_relInfo.Cache.HasVariableCells)
				{
					return false;
				}
				IRangeDataWrapperFormulaNode[] wrappers = _wrappers;
				foreach (IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode in wrappers)
				{
					if (rangeDataWrapperFormulaNode.ContainsVariableItem)
					{
						return true;
					}
				}
				return false;
			}
		}

		public override IFormulaCalcNode GetValue(int row, int column)
		{
			// While every wrapper returns its own default, nothing is fed to the algorithm. At the
			// first non-default value at index i the algorithm is reset and given the defaults of
			// wrappers 0..i-1, so every index still receives a parameter in order: with three
			// wrappers where only the second is non-default, SetParam gets wrapper 0's default,
			// then the values of 1 and 2.
			bool flag = true;
			for (int i = 0; i < _wrappers.Length; i++)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = _wrappers[i];
				IFormulaCalcNode value = rangeDataWrapperFormulaNode.GetValue(row, column);
				if (flag)
				{
					if (rangeDataWrapperFormulaNode.IsDefault(value))
					{
						continue;
					}
					flag = false;
					_algorithm.ResetForItem();
					if (i > 0)
					{
						for (int j = 0; j < i; j++)
						{
							if (_algorithm.SetParam(j, _wrappers[j].DefaultValue))
							{
								return _algorithm.InterruptedValue;
							}
						}
					}
				}
				if (_algorithm.SetParam(i, value))
				{
					return _algorithm.InterruptedValue;
				}
			}
			// All defaults: the combined default stands in for a full evaluation.
			if (flag)
			{
				return DefaultValue;
			}
			return _algorithm.BuildItem();
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			// Same scheme as GetValue, reading each wrapper through GetParamBySequence so
			// subclasses can change how a parameter is fetched.
			bool flag = true;
			for (int i = 0; i < _wrappers.Length; i++)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = _wrappers[i];
				IFormulaCalcNode paramBySequence = GetParamBySequence(rangeDataWrapperFormulaNode, dataIndex);
				if (flag)
				{
					if (rangeDataWrapperFormulaNode.IsDefault(paramBySequence))
					{
						continue;
					}
					flag = false;
					_algorithm.ResetForItem();
					if (i > 0)
					{
						for (int j = 0; j < i; j++)
						{
							if (_algorithm.SetParam(j, _wrappers[j].DefaultValue))
							{
								return _algorithm.InterruptedValue;
							}
						}
					}
				}
				if (_algorithm.SetParam(i, paramBySequence))
				{
					return _algorithm.InterruptedValue;
				}
			}
			if (flag)
			{
				return DefaultValue;
			}
			return _algorithm.BuildItem();
		}

		public override void ResetIterator()
		{
			for (int i = 0; i < _wrappers.Length; i++)
			{
				_wrappers[i].ResetIterator();
			}
			_match.Fill(0, _wrappers.Length, value: true);
			_next.Fill(0, _wrappers.Length, value: true);
			_moveIndex = -1;
			_firstMatched = _wrappers.Length;
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				// Computed once per item and cached in _value.
				if (_value != null)
				{
					return _value;
				}
				_algorithm.ResetForItem();
				for (int i = 0; i < _wrappers.Length; i++)
				{
					if (_match[i])
					{
						if (_algorithm.SetParam(i, _wrappers[i].Current))
						{
							return _value = _algorithm.InterruptedValue;
						}
					}
					else if (_algorithm.SetParam(i, _wrappers[i].DefaultValue))
					{
						if (_algorithm.InterruptedAlways)
						{
							_moveIndex = i;
						}
						return _value = _algorithm.InterruptedValue;
					}
				}
				return _value = _algorithm.BuildItem();
			}
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				// Built from every wrapper's DefaultValue once, then cached and marked with
				// Cache(false).
				if (_defaultValue == null)
				{
					_algorithm.ResetForItem();
					for (int i = 0; i < _wrappers.Length; i++)
					{
						if (_algorithm.SetParam(i, _wrappers[i].DefaultValue))
						{
							_defaultValue = _algorithm.InterruptedValue;
							_defaultValue.Cache(false);
							return _defaultValue;
						}
					}
					_defaultValue = _algorithm.CalcDefault();
					_defaultValue.Cache(false);
				}
				return _defaultValue;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				// Returns null without caching when any wrapper lacks such a default or
				// CalcDefault gives null, so a later call tries again; a value found here is
				// shared with DefaultValue through _defaultValue.
				if (_defaultValue == null)
				{
					_algorithm.ResetForItem();
					for (int i = 0; i < _wrappers.Length; i++)
					{
						IFormulaCalcNode defaultValueWithoutRecursion = _wrappers[i].DefaultValueWithoutRecursion;
						if (defaultValueWithoutRecursion == null)
						{
							return null;
						}
						if (_algorithm.SetParam(i, defaultValueWithoutRecursion))
						{
							_defaultValue = _algorithm.InterruptedValue;
							_defaultValue.Cache(false);
							return _defaultValue;
						}
					}
					_defaultValue = _algorithm.CalcDefault(forRecusiveIterate: true);
					if (_defaultValue != null)
					{
						_defaultValue.Cache(false);
					}
				}
				return _defaultValue;
			}
		}

		public override bool IsDefault(IFormulaCalcNode value)
		{
			// Reference comparison with the cached default, which is null until DefaultValue or
			// DefaultValueWithoutRecursion computes it; GetValue uses each wrapper's own IsDefault
			// instead.
			return value == _defaultValue;
		}

		public override void Shift(FormulaCalcRelInfo relInfo)
		{
			// Copies the new base row and column into this wrapper's own _relInfo rather than
			// replacing it, then shifts every wrapper and the algorithm with that same object.
			if (_relInfo != relInfo)
			{
				_relInfo.BaseRow = relInfo.BaseRow;
				_relInfo.BaseColumn = relInfo.BaseColumn;
			}
			for (int i = 0; i < _wrappers.Length; i++)
			{
				_wrappers[i].Shift(_relInfo);
			}
			_algorithm.Shift(_relInfo);
		}

		/// <summary>
		/// Taken from the first wrapper alone; these and the edge methods require at least one
		/// wrapper.
		/// </summary>
		public override bool ShiftableRowForRangeFormula => _wrappers[0].ShiftableRowForRangeFormula;

		public override bool ShiftableColumnForRangeFormula => _wrappers[0].ShiftableColumnForRangeFormula;

		public override bool Single => false;

		public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			// Merges every wrapper's edge into one bounding box: minimum of entries 0 and 1,
			// maximum of 2 and 3. Each call overwrites edge, so the running bounds are kept in
			// locals and written back; [2,1,5,4] and [0,3,4,6] give [0,1,5,6]. Returns true
			// whatever the wrappers return.
			_wrappers[0].GetEnumerableEdge2DForRangeFormula(relInfo, edge);
			int num = edge[0];
			int num2 = edge[1];
			int num3 = edge[2];
			int num4 = edge[3];
			for (int i = 1; i < _wrappers.Length; i++)
			{
				_wrappers[i].GetEnumerableEdge2DForRangeFormula(relInfo, edge);
				if (num < edge[0])
				{
					edge[0] = num;
				}
				if (num2 < edge[1])
				{
					edge[1] = num2;
				}
				if (num3 > edge[2])
				{
					edge[2] = num3;
				}
				if (num4 > edge[3])
				{
					edge[3] = num4;
				}
				num = edge[0];
				num2 = edge[1];
				num3 = edge[2];
				num4 = edge[3];
			}
			return true;
		}

		public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			// Same merge for a one-dimensional edge: lowest start, highest end.
			_wrappers[0].GetEnumerableEdge1DForRangeFormula(relInfo, edge);
			int num = edge[0];
			int num2 = edge[1];
			for (int i = 1; i < _wrappers.Length; i++)
			{
				_wrappers[i].GetEnumerableEdge1DForRangeFormula(relInfo, edge);
				if (num < edge[0])
				{
					edge[0] = num;
				}
				if (num2 > edge[1])
				{
					edge[1] = num2;
				}
				num = edge[0];
				num2 = edge[1];
			}
			return true;
		}

		public override bool RawValueMode
		{
			get
			{
				// True only when the algorithm and all wrappers are in raw value mode; the setter
				// pushes the value to each of them.
				if (!_algorithm.RawValueMode)
				{
					return false;
				}
				for (int i = 0; i < _wrappers.Length; i++)
				{
					if (!_wrappers[i].RawValueMode)
					{
						return false;
					}
				}
				return true;
			}
			set
			{
				_algorithm.RawValueMode = value;
				for (int i = 0; i < _wrappers.Length; i++)
				{
					_wrappers[i].RawValueMode = value;
				}
			}
		}

		public override bool IsIdle
		{
			get
			{
				// Idle only if every wrapper is; setting it sets each wrapper.
				for (int i = 0; i < _wrappers.Length; i++)
				{
					if (!_wrappers[i].IsIdle)
					{
						return false;
					}
				}
				return true;
			}
			set
			{
				for (int i = 0; i < _wrappers.Length; i++)
				{
					_wrappers[i].IsIdle = value;
				}
			}
		}

		public override int RowIndex => _wrappers[_firstMatched].RowIndex;

		public override int ColumnIndex => _wrappers[_firstMatched].ColumnIndex;

		public override int DataIndex => _wrappers[_firstMatched].DataIndex;

		public override bool CacheItemPreference => true;
	}
}
