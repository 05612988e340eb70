/*
 * Resolves a cell or range reference in a formula calculation tree into values, range wrappers and
 * dependency records. Each node keeps one RangeReference and one packed int of flags: the return
 * mode, a calculated-result mark, shift bookkeeping and a cached circular-check result. A lazily
 * created CachedValuesWithBase holds the last resolved value and wrapper, together with the base
 * row and column they were computed for. Scalar reads go through GetSingleValue, which caches its
 * result and delegates to GetNodeForBase or GetNode. Range reads go through GetRangeDataWrapper or
 * GetCriteriaDataWrapper and their BuildWrapper helpers, while Shift and UpdateCache decide when
 * cached data must be dropped as the base cell moves.
 */
using System;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells.CellsSs.Tables;
using Aspose.Cells.CellsSs.Sorting;
using Aspose.Cells.CellsSs.Validate;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCalcNodeReference : FormulaCalcNodeAbstract
	{
		// 2 bits
		private const int BITSHIFT_REFMODE = 25;
		/// <summary>
		/// The two top bits hold the return mode. The constructor shifts the RefMode value left by
		/// 25 so its 0x60 bits land here, and RetMode shifts back by 25 and masks with 0x60.
		/// </summary>
		private const int MASK_REFMODE = unchecked((int)0xC0000000);

		// 1 bits
		private const int MASK_CALCULATEDRESULT = 0x10000000;

		// 1 bits
		private const int MASK_CONTAINSCIRCULAR = unchecked((int)0x20000000);

		// 1 bits
		private const int MASK_SHIFTPROCESSED = unchecked((int)0x08000000);

		/// <summary>
		/// Set when Shift moved the reference or dropped its calculated value. It is cleared
		/// together with the processed bit by ClearShiftFlag.
		/// </summary>
		private const int MASK_SHIFTCHANGED = unchecked((int)0x04000000);

		/// <summary>
		/// The low 26 bits remember the cache's CircularCellCount at the last negative circular
		/// check. Example: a stored 5 while the cache still counts 5 makes ContainsCircular answer
		/// false without scanning; once the count grows to 7, the area is scanned again. All ones
		/// marks a reference into another workbook, which is then scanned only if the count exceeds
		/// that maximum.
		/// </summary>
		private const int MASK_CIRCULARCELLCOUNT = unchecked((int)0x03FFFFFF);

		/// <summary>
		/// Replaced by the result of Shift, ShiftRow or ShiftColumn whenever a relative reference
		/// is re-anchored.
		/// </summary>
		private RangeReference _value;

		private int _flags;

		/// <summary>
		/// Null until something is cached. It holds the last calculated node with the base row and
		/// column it was computed for, plus a cached range wrapper.
		/// </summary>
		private CachedValuesWithBase _cachedResult;

		/// <summary>
		/// Only the mode bits are set, so a fresh node has no circular knowledge, no
		/// calculated-result mark and is ready for its first shift pass.
		/// </summary>
		public FormulaCalcNodeReference(RefMode refMode, RangeReference value)
		{
			_value = value;
			_flags = (int)refMode << BITSHIFT_REFMODE;
		}

		/// <summary>
		/// Copies the flags verbatim, so clones and derived nodes keep the mode, shift state and
		/// circular knowledge of their source.
		/// </summary>
		private FormulaCalcNodeReference(RangeReference value, int flags)
		{
			_value = value;
			_flags = flags;
		}

		/// <summary>
		/// The range is copied and every flag is kept, but the cached result is not carried over,
		/// so the clone resolves its values afresh.
		/// </summary>
		public override IFormulaCalcNode DeepClone(int cloneFlags)
		{
			return new FormulaCalcNodeReference(_value.GetCopy(), _flags);
		}

		/// <summary>
		/// Returns this same instance when the mode already matches. Otherwise a new node shares
		/// the same RangeReference object but starts with every non-mode flag cleared.
		/// </summary>
		public FormulaCalcNodeReference Derive(RefMode refMode)
		{
			if (refMode == this.RetMode)
				return this;
			return new FormulaCalcNodeReference(refMode, _value);
		}

		public RangeReference RangeReference
		{
			get
			{
				return _value;
			}
		}

		/// <summary>
		/// True only when the reference resolves to an external sheet whose supbook is not the
		/// workbook's own. A plain same-sheet reference has no external sheet and gives false.
		/// </summary>
		internal bool IsExternal(FormulaCalcRelInfo relInfo)
		{
			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			return es != null && !relInfo.Cache.IsInternalSupbook(es.SupbookIndex);
		}

		internal bool IsCalculatedResult
		{
			get
			{
				return (_flags & MASK_CALCULATEDRESULT) != 0;
			}
			set
			{
				if (value)
				{
					_flags |= MASK_CALCULATEDRESULT;
				}
				else
				{
					_flags &= ~MASK_CALCULATEDRESULT;
				}
			}
		}

		/// <summary>
		/// Clears both shift bits so the next Shift pass can move this reference again. The
		/// circular and calculated-result bits are left unchanged.
		/// </summary>
		internal void ClearShiftFlag()
		{
			_flags &= ~(MASK_SHIFTPROCESSED | MASK_SHIFTCHANGED);
		}

		public override bool IsReferenceNode
		{
			get
			{
				return true;
			}
		}

		public override FormulaNodeType NodeType
		{
			get
			{
				return FormulaNodeType.Reference;
			}
		}

		public override object NodeValue
		{
			get
			{
				return _value;
			}
		}

		public override bool AcceptCache
		{
			get
			{
				return true;
			}
		}


		/// <summary>
		/// Creates an empty cache only when none exists. An existing cache keeps its contents.
		/// </summary>
		public override void Cache(bool recursive)
		{
			if (_cachedResult == null)
			{
				_cachedResult = new CachedValuesWithBase();
			}
		}

		public override FormulaNodeValuesCache ValuesCache
		{
			get
			{
				return _cachedResult;
			}
			// A cache of any other type is deep-copied into a new CachedValuesWithBase, so in that
			// case this node never holds the caller's object.
			set
			{
				if (value == null)
				{
					_cachedResult = null;
				}
				else if (value is CachedValuesWithBase)
				{
					_cachedResult = (CachedValuesWithBase)value;
				}
				else
				{
					_cachedResult = new CachedValuesWithBase();
					_cachedResult.DeepCopy(value, 0x7F000000);
				}
			}
		}

		/// <summary>
		/// When the reference carries an external part, its text from relInfo is passed along so
		/// the tree node keeps its sheet or workbook qualifier.
		/// </summary>
		public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
		{
			if (_value.HasExternRef)
			{
				return ReferenceParser.CreateInstance(_value.ToExternRefPart(relInfo), _value);
			}
			return ReferenceParser.CreateInstance(_value);
		}

		#region updateCache

		/// <summary>
		/// Returns true when the cached value was cleared or an unconditional reset was requested,
		/// and false when the cached value still stands. Bit 1 of flag forces the reset and returns
		/// true even when nothing is cached.
		/// </summary>
		public override bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
		{
			if ((flag & 1) != 0)
			{
				if (_cachedResult != null)
				{
					_cachedResult.Clear();
				}
				return true;
			}

			// Without data-table variable cells, a single-cell reference, or any call with bit 2
			// set, needs no refresh.
			if (((flag & 2) != 0 || _value.IsSingle) && !relInfo.Cache.HasVariableCells)
			{
				return false;
			}

			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			// References spanning several sheets, and references owned by a conditional format or
			// a validation, are never refreshed here.
			if (!((es == null || es.FirstSheet == es.LastSheet) && relInfo.OwnerType != FormulaOwnerType.FormatCondition) || relInfo.OwnerType == FormulaOwnerType.Validation)
			{
				return false;
			}

			// With variable cells present, the cache is dropped only if the referenced cell is a
			// data-table variable, or, when bit 2 is set, if any cell of the range is. A
			// multi-cell reference without bit 2 falls through to the base check below.
			if (relInfo.Cache.HasVariableCells)
			{
				if (_value.IsSingle)
				{
					if (relInfo.Cache.TableFormulaCache.IsVariable(es == null ? relInfo.SheetIndex : es.FirstSheet, _value.StartRow, _value.StartColumn))
					{
						if (_cachedResult != null)
						{
							_cachedResult.Clear();
						}
						return true;
					}
					return false;
				}
				else
				{
					if ((flag & 2) != 0)
					{
						if (relInfo.Cache.TableFormulaCache.ContainsVariableCell(_value.ToCellArea(), es == null ? relInfo.SheetIndex : es.FirstSheet))
						{
							if (_cachedResult != null)
							{
								_cachedResult.Clear();
							}
							return true;
						}
						return false;
					}
				}
			}

			// The cached node came from implicit intersection at the stored base. It stays valid
			// when the base did not move along the range's long dimension, or when both the old
			// and the new base lie outside the range. Example: for A1:D1, cached base column H and
			// new base column J both miss columns A to D, so false is returned.
			if (_cachedResult != null && _cachedResult.BaseRow > -1)
			{
				if (_value.IsSingleRow)
				{
					if (_cachedResult.BaseColumn == relInfo.BaseColumn || (!_value.ContainsColumn(_cachedResult.BaseColumn) && !_value.ContainsColumn(relInfo.BaseColumn)))
					{
						return false;
					}
				}
				else if (_value.IsSingleColumn)
				{
					if (_cachedResult.BaseRow == relInfo.BaseRow || (!_value.ContainsRow(_cachedResult.BaseRow) && !_value.ContainsRow(relInfo.BaseRow)))
					{
						return false;
					}
				}
				else
				{
					if (!_value.Contains(_cachedResult.BaseRow, _cachedResult.BaseColumn) && !_value.Contains(relInfo.BaseRow, relInfo.BaseColumn))
					{
						return false;
					}
				}
			}

			// Every remaining case clears the cached value so the next read recomputes it.
			if (_cachedResult != null)
			{
				_cachedResult.Clear();
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Any relative part gives Build, as does an external sheet that cannot be resolved for
		/// this calculation. A reference without an external sheet, or a multi-cell one outside
		/// array wrap mode, gives Calculate. Only a resolved external single cell, or a resolved
		/// external range in array wrap mode, gives None.
		/// </summary>
		public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
		{
			if (_value.HasRelativeDimension)
			{
				return NodeValueVolatileType.Build;
			}
			if (_value.ExternalSheet == null)
			{
				return NodeValueVolatileType.Calculate;
			}
			if (_value.GetExternalSheetForCalc(relInfo) == null)
			{
				return NodeValueVolatileType.Build;
			}
			if (!_value.IsSingle && !RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return NodeValueVolatileType.Calculate;
			}
			return NodeValueVolatileType.None;
		}

		/// <summary>
		/// Rewrites the reference so it points into the supbook at supbookIndex, matching sheets by
		/// name between linkedWorkbook and that supbook. A reference that does not resolve to a
		/// sheet internal to linkedWorkbook becomes #REF!.
		/// </summary>
		public override IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook)
		{
			WorksheetCollection wsCol = linkedWorkbook.Worksheets;

			ExternalSheet es = _value.GetExternalSheet(wsCol);

			if (es == null || (es.SupbookIndex != wsCol.InternalSupbook && wsCol.SupbookList[es.SupbookIndex].Type != SupbookType.Internal))
			{
				return FormulaNodeError.RefInstance;
			}

			SupbookData sd = relInfo.Cache.Worksheets.SupbookList[supbookIndex];

			// The sheet name is looked up first. A miss triggers AddLinkedSheets and one more
			// lookup.
			int fs = sd.GetSheetIndex(wsCol[es.FirstSheet].Name);

			if (fs < 0)
			{
				sd.AddLinkedSheets(linkedWorkbook);
				fs = sd.GetSheetIndex(wsCol[es.FirstSheet].Name);
			}

			// A single-sheet reference uses fs as both ends of the new external sheet. The new
			// node keeps this node's flags.
			if (es.FirstSheet == es.LastSheet)
			{
				return new FormulaCalcNodeReference(_value.DeriveInstance(relInfo.Cache.GetExternalSheet(supbookIndex, fs, fs)), this._flags);
			}

			int ls = sd.GetSheetIndex(wsCol[es.LastSheet].Name);

			if (ls < 0)
			{
				sd.AddLinkedSheets(linkedWorkbook);
				ls = sd.GetSheetIndex(wsCol[es.LastSheet].Name);
			}

			return new FormulaCalcNodeReference(_value.DeriveInstance(relInfo.Cache.GetExternalSheet(supbookIndex, fs, ls)), this._flags);
		}

		/// <summary>
		/// Both parts relative gives None. A relative row only gives RowsX, a relative column only
		/// gives ColumnsX, and a fully absolute reference gives Both. Any result other than None
		/// becomes 0 unless useRange is set or the reference is a single cell.
		/// </summary>
		public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
		{
			if (_value.HasRelativeRow)
			{
				if (_value.HasRelativeColumn)
				{
					return ShareableDimensionType.None;
				}
				return (ShareableDimensionType)((useRange || _value.IsSingle) ? ShareableDimensionType.RowsX : 0);
			}

			if (_value.HasRelativeColumn)
			{
				return (ShareableDimensionType)((useRange || _value.IsSingle) ? ShareableDimensionType.ColumnsX : 0);
			}

			return (ShareableDimensionType)((useRange || _value.IsSingle) ? ShareableDimensionType.Both : 0);
		}

		/// <summary>
		/// Re-anchors the reference when the owning formula's base cell moves from (origRow,
		/// origCol) to relInfo's base, and returns true when the cached value can no longer be
		/// used. Example: a base moving from row 5 to row 7 in the same column, with a relative
		/// row, gives ShiftRow(2), while a fully absolute reference is not moved.
		/// </summary>
		public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
		{
			bool shift = false;
			// When both axes moved and either part is relative, Shift is called with both deltas.
			// When only one axis moved, only a relative part on that axis counts.
			if (relInfo.BaseRow != origRow)
			{
				if (relInfo.BaseColumn != origCol)
				{
					if (_value.HasRelativeRow || _value.HasRelativeColumn)
					{
						shift = true;
						if ((_flags & MASK_SHIFTPROCESSED) == 0)
						{
							_value = _value.Shift(relInfo.BaseRow - origRow, relInfo.BaseColumn - origCol);
						}
					}
				}
				else if (_value.HasRelativeRow)
				{
					shift = true;
					if ((_flags & MASK_SHIFTPROCESSED) == 0)
					{
						_value = _value.ShiftRow(relInfo.BaseRow - origRow);
					}
				}
			}
			else if (relInfo.BaseColumn != origCol && _value.HasRelativeColumn)
			{
				shift = true;
				if ((_flags & MASK_SHIFTPROCESSED) == 0)
				{
					_value = _value.ShiftColumn(relInfo.BaseColumn - origCol);
				}
			}
			// The reference moved, so the circular knowledge and the calculated value are dropped.
			// The cached wrapper is shifted only on the first call of a pass, matching the guard
			// on the reference itself.
			if (shift)
			{
				_flags &= ~(MASK_CONTAINSCIRCULAR | MASK_CIRCULARCELLCOUNT);
				if (_cachedResult != null)
				{
					_cachedResult.ClearCalculatedResult();
					if (_cachedResult.CachedWrapper != null && (_flags & MASK_SHIFTPROCESSED) == 0)
					{
						_cachedResult.CachedWrapper.Shift(relInfo);
					}
				}
				_flags |= MASK_SHIFTCHANGED | MASK_SHIFTPROCESSED;
				return true;
			}

			// A fixed multi-row or multi-column range read by implicit intersection yields a
			// different cell once the base moves along that dimension. The value is therefore
			// dropped even though the reference is unchanged. With useRange the whole range is
			// consumed and nothing changes.
			if (!useRange && (relInfo.BaseRow != origRow && _value.Height > 1 || relInfo.BaseColumn != origCol && _value.Width > 1))
			{
				_flags &= ~(MASK_CONTAINSCIRCULAR | MASK_CIRCULARCELLCOUNT);
				if (_cachedResult != null)
				{
					_cachedResult.ClearCalculatedResult();
				}
				_flags |= MASK_SHIFTCHANGED | MASK_SHIFTPROCESSED;
				return true;
			}

			// Outside circular processing, a cell formula whose area holds a known circular cell
			// is itself recorded as circular, and its value is dropped.
			if (!relInfo.Cache.InCircular && relInfo.Cache.CircularCellCount > 0 && relInfo.OwnerType == FormulaOwnerType.Cell && ContainsCircular(relInfo))
			{
				relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)relInfo.Owner, -1, null);
				if (_cachedResult != null)
				{
					_cachedResult.ClearCalculatedResult();
				}
				_flags |= MASK_SHIFTCHANGED | MASK_SHIFTPROCESSED;
				return true;
			}

			// Nothing changed, so the pass is marked as processed. Repeat calls then return false
			// at once.
			_flags |= MASK_SHIFTPROCESSED;
			return false;
		}

		/// <summary>
		/// Answers from the flag bits when it can, and scans the cache's circular cells otherwise.
		/// A positive result is stored in MASK_CONTAINSCIRCULAR; a negative one stores the current
		/// circular count in the low bits.
		/// </summary>
		private bool ContainsCircular(FormulaCalcRelInfo relInfo)
		{
			if ((_flags & MASK_CONTAINSCIRCULAR) != 0)
			{
				return true;
			}

			if ((_flags & MASK_CIRCULARCELLCOUNT) >= relInfo.Cache.CircularCellCount)
			{
				return false;
			}

			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			if (es == null)
			{
				if (relInfo.Cache.ContinasCircular(relInfo.SheetIndex, _value.ToCellArea()))
				{
					_flags |= MASK_CONTAINSCIRCULAR;
					return true;
				}
				_flags &= ~MASK_CIRCULARCELLCOUNT;
				_flags |= relInfo.Cache.CircularCellCount;
				return false;
			}
			else
			{
				// Cells of another workbook are not scanned, so the count field is filled with all
				// ones.
				if (!relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					_flags |= (int)MASK_CIRCULARCELLCOUNT;
					return false;
				}

				int fsIndex = es.FirstSheet;
				CellArea ca = _value.ToCellArea();
				if (fsIndex == es.LastSheet)
				{
					if (relInfo.Cache.ContinasCircular(fsIndex, ca))
					{
						_flags |= MASK_CONTAINSCIRCULAR;
						return true;
					}
					_flags &= ~MASK_CIRCULARCELLCOUNT;
					_flags |= relInfo.Cache.CircularCellCount;
					return false;
				}
				// Swaps the ends so the scan always runs from low to high. Example: ends stored as
				// 4 and 2 scan sheets 2, 3 and 4.
				int ls = es.LastSheet;
				if (fsIndex > ls)
				{
					ls = fsIndex;
					fsIndex = es.LastSheet;
				}
				while (fsIndex <= ls)
				{
					if (relInfo.Cache.ContinasCircular(fsIndex++, ca))
					{
						_flags |= MASK_CONTAINSCIRCULAR;
						return true;
					}
				}
				_flags &= ~MASK_CIRCULARCELLCOUNT;
				_flags |= relInfo.Cache.CircularCellCount;
				return false;
			}
		}

		/// <summary>
		/// With useRange the whole range is consumed, so the answer is always true. Otherwise the
		/// cell this node resolves to is fetched raw, cached under the current base, and asked the
		/// same question.
		/// </summary>
		public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
		{
			if (useRange)
			{
				return true;
			}

			if (_cachedResult == null)
			{
				_cachedResult = new CachedValuesWithBase();
			}
			else if (_cachedResult.CalculatedValue != null)
			{
				return _cachedResult.CalculatedValue.NeedRecursiveCalculation(relInfo, useRange);
			}

			IFormulaCalcNode resultNode;

			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			// A reference spanning several sheets cannot be reduced to one cell, so it becomes
			// #REF!.
			if (es != null && es.FirstSheet != es.LastSheet)
			{
				resultNode = FormulaNodeError.RefInstance;
			}
			else if (this.RetMode == RefMode.Array)
			{
				resultNode = GetNode(relInfo, es, _value.StartRow, _value.StartColumn, true, false);
			}
			else
			{
				resultNode = GetNodeForBase(relInfo, es, relInfo.BaseRow, relInfo.BaseColumn, true, false, false);
			}

			_cachedResult.SetCalculatedResult(resultNode, relInfo.BaseRow, relInfo.BaseColumn);
			return resultNode.NeedRecursiveCalculation(relInfo, useRange);
		}

		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
		{
			return new ReferredArea(_value, relInfo);
		}

		public override RefMode RetMode
		{
			get
			{
				return (RefMode)((_flags >> BITSHIFT_REFMODE) & 0x60);
			}
		}

		public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
		{
			return RefMode.Reference;
		}
		public override void ToArrayMode()
		{
			this._flags |= MASK_REFMODE;
		}

		internal void ToRetMode(RefMode m)
		{
			this._flags &= 0x3FFFFFFF;
			this._flags |= ((int)m) << BITSHIFT_REFMODE;
		}

		public override byte TokenId
		{
			get
			{
				return 0xFF;
			}
		}

		/// <summary>
		/// An empty referenced cell becomes 0 only when the accepted type allows null; otherwise
		/// null is returned.
		/// </summary>
		public override FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
		{
			IFormulaCalcNode cn = this.GetSingleValue(relInfo);
			if (cn == null)
			{
				if (FormulaNodeValueUtil.AcceptNull(type))
				{
					return new FormulaCalcNodeDouble(0d);
				}
				else
				{
					return null;
				}
			}

			return cn.ToDoubleValue(relInfo, type);
		}

		/// <summary>
		/// An empty referenced cell reads as the empty string.
		/// </summary>
		public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode cn = this.GetSingleValue(relInfo);
			if (cn == null)
			{
				return new FormulaCalcNodeString("");
			}
			return cn.ToStringValue(relInfo);
		}

		/// <summary>
		/// An empty referenced cell reads as FALSE.
		/// </summary>
		public override FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode cn = this.GetSingleValue(relInfo);
			if (cn == null)
			{
				return FormulaNodeBoolean.FalseInstance;
			}
			return cn.ToBooleanValue(relInfo);
		}

		/// <summary>
		/// Resolves the reference to one value. Outside circular processing a cached value is
		/// reused, but chain and circular records are still added for the calling cell formula, so
		/// dependency tracking still sees this reference.
		/// </summary>
		public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
		{
			if (_cachedResult == null)
			{
				_cachedResult = new CachedValuesWithBase();
			}
			else if (_cachedResult.CalculatedValue != null && !relInfo.Cache.InCircular)
			{
				if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
				{
					ExternalSheet es1 = _value.GetExternalSheetForCalc(relInfo);
					if (es1 == null)
					{
						relInfo.Cache.AddChain(relInfo, relInfo.SheetIndex, _value.StartRow, _value.StartColumn);
					}
					else if (relInfo.Cache.IsInternalSupbook(es1.SupbookIndex))
					{
						relInfo.Cache.AddChain(relInfo, es1.FirstSheet, _value.StartRow, _value.StartColumn);
					}
				}
				if (relInfo.Cache.CircularCellCount > 0 && relInfo.OwnerType == FormulaOwnerType.Cell && ContainsCircular(relInfo))
				{
					relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)relInfo.Owner, -1, null);
				}
				IFormulaCalcNode cnnn = _cachedResult.CalculatedValue.GetSingleValue(relInfo);
				if (cnnn.IsNumericNode)
				{
					if (relInfo.Require15Digits)
					{
						return cnnn;
					}
				}
				return cnnn;
			}

			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);

			IFormulaCalcNode cn;
			// Branch order: multi-sheet references give #REF!, then array formulas and conditional
			// formats read the top-left cell, then validations do the same, and everything else
			// uses implicit intersection at the base.
			if (es != null && es.FirstSheet != es.LastSheet)
			{
				cn = FormulaNodeError.RefInstance;
			}
			else if (relInfo.IsArrayFormula || relInfo.OwnerType == FormulaOwnerType.FormatCondition)
			{
				cn = GetNode(relInfo, es, _value.StartRow, _value.StartColumn, false, true);
				if (relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
				{
					if (es == null)
					{
						relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(relInfo.SheetIndex, CellArea.CreateCellArea(this._value.StartRow, this._value.StartColumn));
					}
					else if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
					{
						relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(es.FirstSheet, CellArea.CreateCellArea(this._value.StartRow, this._value.StartColumn));
					}
				}
			}
			else if (relInfo.OwnerType == FormulaOwnerType.Validation)
			{
				cn = GetNode(relInfo, es, _value.StartRow, _value.StartColumn, false, true);
				// A blank referenced cell marks the owning validation, unless this node came from
				// GetItem, GetRow or GetColumn.
				if (cn.IsNullNode && !this.IsCalculatedResult)
				{
					((Validation)relInfo.Owner).HasBlankRef = true;
				}
			}
			else
			{
				cn = GetNodeForBase(relInfo, es, relInfo.BaseRow, relInfo.BaseColumn, false, true, true);
			}

			// Values read during circular processing, or while data-table variables exist, are not
			// stored. UpdateCache likewise clears caches when variable cells are present.
			if (!relInfo.Cache.InCircular && !relInfo.Cache.HasVariableCells)
			{
				_cachedResult.SetCalculatedResult(cn, relInfo.BaseRow, relInfo.BaseColumn);
			}

			if (cn.IsNumericNode)
			{
				if (relInfo.Require15Digits)
				{
					return cn;
				}
			}

			return cn;
		}

		/// <summary>
		/// Implicit intersection. A single cell is read directly, a one-column range takes the base
		/// row, a one-row range takes the base column, and a 2D range needs both inside. Example:
		/// for B2:B10 with the base at row 6, column H, row 6 is inside and B6 is read; a base at
		/// row 12 gives #VALUE!.
		/// </summary>
		private IFormulaCalcNode GetNodeForBase(FormulaCalcRelInfo relInfo, ExternalSheet es, int row, int col, bool isRaw, bool checkLeaf, bool checkDf)
		{
			if (!_value.IsSingleRow)
			{
				if (!_value.ContainsRow(row))
				{
					return FormulaNodeError.ValueInstance;
				}
				if (!_value.IsSingleColumn)
				{
					if (!_value.ContainsColumn(col))
					{
						return FormulaNodeError.ValueInstance;
					}
				}
				else
				{
					col = _value.StartColumn;
				}
			}
			else if (!_value.IsSingleColumn)
			{
				if (!_value.ContainsColumn(col))
				{
					return FormulaNodeError.ValueInstance;
				}
				row = _value.StartRow;
			}
			else
			{
				row = _value.StartRow;
				col = _value.StartColumn;
			}

			// Same-sheet read. Dynamic-array and chain dependencies are registered first, then a
			// data-table variable value is preferred over the stored cell.
			if (es == null)
			{
				if (checkDf && relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
				{
					relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(relInfo.SheetIndex, CellArea.CreateCellArea(row, col));
				}
				if (checkLeaf && relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
				{
					relInfo.Cache.AddChain(relInfo, relInfo.SheetIndex, row, col);
				}
				// When a variable value is held for this cell's key, it replaces the sheet
				// content. The table formula is told about the dependency when it tracks them.
				if (relInfo.Cache.HasVariableCells)
				{
					long key = Cell.ToKey(relInfo.Sheet.Index, row, col);
					TableFormulaDataCache tfd = relInfo.Cache.TableFormulaCache;
					if (tfd.VariableCells[key] is IFormulaCalcNode vn)
					{
						if (tfd.TableFormulaInstance.NeedVarDependent)
						{
							tfd.TableFormulaInstance.OnVariableDependent(key);
						}
						return vn;
					}
				}
				// A missing cell yields the null node, not zero or an empty string. The conversion
				// methods decide what null means for their type.
				Aspose.Cells.CellsSs.CellData cd = relInfo.Cells.Rows.CellsAccessor.ToCellData(row, new Aspose.Cells.CellsSs.CellData(col), 0x04);
				if (cd == null)
				{
					return FormulaCalcNodeNull.Instance;
				}
				// The referenced cell holds a formula. With InnerRecursive, a raw request may get
				// a node wrapping the formula cell itself. Other requests first calculate the cell
				// when PrepareCalculation asks for it, on a copy of relInfo so this formula's
				// context is left untouched.
				if (cd.RawType == Aspose.Cells.CellsSs.RawCellValueType.Formula)
				{
					FormulaCell c = (FormulaCell)cd.Value;
					if (relInfo.Cache.CalcOptions.InnerRecursive)
					{
						int i = relInfo.Sheet.Index;
						if (isRaw)
						{
							if (c.NeedRawNode(relInfo, i))
							{
								return new FormulaCalcNodeFormulaCalcCell(i, c);
							}
						}
						else if (c.PrepareCalculation(relInfo, i))
						{
							// During a dynamic-array refresh, the array's header cell drives the
							// check. After RefreshIfNeeded, a set Calculate flag returns the
							// cell's present value without calculating it here.
							if (c.IsInArrayFormula && relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
							{
								FormulaCellExp header;
								if (c.IsArrayFormulaHeader)
								{
									header = (FormulaCellExp)c;
								}
								else
								{
									header = (FormulaCellExp)c.GetHeader(relInfo.Cache.Worksheets[i].Cells);
								}
								if (header.DynamicArrayFlag != 0)
								{
									relInfo.Cache.DynamicFormulaRefreshData.RefreshIfNeeded(FormulaCell.ToKey(i, header.Index), relInfo);
									if (relInfo.Cache.DynamicFormulaRefreshData.Calculate)
									{
										return c.FormulaCalcNodeValue;
									}
								}
							}
							FormulaCalcRelInfo relInfo1 = new FormulaCalcRelInfo(relInfo);
							c.Calculate(relInfo1);
							// A circular state found while calculating the referenced cell is
							// passed on to the owning cell formula.
							if (!relInfo.Cache.InCircular && c.InCircular && relInfo.OwnerType == FormulaOwnerType.Cell)
							{
								relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)relInfo.Owner, relInfo.SheetIndex, c);
							}
						}
						else if (c.IsVolatile)
						{
							relInfo.Cache.UpdateVolatile();
						}
						return c.FormulaCalcNodeValue;
					}

					// Without InnerRecursive, a formula cell whose value is null reads as the
					// empty string node.
					if (c.RawType == Aspose.Cells.CellsSs.RawCellValueType.Null)
					{
						if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
						{
							relInfo.DebugNullValue(relInfo.Sheet, c);
						}
						return FormulaCalcNodeString.VALUENODE_EMPTY;
					}
				}

				return FormulaNodeValueUtil.ToFormulaNode(cd.RawType, cd.Value);
			}
			else
			{
				// Another sheet of the same workbook. The sheet index is checked against the sheet
				// count first, so an index past the end gives #REF!.
				if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					if (es.FirstSheet >= relInfo.Cache.Worksheets.Count)
					{
						return FormulaNodeError.RefInstance;
					}
					if (checkDf && relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
					{
						relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(es.FirstSheet, CellArea.CreateCellArea(row, col));
					}
					if (checkLeaf && relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
					{
						relInfo.Cache.AddChain(relInfo, es.FirstSheet, row, col);
					}

					Cells cs = relInfo.Cache.Worksheets[es.FirstSheet].Cells;
					if (relInfo.Cache.HasVariableCells)
					{
						long key = Cell.ToKey(cs.sheet.Index, row, col);
						TableFormulaDataCache tfd = relInfo.Cache.TableFormulaCache;
						if (tfd.VariableCells[key] is IFormulaCalcNode vn)
						{
							if (tfd.TableFormulaInstance.NeedVarDependent)
							{
								tfd.TableFormulaInstance.OnVariableDependent(key);
							}
							return vn;
						}
					}
					Aspose.Cells.CellsSs.CellData cd = cs.Rows.CellsAccessor.ToCellData(row, new Aspose.Cells.CellsSs.CellData(col), 0x04);
					if (cd == null)
					{
						return FormulaCalcNodeNull.Instance;
					}
					if (cd.RawType == Aspose.Cells.CellsSs.RawCellValueType.Formula)
					{
						FormulaCell c = (FormulaCell)cd.Value;
						if (relInfo.Cache.CalcOptions.InnerRecursive)
						{
							int i = cs.sheet.Index;
							if (isRaw)
							{
								if (c.NeedRawNode(relInfo, i))
								{
									return new FormulaCalcNodeFormulaCalcCell(i, c);
								}
							}
							else if (c.PrepareCalculation(relInfo, i))
							{
								if (c.IsInArrayFormula && relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
								{
									FormulaCellExp header;
									if (c.IsArrayFormulaHeader)
									{
										header = (FormulaCellExp)c;
									}
									else
									{
										header = (FormulaCellExp)c.GetHeader(relInfo.Cache.Worksheets[i].Cells);
									}
									if (header.DynamicArrayFlag != 0)
									{
										relInfo.Cache.DynamicFormulaRefreshData.RefreshIfNeeded(FormulaCell.ToKey(i, header.Index), relInfo);
										if (relInfo.Cache.DynamicFormulaRefreshData.Calculate)
										{
											return c.FormulaCalcNodeValue;
										}
									}
								}
								FormulaCalcRelInfo relInfo1 = new FormulaCalcRelInfo(relInfo);
								// The copied context is moved to the referenced sheet, so the
								// formula there is calculated against its own sheet.
								if (relInfo1.Sheet != cs.sheet)
								{
									relInfo1.ResetSheet(cs.sheet);
								}
								c.Calculate(relInfo1);
								if (!relInfo.Cache.InCircular && c.InCircular && relInfo.OwnerType == FormulaOwnerType.Cell)
								{
									relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell)relInfo.Owner, cs.sheet.Index, c);
								}
							}
							else if (c.IsVolatile)
							{
								relInfo.Cache.UpdateVolatile();
							}
							return c.FormulaCalcNodeValue;
						}

						if (c.RawType == Aspose.Cells.CellsSs.RawCellValueType.Null)
						{
							if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
							{
								relInfo.DebugNullValue(cs.sheet, c);
							}
							return FormulaCalcNodeString.VALUENODE_EMPTY;
						}
					}
					return FormulaNodeValueUtil.ToFormulaNode(cd.RawType, cd.Value);
				}
				else
				{
					// Cells of other workbooks are read from the external link data.
					return FormulaNodeValueUtil.GetExternalCellNode(relInfo, es.SupbookIndex, es.FirstSheet, row, col, true);
				}
			}
		}

		/// <summary>
		/// Reads the given cell directly, without implicit intersection. When checkLeaf is set, a
		/// chain dependency is registered for cell owners.
		/// </summary>
		private IFormulaCalcNode GetNode(FormulaCalcRelInfo relInfo, ExternalSheet es, int row, int col, bool isRaw, bool checkLeaf)
		{
			if (es == null)
			{
				if (checkLeaf && relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
				{
					relInfo.Cache.AddChain(relInfo, relInfo.SheetIndex, row, col);
				}
				return FormulaNodeValueUtil.GetCellNode(relInfo.Cells, row, col, isRaw, relInfo);
			}

			if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
			{
				if (es.FirstSheet >= relInfo.Cache.Worksheets.Count)
				{
					return FormulaNodeError.RefInstance;
				}
				if (checkLeaf && relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
				{
					relInfo.Cache.AddChain(relInfo, es.FirstSheet, row, col);
				}
				return FormulaNodeValueUtil.GetCellNode(relInfo.Cache.Worksheets[es.FirstSheet].Cells, row, col, isRaw, relInfo);
			}
			return FormulaNodeValueUtil.GetExternalCellNode(relInfo, es.SupbookIndex, es.FirstSheet, row, col, true);
		}

		internal bool IsRefError(FormulaCalcRelInfo relInfo)
		{
			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			return this.IsRefError(es, relInfo);
		}

		/// <summary>
		/// Checks that the sheets the reference names still exist. For an internal supbook, the
		/// larger index must be below the sheet count. For an external one, the supbook's name list
		/// must cover the larger index, and each named sheet must be a worksheet of the linked
		/// workbook or, when none is loaded, have cached data.
		/// </summary>
		internal bool IsRefError(ExternalSheet es, FormulaCalcRelInfo relInfo)
		{
			if (es == null)
			{
				return false;
			}

			if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
			{
				return System.Math.Max(es.FirstSheet, es.LastSheet) >= relInfo.Cache.Worksheets.Count;
			}

			// A conditional format that reads another workbook always gets #REF!.
			if (relInfo.OwnerType == FormulaOwnerType.FormatCondition)
			{
				return true;
			}

			int max = System.Math.Max(es.FirstSheet, es.LastSheet);
			SupbookData sd = relInfo.Cache.Worksheets.SupbookList[es.SupbookIndex];
			if (sd.SheetNamesList == null || max >= sd.SheetNamesList.Length)
			{
				return true;
			}


			Workbook wb = sd.FindLinkedWorkbook(relInfo);
			if (wb != null)
			{
				Worksheet ws = wb.Worksheets[sd.SheetNamesList[max]];
				if (ws == null || ws.Type != SheetType.Worksheet)
				{
					return true;
				}
			}
			else
			{
				if (sd.GetDataSetOrNull(max) == null)
				{
					return true;
				}
			}

			// The remaining sheets are walked downward, skipping the one already checked. Example:
			// sheets 2 to 4 check 4 first, then 3 and 2.
			if (es.LastSheet > es.FirstSheet)
			{
				int idx = es.LastSheet;
				while (idx >= es.FirstSheet)
				{
					if (idx == max)
					{
						idx--;
						continue;
					}
					if (wb != null)
					{
						Worksheet ws = wb.Worksheets[sd.SheetNamesList[idx]];
						if (ws == null || ws.Type != SheetType.Worksheet)
						{
							return true;
						}
					}
					else
					{
						if (sd.GetDataSetOrNull(idx) == null)
						{
							return true;
						}
					}
					idx--;
				}
			}
			return false;
		}

		/// <summary>
		/// A valid reference evaluates to itself, so callers can still read it as a range. Only a
		/// missing sheet turns it into #REF!.
		/// </summary>
		public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
		{
			if (IsRefError(relInfo))
			{
				return FormulaNodeError.RefInstance;
			}
			return this;
		}

		public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
		{
			return this.Calculate(relInfo);
		}

		public override bool SimpleValue
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// In array wrap mode the node counts as one value, whatever its size.
		/// </summary>
		public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
		{
			return _value.IsSingle || RangeDataWrapperUtil.IsArrayWrapMode(options);
		}

		public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
		{
			return _value.IsSingleRow || RangeDataWrapperUtil.IsArrayWrapMode(options);
		}

		public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
		{
			return _value.IsSingleColumn || RangeDataWrapperUtil.IsArrayWrapMode(options);
		}

		/// <summary>
		/// Array wrap mode reports a single dimension. Otherwise the height and width are packed by
		/// BuildDimension.
		/// </summary>
		public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
		{
			if (RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return DIMENSION_SINGLE;
			}
			return FormulaCalcNodeAbstract.BuildDimension(this._value.Height, this._value.Width);
		}

		/// <summary>
		/// On entry rangeInfo holds row and column offsets into the range, with negative ones
		/// counting from the end; on return it holds the range height and width. Example: for
		/// C3:E7, {-1, 1} selects row 3+(5-1)=7 and column D, so D7, and rangeInfo becomes {5, 3}.
		/// An offset out of range gives #N/A.
		/// </summary>
		public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
		{
			if (RangeDataWrapperUtil.IsArrayWrapMode(options) || _value.IsSingle)
			{
				rangeInfo[0] = 1;
				rangeInfo[1] = 1;
				return this;
			}
			int i;
			if (_value.IsSingleRow)
			{
				rangeInfo[0] = 1;
				i = _value.StartRow;
			}
			else
			{
				i = rangeInfo[0];
				rangeInfo[0] = _value.Height;
				// On a row miss the width is still written, so the caller learns both dimensions.
				if (i < 0)
				{
					i += rangeInfo[0];
					if (i < 0)
					{
						rangeInfo[1] = _value.Width;
						return FormulaNodeError.NAInstance;
					}
					i += _value.StartRow;
				}
				else
				{
					i += _value.StartRow;
					if (i > _value.EndRow)
					{
						rangeInfo[1] = _value.Width;
						return FormulaNodeError.NAInstance;
					}
				}
			}
			int j;
			if (_value.IsSingleColumn)
			{
				rangeInfo[1] = 1;
				j = _value.StartColumn;
			}
			else
			{
				j = rangeInfo[1];
				rangeInfo[1] = _value.Width;
				if (j < 0)
				{
					j += rangeInfo[1];
					if (j < 0)
					{
						return FormulaNodeError.NAInstance;
					}
					j += _value.StartColumn;
				}
				else
				{
					j += _value.StartColumn;
					if (j > _value.EndColumn)
					{
						return FormulaNodeError.NAInstance;
					}
				}
			}

			// In reference wrap mode the result stays a reference to the chosen cell, flagged as a
			// calculated result. Otherwise the cell's value is read.
			if (RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Reference)
			{
				RangeReference rr = _value.DeriveInstance(i, j);
				return new FormulaCalcNodeReference(rr, this._flags | MASK_CALCULATEDRESULT);
			}
			if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
			{
				ExternalSheet es = _value.ExternalSheet;
				if (es == null)
				{
					relInfo.Cache.AddChain(relInfo, relInfo.SheetIndex, _value.StartRow, _value.StartColumn);
				}
				else if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					relInfo.Cache.AddChain(relInfo, es.FirstSheet, _value.StartRow, _value.StartColumn);
				}
			}
			return GetNode(relInfo, _value.GetExternalSheetForCalc(relInfo), i, j, true, true);
		}

		/// <summary>
		/// Uses the same offset rules as GetItem and returns a one-row reference across the full
		/// column span, flagged as a calculated result. Example: for B2:D5, offset -1 gives B5:D5.
		/// </summary>
		public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
		{
			if (RangeDataWrapperUtil.IsArrayWrapMode(options) || _value.IsSingleRow)
			{
				rowInfo[0] = 1;
				return this;
			}
			int i = rowInfo[0];
			rowInfo[0] = _value.Height;
			if (i < 0)
			{
				i += rowInfo[0];
				if (i < 0)
				{
					return FormulaNodeError.NAInstance;
				}
				i += _value.StartRow;
			}
			else
			{
				i += _value.StartRow;
				if (i > _value.EndRow)
				{
					return FormulaNodeError.NAInstance;
				}
			}

			RangeReference rr = _value.DeriveInstance(i, _value.StartColumn, i, _value.EndColumn);
			return new FormulaCalcNodeReference(rr, this._flags | MASK_CALCULATEDRESULT);
		}

		/// <summary>
		/// The column counterpart of GetRow. Example: for B2:D5, offset 0 gives B2:B5.
		/// </summary>
		public override IFormulaCalcNode GetColumn(int[] colInfo, FormulaCalcRelInfo relInfo, int options)
		{
			if (RangeDataWrapperUtil.IsArrayWrapMode(options) || _value.IsSingleColumn)
			{
				colInfo[0] = 1;
				return this;
			}
			int i = colInfo[0];
			colInfo[0] = _value.Width;
			if (i < 0)
			{
				i += colInfo[0];
				if (i < 0)
				{
					return FormulaNodeError.NAInstance;
				}
				i += _value.StartColumn;
			}
			else
			{
				i += _value.StartColumn;
				if (i > _value.EndColumn)
				{
					return FormulaNodeError.NAInstance;
				}
			}

			RangeReference rr = _value.DeriveInstance(_value.StartRow, i, _value.EndRow, i);
			return new FormulaCalcNodeReference(rr, this._flags | MASK_CALCULATEDRESULT);
		}

		/// <summary>
		/// Builds the wrapper through which a range is read element by element. The checks run in
		/// this order: array wrap, reuse of a cached wrapper shifted to the current base, #REF!
		/// caching, plain reference wrap, dynamic-array registration, then a single-cell or
		/// multi-cell wrapper.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
		{
			if (RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return new RangeDataWrapperSingle(this, RefMode.Reference, FormulaNodeType.Reference, false);
			}
			#region cached
			if (RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Reference && _cachedResult != null && _cachedResult.CachedWrapper != null)
			{
				IRangeDataWrapperFormulaNode cw = _cachedResult.CachedWrapper.GetCachedWrapper(relInfo);
				if (cw != null)
				{
					if (!cw.Single)
					{
						if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
						{
							ExternalSheet es1 = _value.GetExternalSheetForCalc(relInfo);
							if (es1 == null)
							{
								relInfo.Cells.FormulaPool.LeafPool.AddRangeLeaf(((FormulaCell)relInfo.Owner).Index, relInfo.SheetIndex, this._value.StartRow, this._value.StartColumn, this._value.EndRow, this._value.EndColumn);
							}
							else if (relInfo.Cache.IsInternalSupbook(es1.SupbookIndex))
							{
								relInfo.Cells.FormulaPool.LeafPool.AddRangeLeaf(((FormulaCell)relInfo.Owner).Index, es1.FirstSheet, this._value.StartRow, this._value.StartColumn, this._value.EndRow, this._value.EndColumn);
							}
						}
					}
					// An idle cached wrapper is taken over and marked busy.
					if (cw.IsIdle)
					{
						cw.IsIdle = false;
					}
					else
					{
						// created for self-recursive referring.
						cw = cw.GetCopy(relInfo);
					}
					cw.Shift(relInfo);
					return cw;
				}
			}
			#endregion
			ExternalSheet es = _value.GetExternalSheetForCalc(relInfo);
			#region ref error
			if (IsRefError(es, relInfo))
			{
				if (_cachedResult == null)
				{
					_cachedResult = new CachedValuesWithBase();
				}
				_cachedResult.SetCalculatedResult(FormulaNodeError.RefInstance, relInfo.BaseRow, relInfo.BaseColumn);
				IRangeDataWrapperFormulaNode cw = new RangeDataWrapperSingle(FormulaNodeError.RefInstance, RefMode.Reference, FormulaNodeType.Reference, false);
				_cachedResult.CachedWrapper = cw;
				return cw;
			}
			#endregion
			if (RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Reference)
			{
				// The reference is rebound only when resolving the external sheet for this
				// calculation changed it.
				RangeReference rr = _value;
				if (es != _value.ExternalSheet)
				{
					rr = _value.DeriveInstance(es);
				}
				return new RangeDataWrapperReference(RefMode.Reference, FormulaNodeType.Reference, rr);
			}
			#region calc dynamic 
			if (relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
			{
				if (es == null)
				{
					relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(relInfo.SheetIndex, _value.ToCellArea());
				}
				else if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					// Every sheet of a multi-sheet reference is registered, iterating from low to
					// high whatever order the ends are stored in.
					int i = es.FirstSheet;
					int n = es.LastSheet;
					if (i == n)
					{
						relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(i, _value.ToCellArea());
					}
					else
					{
						if (i > n)
						{
							n = i;
							i = es.LastSheet;
						}
						CellArea ca1 = _value.ToCellArea();
						while (i <= n)
						{
							relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(i, _value.ToCellArea());
							i++;
						}
					}
				}
			}
			#endregion
			#region single refer
			if (this._value.IsSingle)
			{
				#region chain
				if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell)
				{
					if (es == null)
					{
						relInfo.Cache.AddChain(relInfo, relInfo.SheetIndex, this._value.StartRow, this._value.StartColumn);
					}
					else if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
					{
						relInfo.Cache.AddChain(relInfo, es.FirstSheet, this._value.StartRow, this._value.StartColumn);
					}
				}
				#endregion
				// A relative row removes ColumnsX and a relative column removes RowsX from the
				// shareable type.
				if (relInfo.CacheForShare && relInfo.SharedWrapperCacheType != ShareableDimensionType.None)
				{
					if (_value.HasRelativeRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
					}
					if (_value.HasRelativeColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
					}
				}
				IFormulaCalcNode icn1;
				// A cached value is wrapped again without re-reading the cell, and the wrapper's
				// mode is forced to Reference.
				if (_cachedResult != null && _cachedResult.CalculatedValue != null)
				{
					IRangeDataWrapperFormulaNode rdw = _cachedResult.CalculatedValue.GetRangeDataWrapper(relInfo, options);
					rdw.RefMode = RefMode.Reference;
					return rdw;
				}
				// The formula's own sheet, or a resolved external sheet equal to it, is read
				// through relInfo.Sheet.
				if (es == null || es == relInfo.ExternalSheet)
				{
					icn1 = FormulaNodeValueUtil.GetCellNode(relInfo.Sheet.Cells, this._value.StartRow, this._value.StartColumn, true, relInfo);
				}
				else if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					icn1 = FormulaNodeValueUtil.GetCellNode(relInfo.Cache.Worksheets[es.FirstSheet].Cells, this._value.StartRow, this._value.StartColumn, true, relInfo);
				}
				else
				{
					icn1 = FormulaNodeValueUtil.GetExternalCellNode(relInfo, es.SupbookIndex, es.FirstSheet, this._value.StartRow, this._value.StartColumn, true);
				}
				if (_cachedResult == null)
				{
					_cachedResult = new CachedValuesWithBase();
				}
				_cachedResult.SetCalculatedResult(icn1, relInfo.BaseRow, relInfo.BaseColumn);
				return new RangeDataWrapperSingle(icn1, RefMode.Reference, FormulaNodeType.Reference, false);
			}
			#endregion

			#region multiple reference
			if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell && (es == null || relInfo.Cache.IsInternalSupbook(es.SupbookIndex)))
			{
				relInfo.Cells.FormulaPool.LeafPool.AddRangeLeaf(((FormulaCell)relInfo.Owner).Index, es == null ? relInfo.SheetIndex : es.FirstSheet, this._value.StartRow, this._value.StartColumn, this._value.EndRow, this._value.EndColumn);
			}
			// The shareable type is reset before building and restored on each return below when
			// CacheForShare is set, so the narrowing done inside BuildWrapper does not reach the
			// caller.
			ShareableDimensionType recoverShareType = relInfo.SharedWrapperCacheType;
			if (relInfo.CacheForShare)
			{
				relInfo.ResetShareableDimensionType();
			}
			IRangeDataWrapperFormulaNode wd;
			// A reference without an external sheet is built against the formula's own sheet.
			if (es == null)
			{
				es = relInfo.ExternalSheet;
			}
			if (es.FirstSheet == es.LastSheet)
			{
				wd = this.BuildWrapper(relInfo, es.SupbookIndex, es.FirstSheet);
			}
			else
			{
				// A single cell across several sheets becomes a one-dimensional array with one
				// value per sheet. Example: sheets 1 to 3 give three elements. It is flagged as
				// variable-controlled if any internal sheet's cell is a data-table variable.
				if (this._value.IsSingleRow && this._value.IsSingleColumn)
				{
					IFormulaCalcNode[] inodes = new IFormulaCalcNode[es.LastSheet - es.FirstSheet + 1];
					bool varControlled = false;
					if (relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
					{
						for (int idx = 0; idx < inodes.Length; idx++)
						{
							int sheetIndex = es.FirstSheet + idx;

							inodes[idx] = FormulaNodeValueUtil.GetCellNode(relInfo.Cache.Worksheets[sheetIndex].Cells, this._value.StartRow, this._value.StartColumn, true, relInfo);
							if (!varControlled && relInfo.Cache.HasVariableCells)
							{
								if (relInfo.Cache.TableFormulaCache.IsVariable(sheetIndex, this._value.StartRow, this._value.StartColumn))
								{
									varControlled = true;
								}
							}
						}
					}
					else
					{
						for (int idx = 0; idx < inodes.Length; idx++)
						{
							inodes[idx] = FormulaNodeValueUtil.GetExternalCellNode(relInfo, es.SupbookIndex, es.FirstSheet + idx, this._value.StartRow, this._value.StartColumn, true);
						}
					}
					if (relInfo.CacheForShare)
					{
						relInfo.RecoverShareableDimensionType(recoverShareType);
					}
					return new RangeDataWrapperArray1D(RefMode.Reference, FormulaNodeType.Reference, new FormulaArray1DCalcNode(inodes), true, 0, inodes.Length, FormulaCalcNodeNull.Instance, 0, false, varControlled);
				}
				else
				{
					// Larger ranges get one wrapper per sheet, combined using the range height and
					// width.
					IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[es.LastSheet - es.FirstSheet + 1];
					for (int idx = 0; idx < wrappers.Length; idx++)
					{
						wrappers[idx] = this.BuildWrapper(relInfo, es.SupbookIndex, es.FirstSheet + idx);
					}
					wd = new RangeDataWrapperMultipleSheets(RefMode.Reference, FormulaNodeType.Reference, wrappers, this._value.Height, this._value.Width);
				}
			}
			// Only shared builds store the wrapper in the cache, and only when a cache object
			// already exists.
			if (relInfo.CacheForShare)
			{
				if (_cachedResult != null)
				{
					_cachedResult.BuildWrapperCache(wd, relInfo);
				}
				relInfo.RecoverShareableDimensionType(recoverShareType);
			}
			return wd;
			#endregion
		}

		/// <summary>
		/// Builds the wrapper for one sheet. When results are shared across a range formula, the
		/// area is widened to cover every position the reference takes as the base runs over
		/// RangeFormulaArea, and the shareable type narrows for relative parts. Example: a one-row
		/// relative B1:D1 at base column F, with RangeFormulaArea columns F to J, widens to B1:H1.
		/// </summary>
		private IRangeDataWrapperFormulaNode BuildWrapper(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex)
		{
			CellArea ca = this._value.ToCellArea();
			if (this._value.Height == 1)
			{
				if (relInfo.CacheForShare)
				{
					if (this._value.HasRelativeRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
					}
					if (this._value.AbsoluteStartColumn)
					{
						if (!this._value.AbsoluteEndColumn)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
							ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
						}
					}
					else
					{
						ca.StartColumn += (relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn);
						if (this._value.AbsoluteEndColumn)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
						}
						else
						{
							ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
						}
					}
				}
				// Widening may still leave one cell, which is then read directly.
				if (ca.IsSingle)
				{
					IFormulaCalcNode icn;
					bool varControlled = false;
					if (relInfo.Cache.IsInternalSupbook(supbookIndex))
					{
						icn = FormulaNodeValueUtil.GetCellNode(relInfo.Cache.Worksheets[sheetIndex].Cells, ca.StartRow, ca.StartColumn, true, relInfo);
						if (!varControlled && relInfo.Cache.HasVariableCells)
						{
							if (relInfo.Cache.TableFormulaCache.IsVariable(sheetIndex, ca.StartRow, ca.StartColumn))
							{
								varControlled = true;
							}
						}
					}
					else
					{
						icn = FormulaNodeValueUtil.GetExternalCellNode(relInfo, supbookIndex, sheetIndex, ca.StartRow, ca.StartColumn, true);
					}
					return new RangeDataWrapperSingle(icn, RefMode.Reference, FormulaNodeType.Reference, varControlled); ;
				}
				return CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, ca, this._value, false);
			}
			// A one-column range is widened on rows by the same rules.
			if (this._value.Width == 1)
			{
				if (relInfo.CacheForShare)
				{
					if (this._value.HasRelativeColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
					}
					if (this._value.AbsoluteStartRow)
					{
						if (!this._value.AbsoluteEndRow)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
							ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
						}
					}
					else
					{
						ca.StartRow = this._value.StartRow + (relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow);
						if (this._value.AbsoluteEndRow)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
						}
						else
						{
							ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
						}
					}
				}
				return CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, ca, this._value, false);
			}

			// For a 2D range, rows and columns are widened independently, each by the same
			// absolute and relative rules.
			if (relInfo.CacheForShare)
			{
				#region shareable calc
				if (this._value.AbsoluteStartRow)
				{
					if (!this._value.AbsoluteEndRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
						ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
					}
				}
				else
				{
					ca.StartRow = this._value.StartRow + (relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow);
					if (this._value.AbsoluteEndRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
					}
					else
					{
						ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
					}
				}

				if (this._value.AbsoluteStartColumn)
				{
					if (!this._value.AbsoluteEndColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
						ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
					}
				}
				else
				{
					ca.StartColumn += (relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn);
					if (this._value.AbsoluteEndColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
					}
					else
					{
						ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
					}
				}
				#endregion
			}
			return CachedAreaWrapper.GetCachedAreaWrapper(relInfo, supbookIndex, sheetIndex, ca, this._value, false);
		}

		/// <summary>
		/// Builds a wrapper holding the outcome of a criteria test over the range. A missing sheet
		/// gives a constant, sized to the range, saying whether the criterion matches #REF!. A
		/// single cell goes to BuildCriteriaWrapperOfSingle; anything else gets one wrapper per
		/// sheet, concatenated.
		/// </summary>
		public IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(FormulaCalcRelInfo relInfo, Criteria key, int fetchOpts)
		{
			ExternalSheet es = this._value.GetExternalSheetForCalc(relInfo);
			if (IsRefError(es, relInfo))
			{
				if (_cachedResult == null)
				{
					_cachedResult = new CachedValuesWithBase();
				}
				_cachedResult.SetCalculatedResult(FormulaNodeError.RefInstance, relInfo.BaseRow, relInfo.BaseColumn);
				return new RangeDataWrapperEmpty(FormulaNodeBoolean.GetInstance(key.Match(FormulaNodeError.RefInstance)), RefMode.Value, FormulaNodeType.Operator, _value.Height, _value.Width);
			}



			if (this._value.IsSingle)
			{
				if (es == null)
				{
					return BuildCriteriaWrapperOfSingle(relInfo, relInfo.Cache.InternalSupbook, relInfo.SheetIndex, key, fetchOpts);
				}
				return BuildCriteriaWrapperOfSingle(relInfo, es.SupbookIndex, es.FirstSheet, key, fetchOpts);
			}

			if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell && (es == null || relInfo.Cache.IsInternalSupbook(es.SupbookIndex)))
			{
				relInfo.Cells.FormulaPool.LeafPool.AddRangeLeaf(((FormulaCell)relInfo.Owner).Index, es == null ? relInfo.SheetIndex : es.FirstSheet, this._value.StartRow, this._value.StartColumn, this._value.EndRow, this._value.EndColumn);
			}
			ShareableDimensionType recoverShareType = relInfo.SharedWrapperCacheType;
			if (relInfo.CacheForShare)
			{
				relInfo.ResetShareableDimensionType();
			}

			if (es == null)
			{
				es = relInfo.ExternalSheet;
			}
			if (es.FirstSheet == es.LastSheet)
			{
				IRangeDataWrapperFormulaNode wdd = this.BuildCriteriaWrapper(relInfo, es.SupbookIndex, es.FirstSheet, key, fetchOpts);
				if (relInfo.CacheForShare)
				{
					relInfo.RecoverShareableDimensionType(recoverShareType);
				}
				return wdd;
			}

			IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[es.LastSheet - es.FirstSheet + 1];
			for (int idx = 0; idx < wrappers.Length; idx++)
			{
				IRangeDataWrapperFormulaNode w = BuildCriteriaWrapper(relInfo, es.SupbookIndex, es.FirstSheet + idx, key, fetchOpts);
				// Any sheet without a wrapper makes the whole result null, after the shareable
				// type is restored.
				if (w == null)
				{
					if (relInfo.CacheForShare)
					{
						relInfo.RecoverShareableDimensionType(recoverShareType);
					}
					return null;
				}
				wrappers[idx] = w;
			}

			IRangeDataWrapperFormulaNode wd;
			// The concatenation filler is FALSE when the result carries flags only, and the
			// criterion's denied sample otherwise.
			wd = new RangeDataWrapperConcatV(RefMode.Reference, FormulaNodeType.Operator, wrappers, CriteriaRangeCache.ResultWrapperContainsFlagOnly(fetchOpts) ? (IFormulaCalcNode)FormulaNodeBoolean.FalseInstance : key.DeniedSample);

			if (relInfo.CacheForShare)
			{
				relInfo.RecoverShareableDimensionType(recoverShareType);
			}
			return wd;
		}

		/// <summary>
		/// Tests one cell against the criterion. Bits 48 keep the value only when its type matches
		/// and the criterion matches, bit 64 keeps it only when CompareByValue is not negative, and
		/// bit 128 only when it is not positive. Any other option returns the match result as a
		/// boolean.
		/// </summary>
		private IRangeDataWrapperFormulaNode BuildCriteriaWrapperOfSingle(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, Criteria key, int fetchOpts)
		{
			if (relInfo.Cache.BuildChain && relInfo.OwnerType == FormulaOwnerType.Cell && relInfo.Cache.IsInternalSupbook(supbookIndex))
			{
				relInfo.Cache.AddChain(relInfo, sheetIndex, this._value.StartRow, this._value.StartColumn);
			}
			if (relInfo.CacheForShare && relInfo.SharedWrapperCacheType != ShareableDimensionType.None)
			{
				if (_value.HasRelativeRow)
				{
					relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
				}
				if (_value.HasRelativeColumn)
				{
					relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
				}
			}
			IFormulaCalcNode icn1;
			// A cached value is reduced to a scalar. A fresh read is first cached under the
			// current base and then reduced.
			if (_cachedResult != null && _cachedResult.CalculatedValue != null)
			{
				icn1 = _cachedResult.CalculatedValue.GetSingleValue(relInfo).GetSingleValue(relInfo);
			}
			else
			{
				if (relInfo.Cache.IsInternalSupbook(supbookIndex))
				{
					icn1 = FormulaNodeValueUtil.GetCellNode(relInfo.Cache.Worksheets[sheetIndex].Cells, this._value.StartRow, this._value.StartColumn, true, relInfo);
					if (relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
					{
						relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(sheetIndex, CellArea.CreateCellArea(this._value.StartRow, this._value.StartColumn));
					}
				}
				else
				{
					icn1 = FormulaNodeValueUtil.GetExternalCellNode(relInfo, supbookIndex, sheetIndex, this._value.StartRow, this._value.StartColumn, true);
				}
				if (_cachedResult == null)
				{
					_cachedResult = new CachedValuesWithBase();
				}
				this._cachedResult.SetCalculatedResult(icn1, relInfo.BaseRow, relInfo.BaseColumn);
				icn1 = icn1.GetSingleValue(relInfo);
			}
			if ((fetchOpts & 48) != 0)
			{
				return new RangeDataWrapperSingle(icn1.NodeType != key.KeyType || !key.Match(icn1) ? key.DeniedSample : icn1, RefMode.Value, FormulaNodeType.Operator, false);
			}
			if ((fetchOpts & 64) != 0)
			{
				return new RangeDataWrapperSingle(icn1.NodeType != key.KeyType || key.CompareByValue(icn1) < 0 ? key.DeniedSample : icn1, RefMode.Value, FormulaNodeType.Operator, false);
			}
			if ((fetchOpts & 128) != 0)
			{
				return new RangeDataWrapperSingle(icn1.NodeType != key.KeyType || key.CompareByValue(icn1) > 0 ? key.DeniedSample : icn1, RefMode.Value, FormulaNodeType.Operator, false);
			}
			return new RangeDataWrapperSingle(FormulaNodeBoolean.GetInstance(key.Match(icn1)), RefMode.Value, FormulaNodeType.Operator, false);
		}

		/// <summary>
		/// Applies the same widening as BuildWrapper but hands the area to the criteria cache. A
		/// widened area that is still a single cell falls back to the single-cell test.
		/// Dynamic-array registration uses the area before widening.
		/// </summary>
		private IRangeDataWrapperFormulaNode BuildCriteriaWrapper(FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, Criteria criteria, int options)
		{
			CellArea ca = this._value.ToCellArea();
			if (relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic && relInfo.Cache.IsInternalSupbook(supbookIndex))
			{
				relInfo.Cache.DynamicFormulaRefreshData.AddDynamicFormulaReferences(sheetIndex, ca);
			}
			if (this._value.Height == 1)
			{
				if (relInfo.CacheForShare)
				{
					if (this._value.HasRelativeRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
					}
					if (this._value.AbsoluteStartColumn)
					{
						if (!this._value.AbsoluteEndColumn)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
							ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
						}
					}
					else
					{
						ca.StartColumn += (relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn);
						if (this._value.AbsoluteEndColumn)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
						}
						else
						{
							ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
						}
					}
				}
				if (ca.IsSingle)
				{
					return BuildCriteriaWrapperOfSingle(relInfo, supbookIndex, sheetIndex, criteria, options);
				}
				return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, supbookIndex, sheetIndex, ca, this._value, options);
			}
			if (this._value.Width == 1)
			{
				if (relInfo.CacheForShare)
				{
					if (this._value.HasRelativeColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
					}
					if (this._value.AbsoluteStartRow)
					{
						if (!this._value.AbsoluteEndRow)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
							ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
						}
					}
					else
					{
						ca.StartRow = this._value.StartRow + (relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow);
						if (this._value.AbsoluteEndRow)
						{
							relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
						}
						else
						{
							ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
						}
					}
				}
				return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, supbookIndex, sheetIndex, ca, this._value, options);
			}

			if (relInfo.CacheForShare)
			{
				#region shareable calc
				if (this._value.AbsoluteStartRow)
				{
					if (!this._value.AbsoluteEndRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
						ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
					}
				}
				else
				{
					ca.StartRow = this._value.StartRow + (relInfo.RangeFormulaArea.StartRow - relInfo.BaseRow);
					if (this._value.AbsoluteEndRow)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.ColumnsX;
					}
					else
					{
						ca.EndRow = this._value.EndRow + (relInfo.RangeFormulaArea.EndRow - relInfo.BaseRow);
					}
				}

				if (this._value.AbsoluteStartColumn)
				{
					if (!this._value.AbsoluteEndColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
						ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
					}
				}
				else
				{
					ca.StartColumn += (relInfo.RangeFormulaArea.StartColumn - relInfo.BaseColumn);
					if (this._value.AbsoluteEndColumn)
					{
						relInfo.SharedWrapperCacheType &= ~ShareableDimensionType.RowsX;
					}
					else
					{
						ca.EndColumn += (relInfo.RangeFormulaArea.EndColumn - relInfo.BaseColumn);
					}
				}
				#endregion
			}
			return CriteriaRangeCache.GetCachedCriteriaWrapper(criteria, relInfo, supbookIndex, sheetIndex, ca, this._value, options);
		}


		/// <summary>
		/// Without a build context, the reference is written in its default form.
		/// </summary>
		public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
			if (relInfo == null)
			{
				_value.ToString(sb);
			}
			else
			{
				_value.ToString(sb, relInfo);
			}
		}
	}
}
