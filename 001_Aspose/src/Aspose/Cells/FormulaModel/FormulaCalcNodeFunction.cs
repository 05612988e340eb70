/*
 * Represents a function call inside a calculation formula tree, holding the Function, its argument
 * nodes, a return mode and an optional results cache. Calculate returns the cached result when it
 * may, otherwise asks the custom engine from the calculation options or calls CalculateFunc, then
 * stores the result with the base row and column. Cache creates the cache object per function,
 * UpdateCache clears it when arguments or the base cell change, and CheckVolatile,
 * GetShareableDimensionType, Shift and NeedRecursiveCalculation decide per function index whether
 * a cached result still holds. Most methods walk _arrParams and pass each argument the wrapper
 * mode that the function's parameter properties declare for its position.
 */
using System;
using System.Text;
using Aspose.Cells.Utility;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// 表示计算公式中的函数调用节点。
	/// </summary>
	/// <remarks>
	/// 用来表示公式中的SUM等可调用的函数。
	/// </remarks>
	internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// 函数对象。
		/// </summary>
		private Function _value;
		/// <summary>
		/// 初始化计算公式中的函数调用节点。
		/// </summary>
		/// <param name="retMode">函数的返回模式。</param>
		/// <param name="func">表示计算公式中的函数调用节点的函数对象。</param>
		/// <remarks>
		/// 用于初始化计算公式中的函数调用节点。如果函数带参数，在构造函数中建议不要直接传递函数的参数，
		/// 直接传递参数会对参数的返回模式有影响。
		/// 
		/// </remarks>
		public FormulaCalcNodeFunction(RefMode retMode, Function func)
		{
			// Leaves _arrParams null; arguments are attached afterwards with SetParams, which
			// checks their count and may switch _retMode to Array.
			_value = func;
			_retMode = retMode;
		}

        /// <summary>
        /// Each instance takes the current value of the shared counter SN, which is then
        /// incremented, so later instances get larger numbers.
        /// </summary>
        private int _sn = SN++;
		/// <summary>
		/// 新建一个计算公式函数调用节点。
		/// </summary>
		/// <param name="retMode">函数的返回模式。</param>
		/// <param name="func">表示计算公式中的函数调用节点的函数对象。</param>
		/// <param name="arrParams">表示计算公式中的函数调用节点的函数的参数。</param>
		/// <remarks>
		/// 用来构建计算公式中的函数对象。
		/// 
		/// </remarks>
		public FormulaCalcNodeFunction(RefMode retMode, Function func, IFormulaCalcNode[] arrParams)
		{
            // Stores arrParams as given, without the count check or array promotion of SetParams;
            // an empty array stays empty rather than becoming null.
            _value = func;
            _retMode = retMode;
			_arrParams = arrParams;
		}

		/// <summary>
		/// 初始化计算公式中的函数调用节点。
		/// </summary>
		private FormulaCalcNodeFunction()
		{
		}

		/// <summary>
		/// 克隆当前实例对象。
		/// </summary>
		/// <param name="cloneFlags">克隆选项标志。</param>
		/// <returns>当前实例对象（<see cref="IFormulaCalcNode"/>）的副本。</returns>
		public override IFormulaCalcNode DeepClone(int cloneFlags)
		{
	        // A cache flagged NoCloneParent makes the clone share this very instance, including
	        // its arguments and cache.
	        if (_cachedResult != null && _cachedResult.NoCloneParent)
	        {
		        return this;
	        }
			// The private constructor leaves every field default so the copy can be filled in
			// field by field.
			FormulaCalcNodeFunction nodeFunction = new FormulaCalcNodeFunction();
			nodeFunction._value = _value;
			nodeFunction._retMode = _retMode;
			// The cache is copied only when cloneFlags is nonzero and a cache exists; with flags 0
			// the clone starts without cached results.
			bool cloneCache = (cloneFlags != 0) && _cachedResult != null;
            bool cloneCalResultOnly = false;
            IFormulaCalcNode calResult = null;
            if (cloneCache)
            {
                // With HasHistory, for CHOOSE, IF and SWITCH the cached value can be the same
                // instance as one of the arguments, the selected branch, so that identity needs
                // special handling below.
                if ((cloneFlags & ParamForFormulaCalcNodeDeepClone.HasHistory) != 0)
                {
                    calResult = _cachedResult.CalculatedValue;
                    if (calResult != null)
                    {
						switch (_value.Index)
						{
							case FunctionIndex.CHOOSE:
							case FunctionIndex.IF:
							case FunctionIndex.SWITCH:
								cloneCalResultOnly = true;
								break;
						}
					}
                }
            }
			if (_arrParams != null)
			{
				nodeFunction._arrParams = new IFormulaCalcNode[_arrParams.Length];
				for (int i = 0; i < _arrParams.Length; i++)
                {
                    // When an argument is the very object cached as the result, it is cloned once
                    // into the argument slot and the cache is cloned without HasHistory.
                    if (cloneCalResultOnly && calResult == _arrParams[i])
                    {
                        calResult = calResult.DeepClone(cloneFlags);
                        nodeFunction._arrParams[i] = calResult;
                        nodeFunction._cachedResult = _cachedResult.DeepClone(cloneFlags & ~ParamForFormulaCalcNodeDeepClone.HasHistory);

                        // Resetting both flags limits this to the first matching slot and keeps
                        // the cache from being cloned a second time below.
                        cloneCalResultOnly = false;
                        cloneCache = false;
                    }
                    else
                    {
                        nodeFunction._arrParams[i] = _arrParams[i].DeepClone(cloneFlags);
					}
				}
			}
			// Still true here when no argument matched the cached value, or for any function other
			// than CHOOSE, IF and SWITCH.
			if (cloneCache)
			{
				nodeFunction._cachedResult = _cachedResult.DeepClone(cloneFlags);
            }
			return nodeFunction;
		}

		/// <summary>
		/// 将计算公式中的一个节点转换为公式树节点对象（<see cref="IFormulaTreeNode"/>）。
		/// </summary>
		/// <returns>若转换成功，返回公式树节点对象（<see cref="IFormulaTreeNode"/>）；否则返回<b>null</b>。</returns>
		public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
		{
			IFormulaTreeNode[] arrParams;
			// A null or empty argument list becomes an empty array, so CreateParsedInstance always
			// receives a non-null array.
			if ( _arrParams == null || _arrParams.Length < 1 )
			{
				arrParams = new IFormulaTreeNode[0];
			}
			else 
			{
                    arrParams = new IFormulaTreeNode[_arrParams.Length];
                    for (int i = 0; i < arrParams.Length; i++)
                    {
                        arrParams[i] = _arrParams[i].ToFormulaTreeNode(relInfo);
                    }
			}

			return FormulaTreeNodeFunction.CreateParsedInstance(_value, arrParams, relInfo);
		}

		/// <summary>
		/// 回收资源。
		/// </summary>
		public override void Discharge()
		{
			// Only the cache is released here; argument nodes are left as they are.
			if (_cachedResult != null)
			{
				_cachedResult.Discharge();
			}
		}

        /// <summary>
        /// Unlike Discharge, this drops the cache reference without discharging it; Calculate then
        /// stores nothing until Cache creates a new one.
        /// </summary>
        public void ClearCacheForBuildingWrapperItem()
        {
            _cachedResult = null;
        }

		/// <summary>
		/// Null when there are no arguments after SetParams, which turns an empty array into null;
		/// the three-argument constructor does not, so callers check both null and Length.
		/// </summary>
		private IFormulaCalcNode[] _arrParams;

		/// <summary>
		/// 当前节点对象所代表的函数。
		/// </summary>
		public Function Function
		{
			get
			{
				return _value;
			}
		}

		/// <summary>
		/// 获取计算公式节点类型。
		/// </summary>
		/// <remarks>
		/// 这个方法用于返回计算公式节点对象所在的类型。
		/// </remarks>
		public override FormulaNodeType NodeType
		{
			get
			{
				return FormulaNodeType.Function;
			}
		}

		/// <summary>
		/// 函数的返回模式。
		/// </summary>
		private RefMode _retMode;

		/// <summary>
		/// 公式缓存对象。临时保存最近一次的计算结果。
		/// </summary>
		private FormulaNodeValuesCache _cachedResult;

		/// <summary>
		/// 获取计算公式节点的值，仅用于一般节点。
		/// </summary>
		public override object NodeValue
		{
			get 
			{
				// Returns the Function itself, not a calculated value.
				return _value;
			}
		}

		/// <summary>
		/// 将计算公式中的一个节点等效转换为自定义函数的参数对象。
		/// </summary>
		/// <returns>若转换成功，返回参数，否则返回<b>null</b>。</returns>
		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
		{
			// Evaluates the call, possibly from cache, and lets the result node produce the
			// custom-function parameter.
			return Calculate(relInfo).ToCustomFunctionParam(relInfo);
		}

		/// <summary>
		/// 这个返回计算公式中的一个节点的引用模式。
		/// </summary>
		public override RefMode RetMode
		{
			get
			{
				return _retMode;
            }
        }


        public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
        {
            // Declared return mode, raised to Array when an argument the function takes in Value
            // mode calculates as Array; e.g. parameter 0 declared Value but given an argument
            // calculating to Array makes the call return Array.
            RefMode retMode = _value.ParamProperties.ReturnRefMode;
            if (_arrParams == null || _arrParams.Length < 1 || retMode == RefMode.Array)
                return retMode;
            else
            {
                IFunctionParams p = _value.ParamProperties;
                for (int i = 0; i < _arrParams.Length; i++)
                    if (p.GetParamWrapperMode(i) == RefMode.Value && _arrParams[i].GetCalculatedRetMode(relInfo) == RefMode.Array)
                        return RefMode.Array;
                return retMode;
            }
        }

        /// <summary>
        /// 函数使用的参数的数目。
        /// </summary>
        public int ParamCount
        {
            get
            {
                return _arrParams == null ? 0 : _arrParams.Length;
            }
        }

		/// <summary>
		/// 这个方法返回当前实例对象使用的参数的数组对象。
		/// </summary>
		public IFormulaCalcNode[] Params
        {
            get { return _arrParams; }
        }

		/// <summary>
		/// 将函数调用的参数设置为数组模式。
		/// </summary>
		public override void ToArrayMode()
		{
			// Converts arguments per function before marking the node itself as Array.
			IFormulaCalcNode node;
			switch (_value.Index)
			{
				// The IF condition is always converted, the branches only when present and not
				// references, so a branch that is a plain reference keeps its reference form.
				case FunctionIndex.IF:
					_arrParams[0].ToArrayMode();
					node = _arrParams[1];
					if (node != null && node.NodeType != FormulaNodeType.Reference)
						node.ToArrayMode();
					if (_arrParams.Length > 2)
					{
						node = _arrParams[2];
						if (node != null && node.NodeType != FormulaNodeType.Reference)
							node.ToArrayMode();
					}
					break;
				// INDIRECT and OFFSET return before _retMode changes, leaving both their arguments
				// and their return mode untouched.
				case FunctionIndex.INDIRECT:
				case FunctionIndex.OFFSET:
					return;
				default:
					if (_arrParams != null)
						foreach (IFormulaCalcNode calcNode in _arrParams)
							calcNode.ToArrayMode();
					break;
			}
			_retMode = RefMode.Array;
		}

		/// <summary>
		/// 判断当前节点对象是否等效于数组计算。
		/// </summary>
		/// <returns>若等效于数组计算，返回<b>true</b>，否则返回<b>false</b>。</returns>
		public override bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
		{
			// Same rule as GetCalculatedRetMode, but uses the arguments' ArrayEquivalent instead
			// of their calculated return mode.
			IFunctionParams fp = _value.ParamProperties;
            if (fp.ReturnRefMode == RefMode.Array)
                return true;
            if (_arrParams != null)
				for (int i = 0; i < _arrParams.Length; i++)
                    if (fp.GetParamWrapperMode(i) == RefMode.Value && _arrParams[i].ArrayEquivalent(relInfo))
						return true;
			return false;
		}

		/// <summary>
		/// True for ROW or COLUMN without arguments and CELL with exactly one argument, the cases
		/// whose result depends on the base cell and for which Cache creates CachedValuesWithBase.
		/// </summary>
		private bool RequireBaseForCache
		{
			get 
			{
				switch (_value.Index)
				{
					case FunctionIndex.ROW:
					case FunctionIndex.COLUMN:
						return _arrParams == null;
					case FunctionIndex.CELL:
						return _arrParams.Length == 1;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns true when any argument reports that its cache changed; every argument is visited
		/// even after one reports true.
		/// </summary>
		private bool UpdateParamsCache(FormulaCalcRelInfo relInfo,int flag)
		{
			if(_arrParams==null)
				return false;
			
			bool re = false;
			
            // With FLAG_IS_IRRELEVANT the flag is passed through unchanged; otherwise each
            // argument gets FLAG_IS_WRAP when its declared wrapper mode is Array, and 0 otherwise.
            if ((flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) != 0)
            {
				for (int i = 0; i < _arrParams.Length; i++)
					if (_arrParams[i].UpdateCache(relInfo, flag))
						re = true;
            }
            else
            {
                IFunctionParams p = _value.ParamProperties;
				for (int i = 0; i < _arrParams.Length; i++)
				{
					IFormulaCalcNode arrParam = _arrParams[i];
					bool isArray = p.GetParamWrapperMode(i) == RefMode.Array;
					if (arrParam.UpdateCache(relInfo, isArray ? CachedValuesWithBase.FLAG_IS_WRAP : 0))
						re = true;
					else if(!isArray && arrParam.RetMode==RefMode.Reference && (arrParam.ValuesCache == null || arrParam.ValuesCache.CalculatedValue == null || arrParam.ValuesCache.CalculatedValue.UpdateCache(relInfo, 0)))
						re = true;
				}
            }
			
			return re;
		}

		/// <summary>
		/// 更新计算公式节点的值的缓存。
		/// </summary>
		/// <returns>若更新缓存成功，返回<b>true</b>，否则返回<b>false</b>。</returns>
		public override bool UpdateCache(FormulaCalcRelInfo relInfo,int flag)
		{
			// Returns true when this node's cached result is no longer valid, clearing it if
			// present; false means the cache may be reused.
			switch (_value.Index)
			{
				// These results always change, so arguments update their own caches but the
				// outcome is ignored and the result is cleared every time.
				case FunctionIndex.TREND:
                case FunctionIndex.GROWTH:
				case FunctionIndex.RAND:
				case FunctionIndex.RANDBETWEEN:
				case FunctionIndex.NOW:
					if (_arrParams != null)
						UpdateParamsCache(relInfo, flag);
					if (_cachedResult != null)
						_cachedResult.Clear();
					return true;
				// ROW without arguments depends only on the base row: a cache made at base row 5
				// is kept when evaluated again at row 5 and cleared at row 6, unless
				// FLAG_IS_IRRELEVANT forces clearing.
				case FunctionIndex.ROW:
					if (_arrParams == null)
					{
						if (_cachedResult == null)
							return true;
						if (_cachedResult.BaseRow == relInfo.BaseRow && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						_cachedResult.Clear();
					}
					else
					{
						// With arguments, the result changes only when an argument's cache changed
						// or FLAG_IS_IRRELEVANT is set.
						if (!UpdateParamsCache(relInfo, flag) && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						if (_cachedResult != null)
							_cachedResult.Clear();
					}
					return true;
				// Same rules as ROW, comparing the base column instead.
				case FunctionIndex.COLUMN:
					if (_arrParams == null)
					{
						if (_cachedResult == null)
							return true;
						if (_cachedResult.BaseColumn == relInfo.BaseColumn&& (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						_cachedResult.Clear();
					}
					else
					{
						if (!UpdateParamsCache(relInfo, flag) && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						if (_cachedResult != null)
							_cachedResult.Clear();
					}
					return true;
				case FunctionIndex.CELL:
					// CELL with one argument depends on both base row and column; its argument is
					// updated first, and a change there clears the result at once.
					if (_arrParams.Length == 1)
					{
                        if(_arrParams[0].UpdateCache(relInfo, flag & 0xFD))
						{
							if (_cachedResult != null)
								_cachedResult.Clear();
							return true;
						}
						if (_cachedResult == null)
							return true;
						if (_cachedResult.BaseRow == relInfo.BaseRow && _cachedResult.BaseColumn == relInfo.BaseColumn && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						_cachedResult.Clear();
					}
					else
					{
						if (!UpdateParamsCache(relInfo, flag) && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0)
							return false;
						if (_cachedResult != null)
							_cachedResult.Clear();
					}
					return true;
			}
			// Keeps the cache only when no argument changed, the flag lacks FLAG_IS_IRRELEVANT,
			// and the call is wrapped, or the function does not return a reference, or the cached
			// reference reports no change; a reference-returning function with no cached value is
			// always cleared.
			if (!UpdateParamsCache(relInfo, flag) && (flag & CachedValuesWithBase.FLAG_IS_IRRELEVANT) == 0
                && ((flag & CachedValuesWithBase.FLAG_IS_WRAP) != 0
                || _value.ParamProperties.ReturnRefMode != RefMode.Reference
                || (_cachedResult != null
                    && _cachedResult.CalculatedValue != null
                    && !_cachedResult.CalculatedValue.UpdateCache(relInfo, flag))))
				return false;
			if (_cachedResult != null)
				_cachedResult.Clear();
			
			return true;
		}

		//对于返回值会返回不定引用的，过滤函数对象，或着赋缓存
		//对于返回值确定的，过滤参数
		/// <summary>
		/// 检查一个计算公式节点的值是否不稳定。
		/// </summary>
		/// <returns>若不稳定，返回相应的<see cref="NodeValueVolatileType"/>值，否则返回<see cref="NodeValueVolatileType.None"/>。</returns>
		public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
		{
			// Results are combined with bitwise OR and compared by order; Calculate or above ends
			// the check early since nothing stronger follows.
			NodeValueVolatileType re = NodeValueVolatileType.None;
			switch (_value.Index)
			{
                // Only the last argument, the body, decides for LAMBDA.
                case FunctionIndex.LAMBDA:
                    return _arrParams[_arrParams.Length -1].CheckVolatile(relInfo, options);
                // These start from CalcScopeNone and then also combine their arguments in the loop
                // below.
                case FunctionIndex.INDIRECT:
				case FunctionIndex.IF:
				case FunctionIndex.CHOOSE:
                case FunctionIndex.TODAY:
                case FunctionIndex.ANCHORARRAY:
					re = NodeValueVolatileType.CalcScopeNone;
					break;
				// Starting at Calculate, the loop below returns on its first comparison, so these
				// are Calculate whatever their arguments are.
				case FunctionIndex.RAND:
				case FunctionIndex.TREND:
				case FunctionIndex.GROWTH:
				case FunctionIndex.RANDBETWEEN:
				case FunctionIndex.NOW:
					re = NodeValueVolatileType.Calculate;
					break;
				case FunctionIndex.ROW:
				case FunctionIndex.COLUMN:
					// Without arguments the result depends on the base cell, so it must always be
					// recalculated.
					if (_arrParams == null)
						return NodeValueVolatileType.Calculate;
					break;
				case FunctionIndex.CELL:
					if (_arrParams.Length == 1)
						return NodeValueVolatileType.Calculate;
					break;
				// For OFFSET the base reference is checked in Array wrap mode and the remaining
				// arguments in Value mode unless the options already request Array wrapping.
				case FunctionIndex.OFFSET:
                    re = NodeValueVolatileType.CalcScopeNone | _arrParams[0].CheckVolatile(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                    if (re >= NodeValueVolatileType.Calculate) //至少计算过期为计算过期
						return re;
                    if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
                        options = RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value);
                    for (int i = 1; i < _arrParams.Length; i++)
					{
						re |= _arrParams[i].CheckVolatile(relInfo, options);
                        if (re >= NodeValueVolatileType.Calculate) //至少计算过期为计算过期
							return re;
					}
					if (re >= NodeValueVolatileType.CalcDataExpired) //已经是计算过期及其以上，就不要判断了
						return re;
					// Below CalcDataExpired and outside Array wrap mode, a false result from
					// GetOffsetSingleFlag adds Calculate.
					if (!RangeDataWrapperUtil.IsArrayWrapMode(options)
                        && !GetOffsetSingleFlag(relInfo, options, 0))
						re |= NodeValueVolatileType.Calculate;
					return re;
                // SINGLE checks its argument in Value mode and adds Calculate when the argument is
                // not single, unless already CalcDataExpired.
                case FunctionIndex.SINGLE:
                    re |= _arrParams[0].CheckVolatile(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
                    if (re >= NodeValueVolatileType.Calculate) //至少计算过期为计算过期
						return re;
                    if(re< NodeValueVolatileType.CalcDataExpired && !_arrParams[0].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)))
                        re |= NodeValueVolatileType.Calculate;
                    return re;
			}

            // In Array wrap mode each argument is checked twice, first as Array, then with its
            // declared wrapper mode; any argument not single in Value mode forces Calculate unless
            // CalcDataExpired is already set.
            if (_arrParams != null)
            {
                IFunctionParams fp = _value.ParamProperties;
                for (int i = 0; i < _arrParams.Length; i++)
                {
                    IFormulaCalcNode arrParam = _arrParams[i];
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        re |= arrParam.CheckVolatile(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        if (re >= NodeValueVolatileType.Calculate) //至少计算过期为计算过期
                            return re;
                    }
                    re |= arrParam.CheckVolatile(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, fp.GetParamWrapperMode(i)));
                    if (re >= NodeValueVolatileType.Calculate) //至少计算过期为计算过期
                        return re;
                    if(re < NodeValueVolatileType.CalcDataExpired && !arrParam.IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)))
                        re |= NodeValueVolatileType.Calculate;
                }
            }
			return re;
		}

		/// <summary>
		/// Replaces each argument in place with its linked form and returns this same node, so the
		/// node is changed rather than copied.
		/// </summary>
		public override IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook)
		{
			if (_arrParams != null && _arrParams.Length!=0)
			{
				for (int i = 0; i < _arrParams.Length; i++)
					_arrParams[i] = _arrParams[i].ToExternalLinked(relInfo, supbookIndex, linkedWorkbook);
			}
			return this;
        }

		/// <summary>
		/// 获取计算公式节点的可共享维度类型。
		/// </summary>
		/// <returns>
		/// 返回公式节点可以在哪些维度上共享的<see cref="ShareableDimensionType" />值。
		/// </returns>
		public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
		{
			switch (_value.Index)
			{
                // Random functions can share in no dimension, since each cell must get its own
                // value.
                case FunctionIndex.RAND:
                case FunctionIndex.RANDBETWEEN:
				case FunctionIndex.RANDARRAY:
					return ShareableDimensionType.None;
                case FunctionIndex.LET:
                    // Starts from All and intersects with bitwise AND; the name arguments at even
                    // indices are not consulted, and a None result stops the loop early.
                    ShareableDimensionType re = ShareableDimensionType.All;
                    ShareableDimensionType arg;
                    arg = _arrParams[_arrParams.Length - 1].GetShareableDimensionType(relInfo, false);
                    re &= arg;
                    // For LET, the last argument and the value arguments are combined: indices Length-2, Length-4
                    // and so on, down to 1. For five arguments, indices 3 and 1 are visited.
                    for (int i = _arrParams.Length - 2; i > 0; i -= 2)
                    {
                        arg = _arrParams[i].GetShareableDimensionType(relInfo, false);
                        re &= arg;
                        if (re == ShareableDimensionType.None)
                            return re;
                    }
                    return re;
                case FunctionIndex.LAMBDA:
                    // Only the LAMBDA body decides.
                    return _arrParams[_arrParams.Length - 1].GetShareableDimensionType(relInfo, false);
                // Intersects every argument, passing useRange true when its wrapper mode is not
                // Value; unlike GetParamsShareable it never consults the cached result.
                case FunctionIndex.IF:
                    re = ShareableDimensionType.All;
                    IFunctionParams fp = _value.ParamProperties;
                    ShareableDimensionType arg2;
                    for (int i = 0; i < _arrParams.Length; i++)
                    {
                        arg2 = _arrParams[i].GetShareableDimensionType(relInfo, fp.GetParamWrapperMode(i) != RefMode.Value);
                        re &= arg2;
                        if (re == ShareableDimensionType.None)
                            return re;
                    }
                    return re;
				case FunctionIndex.USER_DEFINED:
					// Looks up the defined name matching the function name; a name with this
					// LambdaFlag value delegates to its properties.
					Name name = relInfo.Cache.Worksheets.m_Names[_value.Name];
                    if (name != null && name.Props.LambdaFlag == 0x300000)
                        return name.Props.GetShareableDimensionType(relInfo, useRange);
                    // Without a custom engine the result is limited to SelfWorksheet and
                    // AllWorksheet; with one, nothing is shared.
                    if (relInfo.Cache.CalcOptions.InnerCustomEngine == null)
                        return ShareableDimensionType.SelfWorksheet | ShareableDimensionType.AllWorksheet;
                    return ShareableDimensionType.None;
			}
			// A call without arguments is shareable in all dimensions.
			if (_arrParams == null)
				return ShareableDimensionType.All;
			else
                return GetParamsShareable(relInfo, useRange);
        }

        /// <summary>
        /// Intersects the argument results; e.g. one argument giving All and the next None returns
        /// None at once without visiting the rest.
        /// </summary>
        private ShareableDimensionType GetParamsShareable(FormulaCalcRelInfo relInfo, bool useRange)
        {
			ShareableDimensionType re = ShareableDimensionType.All;
			IFunctionParams fp = _value.ParamProperties;
			ShareableDimensionType arg;
			for (int i = 0; i < _arrParams.Length; i++)
			{
				arg = _arrParams[i].GetShareableDimensionType(relInfo, fp.GetParamWrapperMode(i) != RefMode.Value);
				re &= arg;
				if (re == ShareableDimensionType.None)
					return re;
			}
			// A reference-returning function evaluated with useRange false is further limited by
			// its cached reference, and gives None when no value is cached.
			if (!useRange && fp.ReturnRefMode == RefMode.Reference)
			{
                if (_cachedResult != null && _cachedResult.CalculatedValue != null)
                    return re & _cachedResult.CalculatedValue.GetShareableDimensionType(relInfo, useRange);
                else
                    return ShareableDimensionType.None;//注意，否则RANGE可以享用value的ABSROW等，实际上不对了
            }
			return re;
        }

		/// <summary>
		/// 借用单元格。
		/// </summary>
		/// <param name="relInfo">关系信息对象。</param>
		/// <param name="origRow">原始行索引。</param>
		/// <param name="origCol">被借用的原始列索引。</param>
		/// <param name="useRange">一个布尔值，指示是是否采取计算公式区域内的单元格的引用。</param>
		/// <returns>若重用，则返回<b>true</b>；否则返回<b>false</b>。</returns>
		/// <remarks>
		/// 融入调用者（关系对象信息）形成的计算公式区域内的单元格引用。
		/// 具体用于源计算公式区域内的单元格引用发生转变；经过转变之后，引用的单元格可以得到重用。
		/// </remarks>
		public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
		{
			// Returns true when the node's result changes after the shift; the random, date and
			// base-dependent cases drop their cache.
			bool re=false;
			switch (_value.Index)
			{
				case FunctionIndex.RAND:
                case FunctionIndex.NOW:
                case FunctionIndex.TODAY:
					_cachedResult = null;
					return true;
				case FunctionIndex.ROW:
				case FunctionIndex.COLUMN:
					if (_arrParams == null)
					{
						_cachedResult = null;
						return true;
					}
					break;
				// RANDBETWEEN drops its cache and reports a change but still shifts its arguments
				// below.
				case FunctionIndex.RANDBETWEEN:
					re = true;
					_cachedResult = null;
					break;
				default:
					if (_arrParams == null)
						return false;
					break;
			}
			IFunctionParams p = _value.ParamProperties;

			// Each argument is shifted with useRange true when its declared wrapper mode is not
			// Value.
			for (int i = 0; i < _arrParams.Length; i++)
				if (_arrParams[i].Shift(relInfo, origRow, origCol, p.GetParamWrapperMode(i) != RefMode.Value))
					re = true;
			// When anything changed, the existing cache is shifted too.
			if (re)
			{
				if (_cachedResult != null)
					_cachedResult.Shift(relInfo, origRow, origCol, useRange);
			}
			else if (p.ReturnRefMode == RefMode.Reference)
			{
                // Otherwise a reference-returning function checks its cached reference: a shifted
                // reference, a non-single reference node with useRange false, or a result in
                // Reference mode shifts the data cache; with no cached value it reports a change
                // unless useRange.
                if (_cachedResult != null && _cachedResult.CalculatedValue != null)
                {
                    if (_cachedResult.CalculatedValue.Shift(relInfo, origRow, origCol, useRange))
                    {
                        _cachedResult.ShiftDataCache(relInfo);
                        re = true;
                    }
                    else if (_cachedResult.CalculatedValue.IsReferenceNode)
                    {
                        if (!useRange && !_cachedResult.CalculatedValue.IsSingle(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)))
                        {
                            _cachedResult.ShiftDataCache(relInfo);
                            re = true;
                        }
                    }
                    else if (_cachedResult.CalculatedValue.RetMode == RefMode.Reference)
                    {
                        _cachedResult.ShiftDataCache(relInfo);
                        re = true;
                    }
                }
                else if(!useRange)
					re = true;
			}
			return re;
		}

        /// <summary>
        /// True only for IF, CHOOSE and SWITCH when the cached value is the same instance as one of
        /// the arguments; expects _cachedResult to be non-null.
        /// </summary>
        private bool CachedValueIsParam()
        {
            switch (_value.Index)
            {
                case FunctionIndex.IF:
                case FunctionIndex.CHOOSE:
                case FunctionIndex.SWITCH:
                    IFormulaCalcNode calCached = _cachedResult.CalculatedValue;
                    foreach (IFormulaCalcNode p in _arrParams)
                        if (calCached == p)
                            return true;
                    return false;
            }
            return false;
        }

		/// <summary>
		/// 指示计算公式区域内的单元格引用是否需要递归。
		/// </summary>
		/// <param name="relInfo">关系信息对象。</param>
		/// <param name="useRange">一个布尔值，指示是是否采取计算公式区域内的单元格的引用。</param>
		/// <returns>若需要，则返回<b>true</b>；否则返回<b>false</b>。</returns>
		public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
		{
			// True when any argument needs it; a reference-returning function then defers to its
			// cached reference and, having none, assumes true.
			if (_arrParams == null)
				return false;
			IFunctionParams p = _value.ParamProperties;
			for (int i = 0; i < _arrParams.Length; i++)
				if (_arrParams[i].NeedRecursiveCalculation(relInfo, p.GetParamWrapperMode(i) != RefMode.Value))
					return true;
			if (p.ReturnRefMode == RefMode.Reference)
			{
                if(_cachedResult!=null && _cachedResult.CalculatedValue!=null)
                    return _cachedResult.CalculatedValue.NeedRecursiveCalculation(relInfo, useRange);
                else
                    return true;
            }
			return false;
		}

		/// <summary>
		/// 获取一个值，该值指示指示是否可以进行缓存。
		/// </summary>
		public override bool AcceptCache
		{
			get 
			{ 
				return true;
			}
		}

		/// <summary>
		/// 进行缓存。
		/// </summary>
		/// <param name="recursive">一个布尔值，指示是否递归。</param>
		public override void Cache(bool recursive)
		{
			// A cache is created only when none exists; arguments are still cached recursively
			// when requested.
			if (_cachedResult == null)
			{
				switch (_value.Index)
				{
					// RAND, NOW and TODAY are never cached, so Calculate recomputes them each
					// time.
					case FunctionIndex.RAND:
					case FunctionIndex.NOW:
                    case FunctionIndex.TODAY:
                        return;
                    case FunctionIndex.USER_DEFINED:
                        // USER_DEFINED gets a cache even without arguments.
                        _cachedResult = new FormulaNodeValuesCache();
                        break;
                   // RANDBETWEEN gets no cache, though its arguments may still be cached below.
                   case FunctionIndex.RANDBETWEEN:
						break;
					case FunctionIndex.ROW:
					case FunctionIndex.COLUMN:
						// ROW or COLUMN without arguments need a cache that records the base cell,
						// which UpdateCache compares against.
						if (_arrParams == null)
						{
							_cachedResult = new CachedValuesWithBase();
							return;
						}
						_cachedResult = new FormulaNodeValuesCache();
						break;
					case FunctionIndex.CELL:
						if (_arrParams.Length == 1)
							_cachedResult = new CachedValuesWithBase();
						else
							_cachedResult = new FormulaNodeValuesCache();
						break;
					default:
						// Any other call without arguments is left uncached.
						if (_arrParams == null) 
							return;
						_cachedResult = new FormulaNodeValuesCache();
						break;
				}
			}
			// Recursion reaches only this node's direct arguments, each of which recurses in turn.
			if (recursive && _arrParams != null)
				foreach (IFormulaCalcNode calcNode in _arrParams)
					calcNode.Cache(true);
		}

		/// <summary>
		/// 这个属性表示公式缓存对象。临时保存最近一次的计算结果。
		/// </summary>
		public override FormulaNodeValuesCache ValuesCache
		{
			get
			{
				return _cachedResult;
			}
			set 
			{
				_cachedResult = value;
			}
		}

		/// <summary>
		/// 根据关系信息计算计算公式函数的单值。
		/// </summary>
		/// <param name="relInfo">关系信息对象。</param>
		/// <returns>返回函数对象计算的计算公式函数的单值。</returns>
		public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
		{
			// A non-simple result is reduced to a single value with IsRoot cleared for that step;
			// the node != this check stops recursion when Calculate returns this node.
			IFormulaCalcNode node = Calculate(relInfo);
            if (!node.SimpleValue && node != this)
			{
				bool oldIsRoot = relInfo.IsRoot;
				relInfo.IsRoot = false;
				node = node.GetSingleValue(relInfo);
				relInfo.IsRoot = oldIsRoot;
			}
			return node;
		}

		/// <summary>
		/// True when some argument returns Array at a position whose declared wrapper mode is not
		/// Array.
		/// </summary>
		private bool NeedParamWrapperForArray(FormulaCalcRelInfo relInfo)
		{
			IFunctionParams fp = _value.ParamProperties;
			for (int i = 0; i < _arrParams.Length; i++)
                if (fp.GetParamWrapperMode(i) != RefMode.Array && _arrParams[i].RetMode == RefMode.Array)
                {
                    return true;
                }
			return false;
		}

		/// <summary>
		/// 这个属性返回当前公式令牌的Id。
		/// </summary>
        public override byte TokenId
        {
            get
            {
                // Functions with a fixed parameter count use the fixed token id, others the free
                // one.
                if (_value.ParamProperties.FixedParam)
                    return FormulaTokenId.FUNCTION_FIXED;
                return FormulaTokenId.FUNCTION_FREE;
            }
        }

        /// <summary>
        /// 将公式计算需要的参数设置为<see cref="IFormulaCalcNode" />数组，该数组对应于函数的参数列表
        /// </summary>
        /// <param name="arrParams">参数</param>
        /// <param name="relInfo">公式计算的关系信息</param>
        public void SetParams(IFormulaCalcNode[] arrParams, FormulaCalcRelInfo relInfo)
        {
            // An empty array is normalized to null, and the cache is dropped because the arguments
            // change.
            if (arrParams != null && arrParams.Length < 1)
                arrParams = null;
            _cachedResult = null;
            _arrParams = arrParams;
			if (arrParams != null)
			{
				IFunctionParams p = _value.ParamProperties;
				// The checks run after the new arguments are stored, so they stay in place even
				// when an exception is thrown.
				if (arrParams.Length > p.MaxParam)
					throw new CellsException(ExceptionType.Formula, "You have entered too many parameters for function " + _value.Name);
				// IF with a single argument is accepted below MinParam; any other count under
				// MinParam throws, e.g. one argument where MinParam is 2.
				if (arrParams.Length < p.MinParam && !(_value.Index==FunctionIndex.IF&&arrParams.Length==1))
					throw new CellsException(ExceptionType.Formula, "You have entered too few parameters for function " + _value.Name);
                // Outside an array formula, a call whose arguments make it array-equivalent is
                // switched to Array return mode.
                if (relInfo != null && !relInfo.IsArrayFormula && _retMode != RefMode.Array && ArrayEquivalent(relInfo))
                    _retMode = RefMode.Array;
			}
		}

        /// <summary>
        /// 将计算公式节点转换为计算公式字符串。
        /// </summary>
        /// <param name="sb">用于保存计算公式字符串的对象。</param>
        /// <param name="relInfo">关系信息对象。</param>
        public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            // SINGLE prints as the argument prefixed with '@', ANCHORARRAY as the argument
            // followed by '#'.
            if (_value.Index == FunctionIndex.SINGLE)
            {
                sb.Append('@');
                _arrParams[0].ToString(sb, relInfo);
            }
            else if (_value.Index == FunctionIndex.ANCHORARRAY)
            {
                _arrParams[0].ToString(sb,relInfo);
                sb.Append('#');
            }
            else
            {
                sb.Append(_value.Name);
                if (_arrParams == null || _arrParams.Length < 1)
                    sb.Append("()");
                else
                {
                    char sep = ',';
                    // With relInfo, indentation is written before the parenthesis and before each
                    // argument, and the separator comes from relInfo.
                    if (relInfo != null)
                    {
                        relInfo.AppendIndent(sb);
                        sb.Append('(');
                        sep = relInfo.SeparatorParam;
                        relInfo.IncreaseIndent();
                        relInfo.AppendIndent(sb);
                        _arrParams[0].ToString(sb, relInfo);
                        if (_arrParams.Length > 1)
                            for (int i = 1; i < _arrParams.Length; i++)
                            {
                                sb.Append(sep);
                                relInfo.AppendIndent(sb);
                                _arrParams[i].ToString(sb, relInfo);
                            }
                        relInfo.DecreaseIndent();
                        relInfo.AppendIndent(sb);
                        sb.Append(')');
                    }
                    else
                    {
                        // Each argument is followed by a comma and the last comma is overwritten;
                        // e.g. SUM over A1 and B1 builds "SUM(A1,B1," and ends as "SUM(A1,B1)".
                        sb.Append('(');
                        foreach (IFormulaCalcNode arrParam in _arrParams)
                        {
                            arrParam.ToString(sb, relInfo);
                            sb.Append(sep);
                        }
                        sb[sb.Length - 1] = ')';
                    }
                }
            }
        }
        /// <summary>
        /// 计算该公式节点代表的值。
        /// </summary>
        /// <param name="relInfo">关系信息对象。</param>
        /// <returns>若成功，返回一个用来表示函数调用的结果的公式计算节点，否则返回null。</returns>
        public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
        {
            // A cached result is returned unless a custom engine forces recalculation: for
            // USER_DEFINED when ForceRecalculate is true for the name, for built-ins only when the
            // engine also processes built-in functions.
            if (_cachedResult != null && _cachedResult.CalculatedValue != null)
            {
                if (relInfo.Cache.CalcOptions.InnerCustomEngine == null)
                    return _cachedResult.CalculatedValue;
                if (_value.Index == FunctionIndex.USER_DEFINED)
                {
                    if (!relInfo.Cache.CalcOptions.InnerCustomEngine.ForceRecalculate(_value.Name))
                        return _cachedResult.CalculatedValue;
                }
                else if (!relInfo.Cache.CalcOptions.InnerCustomEngine.ProcessBuiltInFunctions ||
                    !relInfo.Cache.CalcOptions.InnerCustomEngine.ForceRecalculate(_value.Name))
                    return _cachedResult.CalculatedValue;
            }
            // Three flags are saved and cleared while arguments are evaluated, so nested nodes do
            // not see this node's root state, and they are restored before returning.
            bool oldIsRoot = relInfo.IsRoot;
            bool old15Digits = relInfo.Require15Digits;
            bool oldIsArrayRootWrapper = relInfo.IsArrayRootWrapper;
			relInfo.IsRoot = false;
            relInfo.Require15Digits = false;
            relInfo.IsArrayRootWrapper = false;
            IFormulaCalcNode node;


            // The engine receives any previous cached value as ResultNode; it may set ResultNode
            // or supply ResultObj with CustomResult, and otherwise CalculateFunc computes the
            // value.
            if (relInfo.Cache.CalcOptions.InnerCustomEngine != null 
                && relInfo.Cache.CalcOptions.InnerCustomEngine.ProcessBuiltInFunctions
                &&  _value.Index != FunctionIndex.STOCKHISTORY      // STOCKHISTORY is not passed to the custom engine
                )
            {
                //自定义函数引擎
                CalculationData data = new CalculationData(relInfo, this);
                if(_cachedResult!=null && _cachedResult.CalculatedValue != null)
                    data.ResultNode = _cachedResult.CalculatedValue;
                relInfo.Cache.CalcOptions.InnerCustomEngine.Calculate(data);
                if(data.ResultNode!= null)
                    node = data.ResultNode;
                else if (data.CustomResult)
                {
                    node = FormulaNodeValueUtil.ToFormulaNode(data.ResultObj, relInfo);
                    data.ResultNode = node;
                }
                else
                    node = CalculateFunc(relInfo);
            }
            else
            {
                node = CalculateFunc(relInfo);
            }
			// Reference results are marked as calculated results; formula-cell results are derived
			// with this node's return mode.
			if (node.IsReferenceNode)
				((FormulaCalcNodeReference)node).IsCalculatedResult = true;
            else if (node.IsFormulaCell)
                node = ((FormulaCalcNodeFormulaCalcCell)node).Derive(_retMode);
            // The result is stored with the base row and column, which UpdateCache compares for
            // ROW, COLUMN and CELL.
            if (_cachedResult != null)
				_cachedResult.SetCalculatedResult(node, relInfo.BaseRow, relInfo.BaseColumn);
            relInfo.IsRoot = oldIsRoot;
            relInfo.Require15Digits = old15Digits;
            relInfo.IsArrayRootWrapper = oldIsArrayRootWrapper;
			return node;
		}
	}
}
