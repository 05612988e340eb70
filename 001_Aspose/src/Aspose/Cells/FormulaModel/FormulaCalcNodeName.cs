/*
 * Represents a use of a defined name inside a calculation tree. It evaluates the name's stored
 * binary formula on demand and keeps the outcome in two places. The name-wide CachedResult on
 * NameCommonInfo is shared by every node that points at that name, and the per-node
 * FormulaNodeValuesCache keeps the single value last computed for this occurrence. GetRawNode
 * parses and classifies the formula, Calculate and GetSingleValue read or refresh both caches, and
 * the dimension, row and item queries forward to the calculated node. Names from other workbooks
 * go through CalcExternName, which evaluates the matching name in a linked workbook when one is
 * found.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCalcNodeName : FormulaCalcNodeAbstract
	{
		private object _value;

		private NameCommonInfo _nameProps;

		/// <summary>
		/// Encodes where the name comes from: zero for a local name without a sheet reference,
		/// -(index+1) for a Name built with an external sheet index, and index+1 for an ExternName.
		/// Index 0 gives -1 for a Name and 1 for an ExternName, and both decode back to 0 through
		/// -flag-1 or flag-1.
		/// </summary>
		internal int _externalSheetFlag = 0;

		private RefMode _refMode;

		/// <summary>
		/// Per-node memo of the last single value. It stays null until Cache() creates it, and
		/// while it is null every memo read and write is skipped.
		/// </summary>
		private FormulaNodeValuesCache _cachedValue;

		public bool External
		{
			get
			{
				return _externalSheetFlag > 0;
			}
		}

		public NameCommonInfo NameProps
		{
			get
			{
				return _nameProps;
			}
		}

		public override FormulaNodeType NodeType
		{
			get
			{
				return FormulaNodeType.Name;
			}
		}

		public override object NodeValue
		{
			get
			{
				return _value;
			}
		}

		public override RefMode RetMode
		{
			get
			{
				return _refMode;
			}
		}

		internal int ExternIndex
		{
			get
			{
				return _externalSheetFlag;
			}
		}

		/// <summary>
		/// A negative externalSheetIndex leaves the flag at zero, which marks a plain local
		/// reference.
		/// </summary>
		public FormulaCalcNodeName(RefMode refMode, Name name, int externalSheetIndex)
		{
			_refMode = refMode;
			_value = name;
			_nameProps = name.Props;
			if (externalSheetIndex > -1)
			{
				_externalSheetFlag = -externalSheetIndex - 1;
			}
		}

		/// <summary>
		/// Stores index+1, so index 2 gives flag 3 and External reports true for any non-negative
		/// index.
		/// </summary>
		public FormulaCalcNodeName(RefMode refMode, ExternName name, int externalSheetIndex)
		{
			_refMode = refMode;
			_value = name;
			_nameProps = name.Props;
			_externalSheetFlag = externalSheetIndex + 1;
		}

		private FormulaCalcNodeName()
		{
		}

		/// <summary>
		/// When the cache is flagged NoCloneParent, the node itself is returned instead of a copy.
		/// Otherwise the clone shares the Name object and NameCommonInfo. It gets a cloned cache
		/// only when cloneFlags is nonzero; with zero flags it starts without a memo.
		/// </summary>
		public override IFormulaCalcNode DeepClone(int cloneFlags)
		{
			if (_cachedValue != null && _cachedValue.NoCloneParent)
			{
				return this;
			}
			FormulaCalcNodeName formulaCalcNodeName = new FormulaCalcNodeName();
			formulaCalcNodeName._refMode = _refMode;
			formulaCalcNodeName._value = _value;
			formulaCalcNodeName._nameProps = _nameProps;
			formulaCalcNodeName._externalSheetFlag = _externalSheetFlag;
			if (cloneFlags != 0 && _cachedValue != null)
			{
				formulaCalcNodeName._cachedValue = _cachedValue.DeepClone(cloneFlags);
			}
			return formulaCalcNodeName;
		}

		public override void Discharge()
		{
			if (_cachedValue != null)
			{
				_cachedValue.Discharge();
			}
		}

		/// <summary>
		/// A calculated result that is this same node maps to null instead of calling back into
		/// itself.
		/// </summary>
		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode formulaCalcNode = Calculate(relInfo);
			return (object)formulaCalcNode == this ? null : formulaCalcNode.ToCustomFunctionParam(relInfo);
		}

		/// <summary>
		/// Picks the tree form by the flag's sign. A positive flag rebuilds an extern reference
		/// from the name text, a negative flag uses the Name's index with the decoded sheet, and
		/// zero uses the index alone.
		/// </summary>
		public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
		{
			if (_externalSheetFlag > 0)
			{
				return ReferenceParser.CreateName(ExternRefPart.CreateInstance((short)(_externalSheetFlag - 1)), _nameProps.Name);
			}
			if (_externalSheetFlag < 0)
			{
				return ReferenceParser.CreateName(ExternRefPart.CreateInstance((short)(-_externalSheetFlag - 1)), ((Name)_value).Index);
			}
			return ReferenceParser.CreateName(((Name)_value).Index);
		}

		public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
		{
			if (_nameProps.CachedResult != null)
			{
				return _nameProps.CachedResult.GetCalculatedRetMode(relInfo);
			}
			return GetRawNode(relInfo).GetCalculatedRetMode(relInfo);
		}

		public override bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
		{
			return GetRawNode(relInfo).ArrayEquivalent(relInfo);
		}

		/// <summary>
		/// Volatile names never share dimensions. Otherwise the raw node is queried with this name
		/// pushed on the cache's name stack for the duration of the query.
		/// </summary>
		public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
		{
			if (_nameProps.Volatile)
			{
				return ShareableDimensionType.None;
			}
			if (_nameProps.CachedResult != null)
			{
				return _nameProps.CachedResult.GetShareableDimensionType(relInfo, useRange);
			}
			IFormulaCalcNode rawNode = GetRawNode(relInfo);
			relInfo.Cache.PushNameStack(_nameProps);
			ShareableDimensionType shareableDimensionType = rawNode.GetShareableDimensionType(relInfo, useRange);
			relInfo.Cache.PopNameStack();
			return shareableDimensionType;
		}

		/// <summary>
		/// A volatile name only drops its memoized value and reports success, and without a
		/// name-wide result there is nothing to shift. Otherwise the shared result is shifted
		/// first, and this node's memo is shifted only if that succeeded. A false from the shared
		/// result is passed back unchanged.
		/// </summary>
		public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
		{
			if (_nameProps.Volatile)
			{
				if (_cachedValue != null)
				{
					_cachedValue.CalculatedValue = null;
				}
				return true;
			}
			if (_nameProps.CachedResult == null)
			{
				return true;
			}
			if (_nameProps.CachedResult.Shift(relInfo, origRow, origCol, useRange))
			{
				if (_cachedValue != null)
				{
					_cachedValue.Shift(relInfo, origRow, origCol, useRange);
				}
				return true;
			}
			return false;
		}

		public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
		{
			if (_nameProps.CachedResult != null)
			{
				return _nameProps.CachedResult.NeedRecursiveCalculation(relInfo, useRange);
			}
			return GetRawNode(relInfo).NeedRecursiveCalculation(relInfo, useRange);
		}

		public override void ToArrayMode()
		{
			_refMode = RefMode.Array;
		}

		public override bool SimpleValue
		{
			get
			{
				return false;
			}
		}

		public override bool HasCalculation
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns one token id when the external sheet flag is nonzero, of either sign, and
		/// another for plain local names.
		/// </summary>
		public override byte TokenId
		{
			get
			{
				if (_externalSheetFlag != 0)
				{
					return 57;
				}
				return 35;
			}
		}

		public override bool AcceptCache
		{
			get
			{
				return true;
			}
		}

		public override FormulaNodeValuesCache ValuesCache
		{
			get
			{
				return _cachedValue;
			}
			set
			{
				_cachedValue = value;
			}
		}

		/// <summary>
		/// Creates the memo once; later calls keep the existing one, and recursive is ignored.
		/// </summary>
		public override void Cache(bool recursive)
		{
			if (_cachedValue == null)
			{
				_cachedValue = new FormulaNodeValuesCache();
			}
		}

		/// <summary>
		/// Fails only when a non-volatile name with a shared result and a LambdaFlag other than
		/// 2097152 rejects the update. In every other case the local memo is cleared and true is
		/// returned.
		/// </summary>
		public override bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
		{
			if (!_nameProps.Volatile && _nameProps.CachedResult != null && _nameProps.LambdaFlag != 2097152 && !_nameProps.CachedResult.UpdateCache(relInfo, flag))
			{
				return false;
			}
			if (_cachedValue != null)
			{
				_cachedValue.Clear();
			}
			return true;
		}

		/// <summary>
		/// Returns the memo when it is present. Otherwise the name is calculated and a sheet-scoped
		/// reference is rebound by RebuildResult. A name already in calculation yields the Name
		/// error instead. Results that still need calculation are evaluated with IsArrayFormula
		/// forced true, and the flag is restored afterwards. The final node is reduced by its own
		/// GetSingleValue and stored in the memo if one exists.
		/// </summary>
		public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
		{
			if (_cachedValue != null && _cachedValue.CalculatedValue != null)
			{
				return _cachedValue.CalculatedValue;
			}
			IFormulaCalcNode formulaCalcNode = Calculate(relInfo);
			if ((object)formulaCalcNode != this)
			{
				formulaCalcNode = RebuildResult(formulaCalcNode, relInfo);
				if (_nameProps.InCalc)
				{
					formulaCalcNode = FormulaNodeError.NameInstance;
				}
				else
				{
					if (formulaCalcNode.HasCalculation)
					{
						relInfo.Cache.PushNameStack(_nameProps);
						bool isArrayFormula = relInfo.IsArrayFormula;
						relInfo.IsArrayFormula = true;
						formulaCalcNode = FormulaNodeValueUtil.CalculateRecursively(formulaCalcNode, relInfo);
						relInfo.IsArrayFormula = isArrayFormula;
						relInfo.Cache.PopNameStack();
						// With variable cells present, the name-wide result is refreshed with flag
						// 1 after the recursive calculation.
						if (relInfo.Cache.HasVariableCells && _nameProps.CachedResult != null)
						{
							_nameProps.CachedResult.UpdateCache(relInfo, 1);
						}
					}
					if (formulaCalcNode.IsReferenceNode)
					{
						// An array-mode reference reached from a non-array formula owned by a cell
						// is derived back to Reference mode before it is reduced to one value.
						if (formulaCalcNode.RetMode == RefMode.Array && !relInfo.IsArrayFormula && relInfo.OwnerType == FormulaOwnerType.Cell)
						{
							formulaCalcNode = ((FormulaCalcNodeReference)formulaCalcNode).Derive(RefMode.Reference);
						}
						if (relInfo.Cache.HasVariableCells)
						{
							formulaCalcNode.UpdateCache(relInfo, 1);
						}
					}
					formulaCalcNode = formulaCalcNode.GetSingleValue(relInfo);
				}
			}
			if (_cachedValue != null)
			{
				_cachedValue.CalculatedValue = formulaCalcNode;
			}
			return formulaCalcNode;
		}

		/// <summary>
		/// With no shared result, the raw node is built by GetRawNode. An external name whose
		/// shared result is an error first tries the linked workbook and returns that result if one
		/// is found; this branch never refreshes the shared result. For other names, UpdateCache
		/// with flag 0 runs on the shared result, and a true reply clears this node's memo so
		/// GetSingleValue recomputes.
		/// </summary>
		public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
		{
			if (_nameProps.CachedResult == null)
			{
				return GetRawNode(relInfo);
			}
			if (_externalSheetFlag > 0 && _nameProps.CachedResult.IsErrorNode)
			{
				IFormulaCalcNode formulaCalcNode = CalcExternName(relInfo, onlyLinked: true);
				if (formulaCalcNode != null)
				{
					return formulaCalcNode;
				}
			}
			else if (_nameProps.CachedResult.UpdateCache(relInfo, 0) && _cachedValue != null)
			{
				_cachedValue.Clear();
			}
			return _nameProps.CachedResult;
		}

		public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
		{
			return Calculate(relInfo);
		}

		/// <summary>
		/// Changes only references from non-external, sheet-scoped names, where SheetIndex is above
		/// zero and one-based. If the reference's external sheet has FirstSheet and LastSheet both
		/// 65534 in a supbook of type Same, it is rebound to the name's own sheet; SheetIndex 3
		/// asks GetExternalSheet for 2. Every other node is returned unchanged.
		/// </summary>
		private IFormulaCalcNode RebuildResult(IFormulaCalcNode res, FormulaCalcRelInfo relInfo)
		{
			if (res.IsReferenceNode && !External && _nameProps.SheetIndex > 0)
			{
				RangeReference rangeReference = ((FormulaCalcNodeReference)res).RangeReference;
				ExternalSheet externalSheet = rangeReference.ExternalSheet;
				if (externalSheet != null && externalSheet.FirstSheet == 65534 && externalSheet.LastSheet == 65534 && relInfo.Cache.Worksheets.SupbookList[externalSheet.SupbookIndex].Type == SupbookType.Same)
				{
					return new FormulaCalcNodeReference(RetMode, rangeReference.DeriveInstance(relInfo.Cache.GetExternalSheet(_nameProps.SheetIndex - 1)));
				}
			}
			return res;
		}

		/// <summary>
		/// These shape queries all answer from the calculated node, so each call goes through
		/// Calculate first.
		/// </summary>
		public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).IsSingle(relInfo, options);
		}

		public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).IsSingleRow(relInfo, options);
		}

		public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).IsSingleColumn(relInfo, options);
		}

		public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).GetDimension(relInfo, options);
		}

		public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).GetItem(rangeInfo, relInfo, options);
		}

		public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).GetRow(rowInfo, relInfo, options);
		}

		public override IFormulaCalcNode GetColumn(int[] colInfo, FormulaCalcRelInfo relInfo, int options)
		{
			return Calculate(relInfo).GetColumn(colInfo, relInfo, options);
		}

		/// <summary>
		/// At an array root in array wrap mode, the node wraps itself as a single Name item.
		/// Otherwise it wraps the calculated node with option bit 1 added, and a Value-mode wrapper
		/// is promoted to Array.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
		{
			if (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return new RangeDataWrapperSingle(this, RefMode.Array, FormulaNodeType.Name, false);
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = Calculate(relInfo).GetRangeDataWrapper(relInfo, options | 1);
			if (rangeDataWrapperFormulaNode.RefMode == RefMode.Value)
			{
				rangeDataWrapperFormulaNode.RefMode = RefMode.Array;
			}
			return rangeDataWrapperFormulaNode;
		}

		/// <summary>
		/// Produces the name-wide result and stores it in most cases. External names resolve
		/// through CalcExternName. A local name falls back to the Name error (cached, shareable
		/// All) when it is already in calculation, invalid or unparsable. Otherwise its binary
		/// formula is converted with RelativeValueForReference and IsArrayFormula forced true.
		/// </summary>
		private IFormulaCalcNode GetRawNode(FormulaCalcRelInfo relInfo)
		{
			if (_nameProps.CachedResult != null)
			{
				return _nameProps.CachedResult;
			}
			IFormulaCalcNode formulaCalcNode = null;
			if (_externalSheetFlag > 0)
			{
				formulaCalcNode = CalcExternName(relInfo, onlyLinked: false);
			}
			else
			{
				if (_nameProps.InCalc || _nameProps.InvalidFormula(relInfo))
				{
					formulaCalcNode = FormulaNodeError.NameInstance;
					_nameProps.CachedResult = formulaCalcNode;
					_nameProps.SetShareableDimensionType(ShareableDimensionType.All);
					return formulaCalcNode;
				}
				relInfo.Cache.PushNameStack(_nameProps);
				bool relativeValueForReference = relInfo.RelativeValueForReference;
				bool isArrayFormula = relInfo.IsArrayFormula;
				relInfo.RelativeValueForReference = true;
				relInfo.IsArrayFormula = true;
				formulaCalcNode = FormulaTokenBinToValue.Convert(relInfo, _nameProps.BinaryFormula, 0, -1, false);
				relInfo.RelativeValueForReference = relativeValueForReference;
				relInfo.IsArrayFormula = isArrayFormula;
				relInfo.Cache.PopNameStack();
				if (formulaCalcNode == null)
				{
					formulaCalcNode = FormulaNodeError.NameInstance;
					_nameProps.CachedResult = formulaCalcNode;
					_nameProps.SetShareableDimensionType(ShareableDimensionType.All);
					return formulaCalcNode;
				}
			}
			// Non-volatile results are classified. None caches the node as it is. Build or Run
			// mark the name volatile and leave it uncached, so Calculate rebuilds it on later
			// calls. Any other type is evaluated for array and then cached, and CalcScopeNone also
			// sets VolatileOutOfScope.
			if (!_nameProps.Volatile)
			{
				relInfo.Cache.PushNameStack(_nameProps);
				formulaCalcNode = RebuildResult(formulaCalcNode, relInfo);
				NodeValueVolatileType nodeValueVolatileType = formulaCalcNode.CheckVolatile(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Array));
				relInfo.Cache.PopNameStack();
				NodeValueVolatileType nodeValueVolatileType2 = nodeValueVolatileType;
				switch (nodeValueVolatileType2)
				{
				case NodeValueVolatileType.None:
					_nameProps.SetShareableDimensionType(ShareableDimensionType.None);
					_nameProps.CachedResult = formulaCalcNode;
					break;
				case NodeValueVolatileType.Build:
				case NodeValueVolatileType.Run:
					_nameProps.SetShareableDimensionType(ShareableDimensionType.None);
					_nameProps.Volatile = true;
					break;
				default:
					if (_nameProps.InCalc)
					{
						formulaCalcNode = FormulaNodeError.NameInstance;
					}
					else
					{
						relInfo.Cache.PushNameStack(_nameProps);
						bool isArrayFormula = relInfo.IsArrayFormula;
						relInfo.IsArrayFormula = true;
						if (relInfo.Cache.BuildChain)
						{
							// In build-chain mode, a different node from CalculateForArray is
							// returned uncached, because the break skips the assignment below. An
							// identical node falls through and is cached.
							IFormulaCalcNode formulaCalcNode2 = formulaCalcNode.CalculateForArray(relInfo);
							if ((object)formulaCalcNode2 != formulaCalcNode)
							{
								formulaCalcNode = formulaCalcNode2;
								relInfo.IsArrayFormula = isArrayFormula;
								relInfo.Cache.PopNameStack();
								break;
							}
						}
						else
						{
							formulaCalcNode = RebuildResult(FormulaNodeValueUtil.CalculateForArrayRecursively(formulaCalcNode, relInfo), relInfo);
						}
						relInfo.IsArrayFormula = isArrayFormula;
						relInfo.Cache.PopNameStack();
					}
					_nameProps.CachedResult = formulaCalcNode;
					if (nodeValueVolatileType == NodeValueVolatileType.CalcScopeNone)
					{
						_nameProps.VolatileOutOfScope = true;
					}
					break;
				}
			}
			// Non-reference results that reach this point are switched to array mode; the early
			// error returns above skip this step.
			if (formulaCalcNode.NodeType != FormulaNodeType.Reference)
			{
				formulaCalcNode.ToArrayMode();
			}
			return formulaCalcNode;
		}

		/// <summary>
		/// A name already in calculation reports None, and a volatile one reports Build. An invalid
		/// formula caches an error and reports None: the Ref error for an external name whose
		/// supbook is not Same, the Name error otherwise. Otherwise the formula is parsed as in
		/// GetRawNode and its own volatility is returned.
		/// </summary>
		public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
		{
			if (_nameProps.InCalc)
			{
				return NodeValueVolatileType.None;
			}
			if (_nameProps.Volatile)
			{
				return NodeValueVolatileType.Build;
			}
			if (_nameProps.CachedResult != null)
			{
				return _nameProps.CachedResult.CheckVolatile(relInfo, options);
			}
			if (_nameProps.InvalidFormula(relInfo.Cache.Worksheets))
			{
				if (_externalSheetFlag > 0 && ((ExternName)_value).SupbookData.Type != SupbookType.Same)
				{
					_nameProps.CachedResult = FormulaNodeError.RefInstance;
				}
				else
				{
					_nameProps.CachedResult = FormulaNodeError.NameInstance;
				}
				return NodeValueVolatileType.None;
			}
			if (_externalSheetFlag > 0)
			{
				return CalcExternName(relInfo, onlyLinked: false).CheckVolatile(relInfo, options);
			}
			relInfo.Cache.PushNameStack(_nameProps);
			bool relativeValueForReference = relInfo.RelativeValueForReference;
			bool isArrayFormula = relInfo.IsArrayFormula;
			relInfo.RelativeValueForReference = true;
			relInfo.IsArrayFormula = true;
			IFormulaCalcNode formulaCalcNode = FormulaTokenBinToValue.Convert(relInfo, _nameProps.BinaryFormula, 0, -1, false);
			// A failed parse, or one whose value is this same Name object, caches the Name error
			// instead of checking volatility.
			if (formulaCalcNode == null || formulaCalcNode.NodeValue == _value)
			{
				_nameProps.CachedResult = FormulaNodeError.NameInstance;
				relInfo.RelativeValueForReference = relativeValueForReference;
				relInfo.IsArrayFormula = isArrayFormula;
				relInfo.Cache.PopNameStack();
				return NodeValueVolatileType.None;
			}
			NodeValueVolatileType result = formulaCalcNode.CheckVolatile(relInfo, options);
			relInfo.RelativeValueForReference = relativeValueForReference;
			relInfo.IsArrayFormula = isArrayFormula;
			relInfo.Cache.PopNameStack();
			return result;
		}

		/// <summary>
		/// Looks up the name in the workbook linked through the extern sheet's supbook. The name's
		/// one-based SheetIndex is mapped through the supbook's sheet names to the linked sheet's
		/// index, or to -1 when that sheet is missing; SheetIndex 0 starts the lookup at -1. A
		/// found name's result is either deep-cloned or computed by a temporary local node in a
		/// context built for that workbook, then converted with ToExternalLinked.
		/// </summary>
		private IFormulaCalcNode CalcExternName(FormulaCalcRelInfo relInfo, bool onlyLinked)
		{
			ushort supbookIndex = relInfo.Cache.Worksheets.ExternSheets[_externalSheetFlag - 1].SupbookIndex;
			SupbookData supbookData = relInfo.Cache.Worksheets.SupbookList[supbookIndex];
			Workbook workbook = supbookData.FindLinkedWorkbook(relInfo);
			if (workbook != null)
			{
				NameCollection names = workbook.Worksheets.m_Names;
				int num = _nameProps.SheetIndex - 1;
				if (num > -1 && num < supbookData.SheetNamesList.Length)
				{
					Worksheet worksheet = workbook.Worksheets[supbookData.SheetNamesList[num]];
					num = ((worksheet != null) ? worksheet.SheetIndex : (-1));
				}
				num = names.FindLocal(_nameProps.Name, num, resolveParent: true);
				if (num > -1)
				{
					IFormulaCalcNode formulaCalcNode;
					Name name = names[num];
					if (name.Props.CachedResult != null)
					{
						formulaCalcNode = name.Props.CachedResult.DeepClone(2130706432);
					}
					else
					{
						FormulaCalcNodeName formulaCalcNodeName = new FormulaCalcNodeName(_refMode, name, -1);
						FormulaCalcRelInfo formulaCalcRelInfo = new FormulaCalcRelInfo(relInfo.Cache.GetExternalFormulaRelCache(supbookIndex, workbook));
						formulaCalcRelInfo.IsArrayFormula = true;
						formulaCalcRelInfo.BaseRow = relInfo.BaseRow;
						formulaCalcRelInfo.BaseColumn = relInfo.BaseColumn;
						formulaCalcNode = formulaCalcNodeName.Calculate(formulaCalcRelInfo);
						formulaCalcRelInfo.Dispose();
						// A result that is the linked name's own cached object is cloned, so the
						// shared instance is never handed back.
						if (name.Props.CachedResult != null && (object)formulaCalcNode == name.Props.CachedResult)
						{
							formulaCalcNode = formulaCalcNode.DeepClone(2130706432);
						}
					}
					return formulaCalcNode.ToExternalLinked(relInfo, supbookIndex, workbook);
				}
			}
			// Callers passing onlyLinked get null when no linked name is found. Other callers fall
			// back to the reference encoded in the extern name's binary formula, which is tagged
			// with this supbook index when it is a reference.
			if (onlyLinked)
			{
				return null;
			}
			IFormulaCalcNode reference = ExternName.GetReference(_nameProps.BinaryFormula, relInfo, supbookIndex);
			if (reference.IsReferenceNode)
			{
				((FormulaCalcNodeReference)reference).RangeReference.ExternalSheet.SupbookIndex = supbookIndex;
			}
			return reference;
		}

		/// <summary>
		/// Without build context, the raw name is written. Local names lose a leading "_xlfn."
		/// prefix, so "_xlfn.ABC" prints as "ABC". Positive flags use the external name text, and
		/// negative ones use the name text for the decoded sheet and the Name's index.
		/// </summary>
		public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
			if (relInfo == null)
			{
				sb.Append(_nameProps.Name);
			}
			else if (_externalSheetFlag == 0)
			{
				sb.Append((_nameProps.Name.StartsWith("_xlfn.") ? new string(_nameProps.Name.ToCharArray(), 6, _nameProps.Name.Length - 6) : _nameProps.Name));
			}
			else if (_externalSheetFlag > 0)
			{
				sb.Append(relInfo.GetExternalNameText(_externalSheetFlag - 1, _nameProps.Name));
			}
			else
			{
				sb.Append(relInfo.GetNameText(-_externalSheetFlag - 1, ((Name)_value).Index));
			}
		}

		/// <summary>
		/// Equality is identity of the referenced Name or ExternName object, not of the name text.
		/// </summary>
		public override bool EqualsValue(IFormulaCalcNode another)
		{
			if (another.NodeType != FormulaNodeType.Name)
			{
				return false;
			}
			FormulaCalcNodeName formulaCalcNodeName = (FormulaCalcNodeName)another;
			return (object)_value == formulaCalcNodeName._value;
		}
	}
}
