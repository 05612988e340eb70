/*
 * Builds the combined criteria filter of a multi-criteria function. AddCriteria is called once per
 * range/criteria pair, in order, and stores one combined wrapper per pair; BuildCriteria then
 * joins them with a logical combination. Every range must match the first range's height and
 * width. Wrappers are reused across calls either per shared formula through _swc, whose entries
 * Shift refactors for the next position, or through a string-keyed criteria cache for ranges over
 * 100 rows or columns.
 */
using System;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	internal class CalculationDataCacheForCriterias : ICalculationDataCache
	{
		/// <summary>
		/// Placed in the criteria cache around a combined wrapper; on Refactor it first asks the
		/// reference for a criteria-specific wrapper and falls back to refactoring the wrapped one.
		/// </summary>
		private class ToCriteriaCacheWrapper : RangeDataWrapperWrapper
		{
			private readonly FormulaCalcNodeReference mRefNode;
			private readonly Criteria mCriteria;
			internal ToCriteriaCacheWrapper(IRangeDataWrapperFormulaNode wrapper, FormulaCalcNodeReference r, Criteria criteria) : base(wrapper)
			{
				mRefNode = r;
				mCriteria = criteria;
			}
			/// <summary>
			/// Ignores source and sameData and always wraps the same inner wrapper, reference and
			/// criteria.
			/// </summary>
			protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
			{
				return new CalculationDataCacheForCriterias.ToCriteriaCacheWrapper(_wrapper, mRefNode, mCriteria);
			}

			public override ISharedWrapperCache Refactor(FormulaCalcRelInfo relInfo)
			{
				FormulaCalcNodeReference refNode = mRefNode;
				FormulaCalcRelInfo info = relInfo;
				Criteria criteria = mCriteria;
				int keyType;
				// Key type 0 for token id 11 with a non-string key, otherwise 1, the same rule
				// AddCriteria uses on its non-shared path.
				if (mCriteria.TokenId == 11 && mCriteria.KeyType != FormulaNodeType.String) keyType = 0; else keyType = 1;
				IRangeDataWrapperFormulaNode clone = refNode.GetCriteriaDataWrapper(info, criteria, keyType);
				if (clone != null)
				{
					return clone;
				}
				return _wrapper.Refactor(relInfo);
			}
		}
		/// <summary>
		/// _swc holds the shareable cache per criterion position, _combinedWrappers the wrapper
		/// picked in the current round, and _index the position being filled, -1 between rounds.
		/// </summary>
		private readonly ISharedWrapperCache[] _swc;
		private readonly IRangeDataWrapperFormulaNode[] _combinedWrappers;
		private int _rowCount = -1;
		private int _colCount = -1;
		private int _index = -1;
		internal CalculationDataCacheForCriterias(int criteriasCount)
		{
			_swc = new ISharedWrapperCache[criteriasCount];
			_combinedWrappers = new IRangeDataWrapperFormulaNode[criteriasCount];
		}
		/// <summary>
		/// Presets the expected size, so the first range must already match it.
		/// </summary>
		internal CalculationDataCacheForCriterias(int criteriasCount, int rowCount, int colCount)
		{
			_swc = new ISharedWrapperCache[criteriasCount];
			_combinedWrappers = new IRangeDataWrapperFormulaNode[criteriasCount];
			_rowCount = rowCount;
			_colCount = colCount;
		}
		public bool IsIdle
		{
			get
			{
				return true;
			}
			// The getter always reports idle; the setter passes the value to every non-null shared
			// cache.
			set
			{
				ISharedWrapperCache[] swc = _swc;
				for (int i = 0; i < swc.Length; i++)
				{
					ISharedWrapperCache sharedWrapperCache = swc[i];
					if (sharedWrapperCache != null)
					{
						sharedWrapperCache.IsIdle = value;
					}
				}
			}
		}
		public bool CriteriasInited
		{
			get
			{
				return _index > -1;
			}
		}
		/// <summary>
		/// Refactors each shared cache for the new position, marking replacements idle, then resets
		/// index and size so the next AddCriteria round starts from the first criterion.
		/// </summary>
		public void Shift(FormulaCalcRelInfo relInfo)
		{
			_index = 0;
			while (_index < _swc.Length)
			{
				ISharedWrapperCache sharedWrapperCache = _swc[_index];
				if (sharedWrapperCache != null)
				{
					ISharedWrapperCache sharedWrapperCache2 = sharedWrapperCache.Refactor(relInfo);
					if (sharedWrapperCache2 != sharedWrapperCache)
					{
						sharedWrapperCache2.IsIdle = true;
						_swc[_index] = sharedWrapperCache2;
					}
				}
				_index++;
			}
			_index = -1;
			_rowCount = -1;
			_colCount = -1;
		}
		/// <summary>
		/// Returns null once the criterion is added, or a node to use as the result: pR's value if
		/// it is not a reference, or the value error node for a size mismatch or a criteria string
		/// over 255 characters. On failure, wrappers of earlier criteria are marked idle and _index
		/// drops to -1. Example: a 10 by 1 range followed by a 5 by 1 range returns the value error
		/// node.
		/// </summary>
		internal IFormulaCalcNode AddCriteria(IFormulaCalcNode pR, IFormulaCalcNode pC, FormulaCalcRelInfo relInfo)
		{
			_index++;
			IFormulaCalcNode singleValue = FormulaNodeValueUtil.RequireReference(pR, relInfo);
			if (singleValue.NodeType != FormulaNodeType.Reference)
			{
				if (_index > 0)
				{
					_index--;
					while (_index > -1)
					{
						_combinedWrappers[_index].IsIdle = true;
						_index--;
					}
				}
				return singleValue;
			}
			RangeReference refer = ((FormulaCalcNodeReference)singleValue).RangeReference;
			if (_rowCount < 0)
			{
				_rowCount = refer.Height;
				_colCount = refer.Width;
			}
			else
			{
				if (refer.Height != _rowCount || refer.Width != _colCount)
				{
					if (_index > 0)
					{
						_index--;
						while (_index > -1)
						{
							_combinedWrappers[_index].IsIdle = true;
							_index--;
						}
					}
					return FormulaNodeError.ValueInstance;
				}
			}
			IFormulaCalcNode singleValue2 = pC.GetSingleValue(relInfo);
			if (singleValue2.IsStringNode && ((FormulaCalcNodeString)singleValue2).StringValue.Length > 255)
			{
				if (_index > 0)
				{
					_index--;
					while (_index > -1)
					{
						_combinedWrappers[_index].IsIdle = true;
						_index--;
					}
				}
				return FormulaNodeError.ValueInstance;
			}
			string text = null;
			// Shared path, for a formula over a multi-cell range outside single-cell calculation:
			// a cached wrapper for this criterion is shifted to the current position, copied first
			// if it is not idle.
			if (relInfo.CacheForShare && !relInfo.RangeFormulaArea.IsSingle && relInfo.Cache.ProcessType != FormulaProcessType.CalcSingle)
			{
				IRangeDataWrapperFormulaNode cachedWrapper = null;
				if (_swc[_index] != null)
				{
					cachedWrapper = _swc[_index].GetCachedWrapper(relInfo);
					if (cachedWrapper != null)
					{
						if (!cachedWrapper.IsIdle)
						{
							cachedWrapper = cachedWrapper.GetCopy(relInfo);
						}
						cachedWrapper.Shift(relInfo);
						_combinedWrappers[_index] = cachedWrapper;
						return null;
					}
				}
				// Works out the directions this criterion can be shared in: none if marked
				// unshareable before, otherwise what the criteria node allows; the caller's type
				// is restored before returning.
				ShareableDimensionType sharedWrapperCacheType = relInfo.SharedWrapperCacheType;
				if (_swc[_index] == SharedWrapperCacheNone.Instance)
				{
					relInfo.SharedWrapperCacheType = ShareableDimensionType.None;
				}
				else
				{
					relInfo.ResetShareableDimensionType();
					relInfo.SharedWrapperCacheType &= pC.GetShareableDimensionType(relInfo, false);
				}
				ShareableDimensionType sharedWrapperCacheType2 = relInfo.SharedWrapperCacheType;
				Criteria criteria = CalcFuncWithMatrix.ParseCriteria(singleValue2, relInfo, new CriteriaFactoryIfs());

				// Key type 2 for token id 11 with a non-string key, otherwise 3.
				cachedWrapper = ((FormulaCalcNodeReference)singleValue).GetCriteriaDataWrapper(relInfo, criteria, (criteria.TokenId != 11 || criteria.KeyType == FormulaNodeType.String) ? 3 : 2);
				relInfo.SharedWrapperCacheType &= sharedWrapperCacheType2;
				if (cachedWrapper != null)
				{
					relInfo.SharedWrapperCacheType = sharedWrapperCacheType;
					_combinedWrappers[_index] = cachedWrapper;
					return null;
				}
				cachedWrapper = new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Operator, pR.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), new CombinedAlgorithmCriteria(relInfo, criteria, relInfo.BaseRow, relInfo.BaseColumn, false), relInfo);
				// All keeps the wrapper directly; one direction needs the formula area to extend
				// that way, with a SharedWrapperCache1D when it also spans the other; otherwise
				// the slot is marked unshareable. Example: a 5-row by 1-column area shared
				// vertically stores the wrapper itself.
				switch (relInfo.SharedWrapperCacheType)
				{
				case ShareableDimensionType.All:
					cachedWrapper = RangeDataWrapperUtil.GetCachedWrapper(cachedWrapper, relInfo);
					_swc[_index] = cachedWrapper;
					break;
				case ShareableDimensionType.SharedVertically:
					if (relInfo.RangeFormulaArea.Height > 1)
					{
						if (cachedWrapper.CacheItemPreference)
						{
							cachedWrapper = RangeDataWrapperUtil.GetCachedWrapper(cachedWrapper, relInfo);
						}
						if (relInfo.RangeFormulaArea.Width > 1)
						{
							if (_swc[_index] == null)
							{
								_swc[_index] = new SharedWrapperCache1D(relInfo, false);
							}
							_swc[_index].SetCachedWrapper(relInfo, cachedWrapper);
						}
						else
						{
							_swc[_index] = cachedWrapper;
						}
					}
					else
					{
						_swc[_index] = SharedWrapperCacheNone.Instance;
					}
					break;
				case ShareableDimensionType.SharedHorizontally:
					if (relInfo.RangeFormulaArea.Width > 1)
					{
						if (cachedWrapper.CacheItemPreference)
						{
							cachedWrapper = RangeDataWrapperUtil.GetCachedWrapper(cachedWrapper, relInfo);
						}
						if (relInfo.RangeFormulaArea.Height > 1)
						{
							if (_swc[_index] == null)
							{
								_swc[_index] = new SharedWrapperCache1D(relInfo, true);
							}
							_swc[_index].SetCachedWrapper(relInfo, cachedWrapper);
						}
						else
						{
							_swc[_index] = cachedWrapper;
						}
					}
					else
					{
						_swc[_index] = SharedWrapperCacheNone.Instance;
					}
					break;
				default:
					_swc[_index] = SharedWrapperCacheNone.Instance;
					break;
				}
				relInfo.SharedWrapperCacheType = sharedWrapperCacheType;
				_combinedWrappers[_index] = cachedWrapper;
				return null;
			}
			else
			{
				Criteria criteria2 = CalcFuncWithMatrix.ParseCriteria(singleValue2, relInfo, new CriteriaFactoryIfs());
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = null;
				// Large ranges try the criteria cache only when they hold no variable cell and,
				// for format condition or validation owners, when both range and criteria nodes
				// are shareable in every direction the owner's areas span.
				if (_rowCount > 100 || _colCount > 100)
				{
					ExternalSheet externalSheet = refer.ExternalSheet;
					if (externalSheet == null)
					{
						externalSheet = relInfo.ExternalSheet;
					}
					CellArea area = refer.ToCellArea();
					bool flag = !relInfo.Cache.HasVariableCells || !relInfo.Cache.TableFormulaCache.ContainsVariableCell(area, externalSheet.FirstSheet);
					if (flag)
					{
						CellAreaCollection areas = null;
						if (relInfo.OwnerType == FormulaOwnerType.FormatCondition)
						{
							areas = ((FormatCondition)relInfo.Owner)._u_fmtConds.mAreas;
						}
						else
						{
							if (relInfo.OwnerType == FormulaOwnerType.Validation)
							{
								areas = ((Validation)relInfo.Owner).mAreas;
							}
						}
						if (areas != null)
						{
							ShareableDimensionType shareableDimensionType = ShareableDimensionType.None;
							// An area over several rows adds vertical, over several columns
							// horizontal; the loop stops once both are set.
							foreach (CellArea cellArea in areas)
							{
								if (!cellArea.IsSingleRow)
								{
									shareableDimensionType |= ShareableDimensionType.SharedVertically;
									if (shareableDimensionType == ShareableDimensionType.All)
									{
										break;
									}
								}
								if (!cellArea.IsSingleColumn)
								{
									shareableDimensionType |= ShareableDimensionType.SharedHorizontally;
									if (shareableDimensionType == ShareableDimensionType.All)
									{
										break;
									}
								}
							}
							if (shareableDimensionType == ShareableDimensionType.None)
							{
								flag = false;
							}
							else
							{
								if ((pC.GetShareableDimensionType(relInfo, false) & shareableDimensionType) != shareableDimensionType || (pR.GetShareableDimensionType(relInfo, true) & shareableDimensionType) != shareableDimensionType)
								{
									flag = false;
								}
							}
						}
					}
					if (flag)
					{
						// Key is the supbook index, the first sheet, the range name, the criteria
						// operator and the key text.
						StringBuilder sb = new StringBuilder(32);
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)externalSheet.SupbookIndex));
						sb.Append('-');
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)externalSheet.FirstSheet));
						sb.Append('-');
						RangeHelper.RangeToName(sb, area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
						sb.Append(criteria2.OperatorString);
						criteria2.Key.ToString(sb, relInfo.FormulaBuildRelInfo);
						text = sb.ToString();
						object obj2 = relInfo.Cache.GetCachedCriteriaData(text);
						if (obj2 != null)
						{
							IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode2 = (IRangeDataWrapperFormulaNode)obj2;
							IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode3 = (IRangeDataWrapperFormulaNode)rangeDataWrapperFormulaNode2.Refactor(relInfo);
							// A refactored replacement goes into the cache; the same instance is
							// claimed if idle, or copied and recached if in use.
							if (rangeDataWrapperFormulaNode3 != rangeDataWrapperFormulaNode2)
							{
								relInfo.Cache.UpdateCriteriaData(text, rangeDataWrapperFormulaNode3);
							}
							else
							{
								if (rangeDataWrapperFormulaNode3.IsIdle)
								{
									rangeDataWrapperFormulaNode3.IsIdle = false;
								}
								else
								{
									rangeDataWrapperFormulaNode3 = rangeDataWrapperFormulaNode3.GetCopy(relInfo);
									relInfo.Cache.UpdateCriteriaData(text, rangeDataWrapperFormulaNode3);
								}
							}
							_combinedWrappers[_index] = rangeDataWrapperFormulaNode3;
							return null;
						}
					}
				}
				FormulaCalcNodeReference refNode = (FormulaCalcNodeReference)singleValue;
				FormulaCalcRelInfo info = relInfo;
				Criteria criteria3 = criteria2;
				int keyType;
				if (criteria2.TokenId == 11 && criteria2.KeyType != FormulaNodeType.String) keyType = 0; else keyType = 1;

				rangeDataWrapperFormulaNode = refNode.GetCriteriaDataWrapper(info, criteria3, keyType);
				if (rangeDataWrapperFormulaNode == null)
				{
					rangeDataWrapperFormulaNode = singleValue.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
					// A wrapper reporting a variable item is not put in the cache.
					if (text != null && rangeDataWrapperFormulaNode.ContainsVariableItem)
					{
						text = null;
					}
					rangeDataWrapperFormulaNode = new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Operator, rangeDataWrapperFormulaNode, new CombinedAlgorithmCriteria(relInfo, criteria2, relInfo.BaseRow, relInfo.BaseColumn, false), relInfo);
					if (text != null)
					{
						rangeDataWrapperFormulaNode = RangeDataWrapperUtil.GetCachedWrapper(rangeDataWrapperFormulaNode, relInfo);
						// Wrapped in ToCriteriaCacheWrapper so a later Refactor can prefer a
						// criteria-specific wrapper.
						relInfo.Cache.CacheCriteriaData(text, new CalculationDataCacheForCriterias.ToCriteriaCacheWrapper(rangeDataWrapperFormulaNode, (FormulaCalcNodeReference)singleValue, criteria2));
					}
				}
				else
				{
					if (text != null)
					{
						relInfo.Cache.CacheCriteriaData(text, rangeDataWrapperFormulaNode);
					}
				}
				_combinedWrappers[_index] = rangeDataWrapperFormulaNode;
				return null;
			}
		}
		/// <summary>
		/// One wrapper is used as is, two go through a pair combination, more through the 1D form
		/// for single-row or single-column ranges and the 2D form otherwise. The count is the array
		/// length set by the constructor, not the number of AddCriteria calls.
		/// </summary>
		internal IRangeDataWrapperFormulaNode BuildCriteria(FormulaCalcRelInfo relInfo)
		{
			if (_combinedWrappers.Length == 1)
			{
				return _combinedWrappers[0];
			}
			if (_combinedWrappers.Length == 2)
			{
				return RangeDataWrapperUtil.GetCombinedWrapper(RefMode.Value, FormulaNodeType.Function, _combinedWrappers[0], _combinedWrappers[1], relInfo, new CombinedAlgorithmLogic(relInfo, true));
			}
			if (_rowCount == 1 || _colCount == 1)
			{
				return new RangeDataWrapperCombinedMultiSame1D(RefMode.Value, FormulaNodeType.Function, _combinedWrappers, new CombinedAlgorithmLogic(relInfo, true), relInfo);
			}
			return new RangeDataWrapperCombinedMultiSame2D(RefMode.Value, FormulaNodeType.Function, _combinedWrappers, new CombinedAlgorithmLogic(relInfo, true), relInfo);
		}
	}
}
