using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

#pragma warning disable 0169, 0219, 1591, 0279, 0693, 1573, 1574

/// <summary>
/// A call to a worksheet function inside a parsed formula.
/// </summary>
internal sealed class FormulaFunction : ExpressionBase2
{
	/// <summary>
	/// Descriptor of the called function. uvr() gives the WorksheetFunctionCode that the switches
	/// dispatch on, and uvq() gives the name used in formula text, error messages and workbook name
	/// lookups. uvs() gives the argument-kind table: Peek(i) is the kind expected for argument i,
	/// and Get() (through IIndexAccess) is the function's own kind, which decides whether a call is
	/// computed eagerly or wrapped.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FormulaValue info;

	/// <summary>
	/// Child nodes in formula order. This is null for a call without arguments. SetArguments turns
	/// an empty array into null, but the constructors store whatever they are given, so most
	/// methods test both null and Length &lt; 1. Several methods (BindWorkbook, VisitArguments)
	/// replace elements in place.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FormulaValue2[] arguments;

	/// <summary>
	/// Result class fixed at construction. MarkError, and SetArguments when it finds an error
	/// argument, overwrite it with kind 96. It is passed on to every derived call built from this
	/// node and to the INDIRECT, OFFSET, INDEX and XLOOKUP evaluators.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ValueKind6 resultClass;

	/// <summary>
	/// Per-node cache, or null. cache.sof holds the last computed value, which Calculate and the
	/// shape queries return instead of recomputing. cache.sog is consulted by ResolveOperand when
	/// context.alwm is set, and fuo.azlw stored there marks that the cursor path has been settled.
	/// Derived calls often receive this same object, so their results land here too.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CalcCache cache;

	/// <summary>
	/// Leaves arguments null, which every method treats as a call with no arguments; AppendFormula,
	/// for example, then writes only the name followed by "()".
	/// </summary>
	public FormulaFunction(ValueKind6 kind, FormulaValue function)
	{
		info = function;
		resultClass = kind;
	}

	/// <summary>
	/// Stores args exactly as given, without the count checks done in SetArguments, so an empty
	/// array can end up here. This is the form used throughout the class to build a derived call of
	/// the same function over replaced argument nodes.
	/// </summary>
	public FormulaFunction(ValueKind6 kind, FormulaValue function, FormulaValue2[] args)
	{
		info = function;
		resultClass = kind;
		arguments = args;
	}

	/// <summary>
	/// Leaves every field at its default so that Clone can fill them one by one.
	/// </summary>
	private FormulaFunction()
	{
	}

	/// <summary>
	/// Copies the call tree: info and resultClass are shared, and each argument is cloned with the
	/// same flags. The cache is copied only when flags is nonzero. The 1073741824 bit adds special
	/// handling for IF, CHOOSE and SWITCH, whose cached result can be one of their own argument
	/// nodes.
	/// </summary>
	public override FormulaValue2 Clone(int flags)
	{
		// A cache whose soi flag is set makes the node itself be returned, so both holders keep
		// one node and one cache.
		if (cache != null && cache.soi)
		{
			return this;
		}
		FormulaFunction copy = new FormulaFunction();
		copy.info = this.info;
		copy.resultClass = this.resultClass;
		// With flags 0 only the tree is copied and the copy starts with no cache. Any nonzero
		// flags value copies the cache through cache.soo(flags), either here in the branch path or
		// after the loop.
		bool copyCache = flags != 0 && cache != null;
		bool cloneBranch = false;
		FormulaValue2 branch = null;
		// This path applies only when the cached result exists and this is IF, CHOOSE or SWITCH.
		// That result node then has to be cloned exactly once, where it appears among the
		// arguments.
		if (copyCache && (flags & 1073741824) != 0)
		{
			branch = cache.sof;
			if (branch != null)
			{
				WorksheetFunctionCode code = info.uvr();
				if (code == WorksheetFunctionCode.IF || code == WorksheetFunctionCode.CHOOSE || code == WorksheetFunctionCode.SWITCH)
				{
					cloneBranch = true;
				}
			}
		}
		if (arguments != null)
		{
			copy.arguments = new FormulaValue2[arguments.Length];
			for (int i = 0; i < arguments.Length; i++)
			{
				// Reference comparison: only the argument object that is the cached result
				// matches. Example: with IF(c, x, y) and cache.sof being the node x, i = 1 takes
				// this path, while i = 0 and i = 2 are cloned normally.
				if (cloneBranch && branch == arguments[i])
				{
					// The cloned branch takes the argument's slot in the copy, so the copy's tree
					// holds the new node.
					branch = branch.Clone(flags);
					copy.arguments[i] = branch;
					// -1073741825 is the bitwise complement of 1073741824, so the cache is copied
					// with only that bit cleared and every other flag kept.
					copy.cache = this.cache.soo(flags & -1073741825);
					cloneBranch = false;
					// Both switches are reset so the branch is handled once, and so the cache copy
					// after the loop does not replace the cache just assigned.
					copyCache = false;
				}
				else
				{
					copy.arguments[i] = arguments[i].Clone(flags);
				}
			}
		}
		// Reached when flags was nonzero and a cache existed, unless the branch path already gave
		// the copy its cache.
		if (copyCache)
		{
			copy.cache = cache.soo(flags);
		}
		return copy;
	}

	/// <summary>
	/// Converts the arguments first, in order, then has FormulaNode.Create build the call token
	/// from info. A null or empty argument list becomes a zero-length token array, never null.
	/// </summary>
	public override Token2 ToFormulaToken(EvalContext2 context)
	{
		Token2[] tokens;
		if (arguments == null || arguments.Length < 1)
		{
			tokens = new Token2[0];
		}
		else
		{
			tokens = new Token2[arguments.Length];
			for (int i = 0; i < tokens.Length; i++)
			{
				tokens[i] = arguments[i].ToFormulaToken(context);
			}
		}
		return FormulaNode.Create(info, tokens, context);
	}

	/// <summary>
	/// Calls soo() on the existing cache but keeps the object. ClearCache instead drops the
	/// reference, after which nothing is stored until a new cache is created.
	/// </summary>
	public override void ReleaseCache()
	{
		if (cache != null)
		{
			cache.soo();
		}
	}

	/// <summary>
	/// After this, Calculate still computes but keeps nothing. The shape queries and ResolveOperand
	/// create a fresh CalcCache the next time they need one.
	/// </summary>
	public void ClearCache()
	{
		cache = null;
	}

	/// <summary>
	/// Returns the same descriptor object that Token() returns.
	/// </summary>
	public FormulaValue GetToken()
	{
		return info;
	}

	[SpecialName]
	public override ValueKind4 Kind()
	{
		return ValueKind4.Function;
	}

	[SpecialName]
	public override object Token()
	{
		return info;
	}

	/// <summary>
	/// Evaluates the call fully and lets the result build the operands, so the cache rules of
	/// Calculate apply here too.
	/// </summary>
	public override object CreateOperands(EvalContext3 context)
	{
		return Calculate(context).CreateOperands(context);
	}

	[SpecialName]
	public override ValueKind6 ResultClass()
	{
		return resultClass;
	}

	/// <summary>
	/// Starts from the function's own kind. Without arguments, or when that kind is already 96, it
	/// is returned unchanged. Otherwise the arguments are scanned for one that lifts the class to
	/// 96.
	/// </summary>
	public override ValueKind6 ResolveValueClass(EvalContext3 context)
	{
		ValueKind6 kind = ((IIndexAccess)info.uvs()).Get();
		if (arguments == null || arguments.Length < 1 || kind == (ValueKind6)96)
		{
			return kind;
		}
		IBoundedAccess access = info.uvs();
		for (int i = 0; i < arguments.Length; i++)
		{
			// Only arguments whose expected kind is 64 can raise the class; an argument expected
			// as 96 that resolves to 96 does not. Example: a kind-64 function whose second
			// argument is expected as 64 and resolves to 96 returns 96.
			if (access.Peek(i) == (ValueKind6)64 && arguments[i].ResolveValueClass(context) == (ValueKind6)96)
			{
				return (ValueKind6)96;
			}
		}
		return kind;
	}

	/// <summary>
	/// Marks this call, and selected arguments recursively, as error-producing, and sets
	/// resultClass to kind 96.
	/// </summary>
	public override void MarkError()
	{
		WorksheetFunctionCode code = info.uvr();
		switch (code)
		{
		// INDIRECT and OFFSET return before the final assignment, so both their arguments and
		// their resultClass stay unchanged.
		case WorksheetFunctionCode.INDIRECT:
		case WorksheetFunctionCode.OFFSET:
			return;
		case WorksheetFunctionCode.IF:
		{
			// IF may have a single argument here, so arguments[1] is read only when it is
			// present.
			arguments[0].MarkError();
			FormulaValue2 branch = (arguments.Length > 1) ? arguments[1] : null;
			// Branches of Reference kind are left unmarked; only the condition is marked
			// unconditionally.
			if (branch != null && branch.Kind() != ValueKind4.Reference)
			{
				branch.MarkError();
			}
			if (arguments.Length > 2)
			{
				branch = arguments[2];
				if (branch != null && branch.Kind() != ValueKind4.Reference)
				{
					branch.MarkError();
				}
			}
			break;
		}
		default:
			// Other functions mark every argument. A call without arguments only changes its own
			// class.
			if (arguments != null)
			{
				FormulaValue2[] array = arguments;
				for (int i = 0; i < array.Length; i++)
				{
					array[i].MarkError();
				}
			}
			break;
		}
		// From here on ResultClass() reports kind 96. SetArguments checks the same value before
		// running its own error scan.
		resultClass = (ValueKind6)96;
	}

	/// <summary>
	/// True when the function's own kind is 96. Otherwise it is true when any argument expected as
	/// kind 64 reports an error argument in turn. The check recurses down the tree and stops at the
	/// first hit.
	/// </summary>
	public override bool HasErrorArgument(EvalContext3 context)
	{
		IBoundedAccess access = info.uvs();
		if (((IIndexAccess)access).Get() == (ValueKind6)96)
		{
			return true;
		}
		if (arguments != null)
		{
			for (int i = 0; i < arguments.Length; i++)
			{
				if (access.Peek(i) == (ValueKind6)64 && arguments[i].HasErrorArgument(context))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reports whether any argument needs recalculation under the given mode. The result is false
	/// for a call without arguments.
	/// </summary>
	private bool ArgumentsNeedRecalc(EvalContext3 context, int mode)
	{
		if (arguments == null)
		{
			return false;
		}
		bool result = false;
		// When mode bit 1 is set, mode is passed unchanged to every argument.
		if ((mode & 1) != 0)
		{
			// The loop does not stop at the first true. Every argument's NeedsRecalc runs, and for
			// FormulaFunction arguments that call also resets their own cache through soj().
			for (int i = 0; i < arguments.Length; i++)
			{
				if (arguments[i].NeedsRecalc(context, mode))
				{
					result = true;
				}
			}
		}
		else
		{
			// Without bit 1, the mode passed to an argument depends on its expected kind: 2 for
			// kind 96, 0 otherwise.
			IBoundedAccess access = info.uvs();
			for (int i = 0; i < arguments.Length; i++)
			{
				FormulaValue2 argument = arguments[i];
				bool isArray = access.Peek(i) == (ValueKind6)96;
				// An argument not expected as 96 whose ResultClass is 32 also counts as changed.
				// The exception is when it has a cache whose sof exists and does not itself need
				// recalculation; a missing cache or missing sof forces true.
				if (argument.NeedsRecalc(context, isArray ? 2 : 0) || (!isArray && argument.ResultClass() == (ValueKind6)32 && (argument.Cache() == null || argument.Cache().sof == null || argument.Cache().sof.NeedsRecalc(context, 0))))
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Decides whether the cached value can be kept. Every path that returns true first calls
	/// cache.soj() when a cache exists, and each path returning false leaves the cache as it is.
	/// Mode bit 1 forces true in every case.
	/// </summary>
	public override bool NeedsRecalc(EvalContext3 context, int mode)
	{
		switch (info.uvr())
		{
		// Volatile functions always report true, whatever their arguments say.
		case WorksheetFunctionCode.RAND:
		case WorksheetFunctionCode.NOW:
		case WorksheetFunctionCode.TREND:
		case WorksheetFunctionCode.GROWTH:
		case WorksheetFunctionCode.RANDBETWEEN:
			if (arguments != null)
			{
				// The arguments are still walked so that their own NeedsRecalc calls run before
				// true is returned.
				ArgumentsNeedRecalc(context, mode);
			}
			if (cache != null)
			{
				cache.soj();
			}
			return true;
		case WorksheetFunctionCode.ROW:
			if (arguments == null)
			{
				if (cache == null)
				{
					return true;
				}
				// A ROW() without arguments keeps its value while context.adrq equals cache.sok().
				// Calculate passes context.adrq to cache.soj together with the result. Without a
				// cache there is nothing stored to compare, so the answer is true.
				if (cache.sok() == context.adrq && (mode & 1) == 0)
				{
					return false;
				}
				cache.soj();
				return true;
			}
			else
			{
				// With an argument, ROW depends only on whether that argument changed, unless mode
				// bit 1 forces true.
				if (!ArgumentsNeedRecalc(context, mode) && (mode & 1) == 0)
				{
					return false;
				}
				if (cache != null)
				{
					cache.soj();
				}
				return true;
			}
		case WorksheetFunctionCode.COLUMN:
			if (arguments == null)
			{
				if (cache == null)
				{
					return true;
				}
				// Same test as ROW, but against context.adrr and cache.sol().
				if (cache.sol() == context.adrr && (mode & 1) == 0)
				{
					return false;
				}
				cache.soj();
				return true;
			}
			else
			{
				if (!ArgumentsNeedRecalc(context, mode) && (mode & 1) == 0)
				{
					return false;
				}
				if (cache != null)
				{
					cache.soj();
				}
				return true;
			}
		case WorksheetFunctionCode.CELL:
			// A one-argument CELL is checked against its argument and against the calling
			// position. With more arguments it falls back to the general argument test.
			if (arguments.Length == 1)
			{
				// mode & 253 clears the 2 bit before the single argument is asked.
				if (!arguments[0].NeedsRecalc(context, mode & 253))
				{
					if (cache == null)
					{
						return true;
					}
					// Both the stored row (sok) and the stored column (sol) must equal the
					// context's adrq and adrr for the value to be kept.
					if (cache.sok() == context.adrq && cache.sol() == context.adrr && (mode & 1) == 0)
					{
						return false;
					}
				}
				if (cache != null)
				{
					cache.soj();
				}
				return true;
			}
			if (!ArgumentsNeedRecalc(context, mode) && (mode & 1) == 0)
			{
				return false;
			}
			if (cache != null)
			{
				cache.soj();
			}
			return true;
		default:
			// False only when no argument changed, bit 1 is clear, and one of these holds: bit 2
			// is set, the function's kind is not 32, or a cached result exists that does not need
			// recalculation. A kind-32 function with no cached result is therefore recalculated
			// unless bit 2 is set.
			if (!ArgumentsNeedRecalc(context, mode) && (mode & 1) == 0 && ((mode & 2) != 0 || ((IIndexAccess)info.uvs()).Get() != (ValueKind6)32 || (cache != null && cache.sof != null && !cache.sof.NeedsRecalc(context, mode))))
			{
				return false;
			}
			if (cache != null)
			{
				cache.soj();
			}
			return true;
		}
	}

	/// <summary>
	/// Collects AccessKind bits by OR-ing over the call. Any value of 4 or more is returned at
	/// once. Below 2, a non-numeric argument adds 2. Some functions return early with fixed values.
	/// </summary>
	public override AccessKind GetCalcFlags(EvalContext3 context, int mode)
	{
		AccessKind flags = (AccessKind)0;
		WorksheetFunctionCode code = info.uvr();
		switch (code)
		{
		case WorksheetFunctionCode.LAMBDA:
			// LAMBDA reports only its last argument, the body.
			return arguments[arguments.Length - 1].GetCalcFlags(context, mode);
		case WorksheetFunctionCode.TREND:
		case WorksheetFunctionCode.GROWTH:
		case WorksheetFunctionCode.RAND:
		case WorksheetFunctionCode.NOW:
		case WorksheetFunctionCode.RANDBETWEEN:
			// Volatile functions start at 2 and still fall through to the per-argument loop after
			// the switch.
			flags = (AccessKind)2;
			break;
		case WorksheetFunctionCode.ROW:
		case WorksheetFunctionCode.COLUMN:
			// ROW and COLUMN with no arguments return 2 at once; with an argument they use the
			// general loop.
			if (arguments == null)
			{
				return (AccessKind)2;
			}
			break;
		case WorksheetFunctionCode.CELL:
			if (arguments.Length == 1)
			{
				return (AccessKind)2;
			}
			break;
		case WorksheetFunctionCode.OFFSET:
			// OFFSET always includes 1. Its first argument is asked under kind 96, and a value of
			// 4 or more ends the walk.
			flags = (AccessKind)1 | arguments[0].GetCalcFlags(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
			if ((int)flags >= 4)
			{
				return flags;
			}
			// When bqoc(mode) is false, the remaining OFFSET arguments are examined under kind 64.
			// When it is true, mode passes through unchanged.
			if (!ArrayFormulaHelpers.bqoc(mode))
			{
				mode = ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64);
			}
			for (int i = 1; i < arguments.Length; i++)
			{
				flags |= arguments[i].GetCalcFlags(context, mode);
				if ((int)flags >= 4)
				{
					return flags;
				}
			}
			if ((int)flags >= 2)
			{
				return flags;
			}
			// If the flags are still below 2 and bqoc(mode) is false, CheckOffsetShape is asked on
			// axis 0, and 2 is added when the shape test fails.
			if (!ArrayFormulaHelpers.bqoc(mode) && !CheckOffsetShape(context, mode, 0))
			{
				flags |= (AccessKind)2;
			}
			return flags;
		case WorksheetFunctionCode.IF:
		case WorksheetFunctionCode.CHOOSE:
		case WorksheetFunctionCode.INDIRECT:
		case WorksheetFunctionCode.TODAY:
		case WorksheetFunctionCode.ANCHORARRAY:
			// These functions add 1 and then continue into the general per-argument loop below.
			flags = (AccessKind)1;
			break;
		case WorksheetFunctionCode.SINGLE:
			// SINGLE looks only at its one argument, under kind 64, and adds 2 when that argument
			// is not a numeric result.
			flags |= arguments[0].GetCalcFlags(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			if ((int)flags >= 4)
			{
				return flags;
			}
			if ((int)flags < 2 && !arguments[0].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				flags |= (AccessKind)2;
			}
			return flags;
		}
		// The general loop. Each argument's flags are OR-ed in, stopping at 4 or more.
		if (arguments != null)
		{
			IBoundedAccess access = info.uvs();
			for (int j = 0; j < arguments.Length; j++)
			{
				FormulaValue2 argument = arguments[j];
				// When bqoc(mode) is true, each argument is first checked under kind 96 and then
				// again under its own expected kind.
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					flags |= argument.GetCalcFlags(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
					if ((int)flags >= 4)
					{
						return flags;
					}
				}
				flags |= argument.GetCalcFlags(context, ArrayFormulaHelpers.bqoc(mode, access.Peek(j)));
				if ((int)flags >= 4)
				{
					return flags;
				}
				// A non-numeric argument, asked under kind 64, raises the flags to 2 unless they
				// are already at 2 or more.
				if ((int)flags < 2 && !argument.IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
				{
					flags |= (AccessKind)2;
				}
			}
		}
		return flags;
	}

	/// <summary>
	/// Binds every argument to the workbook and always returns this node.
	/// </summary>
	public override FormulaValue2 BindWorkbook(EvalContext3 context, int mode, Workbook workbook)
	{
		if (arguments == null || arguments.Length == 0)
		{
			return this;
		}
		for (int i = 0; i < arguments.Length; i++)
		{
			// Arguments are replaced in place, so the node itself changes rather than being
			// copied.
			arguments[i] = arguments[i].BindWorkbook(context, mode, workbook);
		}
		return this;
	}

	/// <summary>
	/// Combines CacheKind values with bitwise AND, starting from 3, and stops as soon as the result
	/// reaches 0. Random functions always give 0.
	/// </summary>
	public override CacheKind ResolveFlags(EvalContext3 context, bool allowArray)
	{
		switch (info.uvr())
		{
		case WorksheetFunctionCode.RAND:
		case WorksheetFunctionCode.RANDBETWEEN:
		case WorksheetFunctionCode.RANDARRAY:
			return (CacheKind)0;
		case WorksheetFunctionCode.LET:
		{
			// LET combines only the bound value expressions, at indices Length-2, Length-4, ...
			// down to 1. Example: LET(x,1,y,2,x+y) has 5 arguments, so indices 3 and 1 are checked
			// and the body at index 4 is not part of the result.
			CacheKind result = (CacheKind)3;
			CacheKind current = arguments[arguments.Length - 1].ResolveFlags(context, false);
			for (int i = arguments.Length - 2; i > 0; i -= 2)
			{
				current = arguments[i].ResolveFlags(context, false);
				result &= current;
				if (result == (CacheKind)0)
				{
					break;
				}
			}
			return result;
		}
		case WorksheetFunctionCode.LAMBDA:
			// LAMBDA reports its body, the last argument, with allowArray false.
			return arguments[arguments.Length - 1].ResolveFlags(context, false);
		case WorksheetFunctionCode.IF:
		{
			// IF uses the same AND over its arguments as the general case, but without the extra
			// check of a cached result.
			CacheKind result = (CacheKind)3;
			IBoundedAccess access = info.uvs();
			for (int i = 0; i < arguments.Length; i++)
			{
				CacheKind current = arguments[i].ResolveFlags(context, access.Peek(i) != (ValueKind6)64);
				result &= current;
				if (result == (CacheKind)0)
				{
					return result;
				}
			}
			return result;
		}
		case WorksheetFunctionCode.USER_DEFINED:
		{
			// USER_DEFINED looks up a workbook name by the function's name. Only a name whose cfyr
			// state bits equal 3145728 delegates to that definition.
			Name name = context.alwv.aayh.cjcq[info.uvq()];
			if (name == null || name.cfyr.GetStateBits() != 3145728)
			{
				// For any other name, the answer depends on abam(): 3 when it is false, 0 when it
				// is true.
				if (!context.alwv.abam())
				{
					return (CacheKind)3;
				}
				return (CacheKind)0;
			}
			return name.cfyr.ResolveReference(context, allowArray);
		}
		// A call without arguments keeps the starting value 3.
		default:
			if (arguments == null)
			{
				return (CacheKind)3;
			}
			return CombineArgumentFlags(context, allowArray);
		}
	}

	/// <summary>
	/// ANDs the arguments' CacheKind values, starting from 3 and returning early at 0. Kind-32
	/// functions asked without allowArray then also fold in the cached result's flags.
	/// </summary>
	private CacheKind CombineArgumentFlags(EvalContext3 context, bool allowArray)
	{
		CacheKind result = (CacheKind)3;
		IBoundedAccess access = info.uvs();
		for (int i = 0; i < arguments.Length; i++)
		{
			// Arguments expected as kind 64 are asked with allowArray false; all others are asked
			// with true.
			CacheKind current = arguments[i].ResolveFlags(context, access.Peek(i) != (ValueKind6)64);
			result &= current;
			if (result == (CacheKind)0)
			{
				return result;
			}
		}
		// Only a kind-32 function asked with allowArray false goes on to consult its cached
		// result.
		if (allowArray || ((IIndexAccess)access).Get() != (ValueKind6)32)
		{
			return result;
		}
		if (cache != null && cache.sof != null)
		{
			return result & cache.sof.ResolveFlags(context, allowArray);
		}
		// With no cached result the flags cannot be confirmed, so 0 is returned.
		return (CacheKind)0;
	}

	/// <summary>
	/// Adjusts the call after a row or column shift and reports whether its value may have changed.
	/// Argument updates come first, then the cache is told through son() when something changed.
	/// Kind-32 functions also check their cached result when no argument changed.
	/// </summary>
	public override bool UpdateCache(EvalContext3 context, int rowOffset, int columnOffset, bool asReference)
	{
		bool changed = false;
		switch (info.uvr())
		{
		// RAND, NOW and TODAY drop the cache and report a change without visiting the arguments.
		case WorksheetFunctionCode.RAND:
		case WorksheetFunctionCode.NOW:
		case WorksheetFunctionCode.TODAY:
			cache = null;
			return true;
		// RANDBETWEEN drops its cache and is marked changed, but its arguments are still updated.
		// Because the cache is null, son() is not called afterwards.
		case WorksheetFunctionCode.RANDBETWEEN:
			changed = true;
			cache = null;
			break;
		case WorksheetFunctionCode.ROW:
		case WorksheetFunctionCode.COLUMN:
			// ROW and COLUMN with no arguments depend on the position alone, so the cache is
			// dropped and true returned.
			if (arguments == null)
			{
				cache = null;
				return true;
			}
			break;
		default:
			// Other functions without arguments have nothing to update.
			if (arguments == null)
			{
				return false;
			}
			break;
		}
		IBoundedAccess access = info.uvs();
		for (int j = 0; j < arguments.Length; j++)
		{
			// Arguments not expected as kind 64 are updated with asReference true.
			if (arguments[j].UpdateCache(context, rowOffset, columnOffset, access.Peek(j) != (ValueKind6)64))
			{
				changed = true;
			}
		}
		// When anything changed, an existing cache is told the offsets through son.
		if (changed)
		{
			if (cache != null)
			{
				cache.son(context, rowOffset, columnOffset, asReference);
			}
		}
		else if (((IIndexAccess)access).Get() == (ValueKind6)32)
		{
			// A kind-32 function with no cached result reports a change only when asReference is
			// false.
			if (cache == null || cache.sof == null)
			{
				if (!asReference)
				{
					changed = true;
				}
			}
			else if (cache.sof.UpdateCache(context, rowOffset, columnOffset, asReference))
			{
				// The cached result itself moved, so the cache is notified through son(context)
				// and a change is reported.
				cache.son(context);
				changed = true;
			}
			else if (cache.sof.IsCellReference())
			{
				// A cached cell reference counts as changed only when asReference is false and it
				// is not a numeric result under kind 64.
				if (!asReference && !cache.sof.IsNumericResult(context, ArrayFormulaHelpers.bqoc((ValueKind6)64)))
				{
					cache.son(context);
					changed = true;
				}
			}
			else if (cache.sof.ResultClass() == (ValueKind6)32)
			{
				// Any other cached result of class 32 is always treated as changed.
				cache.son(context);
				changed = true;
			}
		}
		return changed;
	}

	/// <summary>
	/// True when any argument is dependent. Arguments not expected as kind 64 are asked with
	/// allowArray true.
	/// </summary>
	public override bool IsDependent(EvalContext3 context, bool allowArray)
	{
		if (arguments == null)
		{
			return false;
		}
		IBoundedAccess access = info.uvs();
		for (int i = 0; i < arguments.Length; i++)
		{
			if (arguments[i].IsDependent(context, access.Peek(i) != (ValueKind6)64))
			{
				return true;
			}
		}
		// Only kind-32 functions can be dependent through their own result. They are dependent
		// when there is no cached result, or when the cached result is itself dependent.
		return ((IIndexAccess)access).Get() == (ValueKind6)32 && (cache == null || cache.sof == null || cache.sof.IsDependent(context, allowArray));
	}

	[SpecialName]
	public override bool IsFunction()
	{
		return true;
	}

	/// <summary>
	/// Creates this node's cache when none exists, choosing the cache type by function. When the 1
	/// bit of flags is set, it then recurses into the arguments, even if a cache already existed.
	/// </summary>
	public override void PrepareCache(int flags)
	{
		if (cache == null)
		{
			switch (info.uvr())
			{
			case WorksheetFunctionCode.RAND:
			case WorksheetFunctionCode.NOW:
			case WorksheetFunctionCode.TODAY:
				// RAND, NOW and TODAY get a gvw cache only when the 2 bit of flags is set. They
				// return before the argument recursion.
				if ((flags & 2) != 0)
				{
					cache = new gvw();
				}
				return;
			case WorksheetFunctionCode.ROW:
			case WorksheetFunctionCode.COLUMN:
				// ROW and COLUMN without arguments get a gvw cache. With an argument they get a
				// CalcCache, like other functions.
				if (arguments == null)
				{
					cache = new gvw();
					return;
				}
				cache = new CalcCache();
				break;
			case WorksheetFunctionCode.CELL:
				// CELL gets a gvw cache when it has one argument, otherwise a CalcCache.
				// NeedsRecalc uses sok()/sol() only in that one-argument case.
				if (arguments.Length == 1)
				{
					cache = new gvw();
				}
				else
				{
					cache = new CalcCache();
				}
				break;
			case WorksheetFunctionCode.RANDBETWEEN:
				// RANDBETWEEN gets a gvw cache only with the 2 bit, but it still reaches the
				// argument recursion.
				if ((flags & 2) != 0)
				{
					cache = new gvw();
				}
				break;
			case WorksheetFunctionCode.USER_DEFINED:
				// USER_DEFINED always gets a cache, even without arguments.
				cache = new CalcCache();
				break;
			default:
				// Other calls without arguments stay uncached.
				if (arguments == null)
				{
					return;
				}
				cache = new CalcCache();
				break;
			}
		}
		// Recursion passes the same flags down, so the whole subtree is prepared in one call.
		if ((flags & 1) != 0 && arguments != null)
		{
			FormulaValue2[] array = arguments;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].PrepareCache(flags);
			}
		}
	}

	[SpecialName]
	public override CalcCache Cache()
	{
		return cache;
	}

	[SpecialName]
	public override void SetCache(CalcCache value)
	{
		cache = value;
	}

	/// <summary>
	/// Calculates the call, then keeps resolving a non-literal result until it is literal. A result
	/// that is this node itself stops the loop.
	/// </summary>
	public override FormulaValue2 Resolve(EvalContext3 context)
	{
		FormulaValue2 result = Calculate(context);
		if (!result.IsLiteral() && result != this)
		{
			// context.alwi is cleared while the result is resolved, then set back to its previous
			// value.
			bool saved = context.alwi;
			context.alwi = false;
			result = result.Resolve(context);
			context.alwi = saved;
		}
		return result;
	}

	[SpecialName]
	public override byte ArrayFlag()
	{
		// Returns 33 when the argument descriptor reports IsBounded(), otherwise 34.
		if (info.uvs().IsBounded())
		{
			return 33;
		}
		return 34;
	}

	/// <summary>
	/// Returns the number of argument nodes, 0 for a null argument list.
	/// </summary>
	public int ArgumentCount()
	{
		if (arguments != null)
		{
			return arguments.Length;
		}
		return 0;
	}

	/// <summary>
	/// Returns the field itself, so changes made by a caller affect this node. The array is null
	/// for a call without arguments.
	/// </summary>
	public FormulaValue2[] GetArguments()
	{
		return arguments;
	}

	/// <summary>
	/// Replaces the argument list and validates its length against the descriptor. An empty array
	/// becomes null, and the cache is always dropped. A count error throws a CellsException after
	/// the new arguments are already in place.
	/// </summary>
	public void SetArguments(FormulaValue2[] args, EvalContext3 context)
	{
		// An empty array is stored as null, so the count checks below are skipped for it.
		if (args != null && args.Length < 1)
		{
			args = null;
		}
		// The cache is cleared before assignment, so a result computed for the old arguments is
		// never returned for the new ones.
		cache = null;
		arguments = args;
		if (args != null)
		{
			IBoundedAccess access = info.uvs();
			// access.Offset() is the upper bound: a longer list throws the "exceeds" exception.
			if (args.Length > access.Offset())
			{
				throw new CellsException(ExceptionType.Formula, "Number of input parameters exceeds the limitation of function " + info.uvq());
			}
			// access.Limit() is the lower bound. IF is allowed a single argument even when Limit()
			// is higher, matching the one-argument handling in MarkError.
			if (args.Length < access.Limit() && (info.uvr() != WorksheetFunctionCode.IF || args.Length != 1))
			{
				throw new CellsException(ExceptionType.Formula, "Number of input parameters is short for the function " + info.uvq());
			}
			// With a context whose alwj is false, a call whose arguments report an error argument
			// has its class switched to kind 96.
			if (context != null && !context.alwj && resultClass != (ValueKind6)96 && HasErrorArgument(context))
			{
				resultClass = (ValueKind6)96;
			}
		}
	}

	/// <summary>
	/// Writes the call as formula text. SINGLE and ANCHORARRAY use operator forms, and other calls
	/// use their name with a parenthesised argument list. FormatOptions, when given, supplies the
	/// separator and gets pfo(builder) calls around each piece.
	/// </summary>
	public override void AppendFormula(StringBuilder builder, FormatOptions options)
	{
		// SINGLE is written as '@' before its single argument, with no name or parentheses.
		if (info.uvr() == WorksheetFunctionCode.SINGLE)
		{
			builder.Append('@');
			arguments[0].AppendFormula(builder, options);
			return;
		}
		// ANCHORARRAY is written as its argument followed by '#'.
		if (info.uvr() == WorksheetFunctionCode.ANCHORARRAY)
		{
			arguments[0].AppendFormula(builder, options);
			builder.Append('#');
			return;
		}
		builder.Append(info.uvq());
		// A call without arguments is written as the name followed by "()".
		if (arguments == null || arguments.Length < 1)
		{
			builder.Append("()");
			return;
		}
		char separator = ',';
		// With options, the separator comes from options.byer. pha() and phb() bracket the
		// argument list, and pfo(builder) is called before '(', before each argument and before
		// ')'.
		if (options != null)
		{
			options.pfo(builder);
			builder.Append('(');
			separator = options.byer;
			options.pha();
			options.pfo(builder);
			arguments[0].AppendFormula(builder, options);
			if (arguments.Length > 1)
			{
				for (int i = 1; i < arguments.Length; i++)
				{
					builder.Append(separator);
					options.pfo(builder);
					arguments[i].AppendFormula(builder, options);
				}
			}
			options.phb();
			options.pfo(builder);
			builder.Append(')');
			return;
		}
		// Without options, a comma is appended after every argument and the last one is
		// overwritten with ')'. Example: SUM over A1 and B1 builds "SUM(A1,B1," and then ends as
		// "SUM(A1,B1)". This relies on at least one argument, which the check above ensures.
		builder.Append('(');
		FormulaValue2[] array = arguments;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].AppendFormula(builder, options);
			builder.Append(separator);
		}
		builder[builder.Length - 1] = ')';
	}

	/// <summary>
	/// Returns the call's value, reusing cache.sof when allowed. Otherwise it computes through the
	/// workbook engine (when aban() is set) or Evaluate, normalises the result, and stores it with
	/// the current position through cache.soj. Context flags alwi, alwo and alwn are cleared for
	/// the computation and restored afterwards.
	/// </summary>
	public override FormulaValue2 Calculate(EvalContext3 context)
	{
		// A cached result is reused whenever abam() is false. When abam() is true, reuse depends
		// on the engine's ForceRecalculate answer for this function name.
		if (cache != null && cache.sof != null)
		{
			if (!context.alwv.abam())
			{
				return cache.sof;
			}
			// User-defined functions are recomputed only when the engine forces this name.
			if (info.uvr() == WorksheetFunctionCode.USER_DEFINED)
			{
				if (!context.alwv.aazm.cbjc.ForceRecalculate(info.uvq()))
				{
					return cache.sof;
				}
			}
			else if (!context.alwv.aazm.cbjc.ProcessBuiltInFunctions || !context.alwv.aazm.cbjc.ForceRecalculate(info.uvq()))
			{
				// Built-in functions reuse the cache unless the engine both processes built-in
				// functions and forces this name.
				return cache.sof;
			}
		}
		// The three flags are saved so that nested evaluation of the arguments starts with them
		// cleared.
		bool savedI = context.alwi;
		bool savedO = context.alwo;
		bool savedN = context.alwn;
		context.alwi = false;
		context.alwo = false;
		context.alwn = false;
		FormulaValue2 result;
		// With aban() set, every function except STOCKHISTORY is offered to the engine first. The
		// CalculationData is seeded with any cached value.
		if (context.alwv.aban() && info.uvr() != WorksheetFunctionCode.STOCKHISTORY)
		{
			Aspose.Cells.CalculationData calculationData = new Aspose.Cells.CalculationData(context, this);
			if (cache != null && cache.sof != null)
			{
				calculationData.cbiz = cache.sof;
			}
			// cbfy is reset before the call and checked after it. A set value ends the calculation
			// by throwing bym.
			context.alwv.aazm.cbjc.cbfy = false;
			context.alwv.aazm.cbjc.Calculate(calculationData);
			if (context.alwv.aazm.cbjc.cbfy)
			{
				throw new bym();
			}
			// The engine's answer is taken from cbiz first, then from cbiy when cbix is set. cbiy
			// is wrapped as an array or value and written back to cbiz.
			if (calculationData.cbiz != null)
			{
				result = calculationData.cbiz;
			}
			else if (calculationData.cbix)
			{
				result = ValueConverter2.WrapArrayOrValue(calculationData.cbiy, context);
				calculationData.cbiz = result;
			}
			else
			{
				// The engine gave nothing, so the built-in evaluation is used after all.
				result = Evaluate(context);
			}
		}
		else
		{
			result = Evaluate(context);
		}
		// A cell-reference result has its flag set; a result reporting ajov() is converted through
		// ProxyResult.atfv with this call's resultClass.
		if (result.IsCellReference())
		{
			((ReferenceExpression)result).SetFlag(true);
		}
		else if (result.ajov())
		{
			result = ((ProxyResult)result).atfv(resultClass);
		}
		// The value is stored together with context.adrq and context.adrr. NeedsRecalc later
		// compares these positions for ROW, COLUMN and CELL.
		if (cache != null)
		{
			cache.soj(result, context.adrq, (int)context.adrr);
		}
		// Flags are restored only after the cache is written, on the normal return path.
		context.alwi = savedI;
		context.alwo = savedO;
		context.alwn = savedN;
		return result;
	}

	/// <summary>
	/// Dispatches on the function code to the helper that computes it. Most cases pass the whole
	/// argument array plus conversion settings. Some branches bind names, call the workbook engine,
	/// or return an argument node unresolved for the caller to resolve.
	/// </summary>
	internal FormulaValue2 Evaluate(EvalContext3 context)
	{
		WorksheetFunctionCode code = info.uvr();
		switch (code)
		{
		// Functions sharing a helper and the same trailing count are grouped together. A new
		// function must join the group whose ConversionMode and count its helper expects.
		case WorksheetFunctionCode.SIN:
		case WorksheetFunctionCode.COS:
		case WorksheetFunctionCode.TAN:
		case WorksheetFunctionCode.ATAN:
		case WorksheetFunctionCode.SQRT:
		case WorksheetFunctionCode.EXP:
		case WorksheetFunctionCode.LN:
		case WorksheetFunctionCode.LOG10:
		case WorksheetFunctionCode.ABS:
		case WorksheetFunctionCode.INT:
		case WorksheetFunctionCode.SIGN:
		case WorksheetFunctionCode.ASIN:
		case WorksheetFunctionCode.ACOS:
		case WorksheetFunctionCode.CHOOSE:
		case WorksheetFunctionCode.CHAR:
		case WorksheetFunctionCode.FACT:
		case WorksheetFunctionCode.SINH:
		case WorksheetFunctionCode.COSH:
		case WorksheetFunctionCode.TANH:
		case WorksheetFunctionCode.ASINH:
		case WorksheetFunctionCode.ACOSH:
		case WorksheetFunctionCode.ATANH:
		case WorksheetFunctionCode.GAMMALN:
		case WorksheetFunctionCode.EVEN:
		case WorksheetFunctionCode.FISHER:
		case WorksheetFunctionCode.FISHERINV:
		case WorksheetFunctionCode.NORMSDIST:
		case WorksheetFunctionCode.NORMSINV:
		case WorksheetFunctionCode.ODD:
		case WorksheetFunctionCode.RADIANS:
		case WorksheetFunctionCode.DEGREES:
		case WorksheetFunctionCode.FACTDOUBLE:
		case WorksheetFunctionCode.SQRTPI:
		case WorksheetFunctionCode.ERFC:
		case WorksheetFunctionCode.NORM_S_INV:
		case WorksheetFunctionCode.UNICHAR:
		case WorksheetFunctionCode.COT:
		case WorksheetFunctionCode.COTH:
			return ValueFactory.aytt(code, arguments, context, (ConversionMode)15, 1);
		case WorksheetFunctionCode.ISEVEN:
		case WorksheetFunctionCode.ISODD:
			return ValueFactory.aytt(code, arguments, context, (ConversionMode)13, 1);
		case WorksheetFunctionCode.ROUND:
		case WorksheetFunctionCode.MOD:
		case WorksheetFunctionCode.ATAN2:
		case WorksheetFunctionCode.ROUNDUP:
		case WorksheetFunctionCode.ROUNDDOWN:
		case WorksheetFunctionCode.CHIDIST:
		case WorksheetFunctionCode.CHIINV:
		case WorksheetFunctionCode.COMBIN:
		case WorksheetFunctionCode.FLOOR:
		case WorksheetFunctionCode.CEILING:
		case WorksheetFunctionCode.PERMUT:
		case WorksheetFunctionCode.TINV:
		case WorksheetFunctionCode.POWER:
		case WorksheetFunctionCode.QUOTIENT:
		case WorksheetFunctionCode.MROUND:
		case WorksheetFunctionCode.BESSELJ:
		case WorksheetFunctionCode.BESSELK:
		case WorksheetFunctionCode.BESSELY:
		case WorksheetFunctionCode.BESSELI:
		case WorksheetFunctionCode.DOLLARDE:
		case WorksheetFunctionCode.DOLLARFR:
		case WorksheetFunctionCode.NOMINAL:
		case WorksheetFunctionCode.EFFECT:
		case WorksheetFunctionCode.RANDBETWEEN:
		case WorksheetFunctionCode.CHISQ_DIST_RT:
		case WorksheetFunctionCode.CHISQ_INV_RT:
		case WorksheetFunctionCode.T_DIST_2T:
		case WorksheetFunctionCode.T_DIST_RT:
		case WorksheetFunctionCode.T_INV_2T:
			return ValueFactory.aytt(code, arguments, context, (ConversionMode)15, 2);
		case WorksheetFunctionCode.DATE:
		case WorksheetFunctionCode.TIME:
		case WorksheetFunctionCode.SLN:
		case WorksheetFunctionCode.CONFIDENCE:
		case WorksheetFunctionCode.CRITBINOM:
		case WorksheetFunctionCode.FDIST:
		case WorksheetFunctionCode.FINV:
		case WorksheetFunctionCode.GAMMAINV:
		case WorksheetFunctionCode.LOGNORMDIST:
		case WorksheetFunctionCode.LOGINV:
		case WorksheetFunctionCode.NEGBINOMDIST:
		case WorksheetFunctionCode.NORMINV:
		case WorksheetFunctionCode.STANDARDIZE:
		case WorksheetFunctionCode.TDIST:
		case WorksheetFunctionCode.NORM_INV:
		case WorksheetFunctionCode.CONFIDENCE_NORM:
		case WorksheetFunctionCode.F_DIST_RT:
		case WorksheetFunctionCode.F_INV_RT:
		case WorksheetFunctionCode.GAMMA_INV:
		case WorksheetFunctionCode.LOGNORM_INV:
			return ValueFactory.aytt(code, arguments, context, (ConversionMode)15, 3);
		case WorksheetFunctionCode.SYD:
		case WorksheetFunctionCode.HYPGEOMDIST:
		case WorksheetFunctionCode.ISPMT:
			return ValueFactory.aytt(code, arguments, context, (ConversionMode)15, 4);
		case WorksheetFunctionCode.TBILLEQ:
		case WorksheetFunctionCode.TBILLPRICE:
		case WorksheetFunctionCode.TBILLYIELD:
			return ValueFactory.aytt(code, arguments, context);
		case WorksheetFunctionCode.CUMPRINC:
		case WorksheetFunctionCode.CUMIPMT:
			return ValueFactory.aytu(code, arguments, context);
		case WorksheetFunctionCode.NORM_S_DIST:
			return ValueFactory.aytu(code, arguments, context, (ConversionMode)15, 1);
		case WorksheetFunctionCode.EXPONDIST:
		case WorksheetFunctionCode.POISSON:
		case WorksheetFunctionCode.CHISQ_DIST:
		case WorksheetFunctionCode.POISSON_DIST:
			return ValueFactory.aytu(code, arguments, context, (ConversionMode)15, 2);
		case WorksheetFunctionCode.BINOMDIST:
		case WorksheetFunctionCode.GAMMADIST:
		case WorksheetFunctionCode.NORMDIST:
		case WorksheetFunctionCode.WEIBULL:
		case WorksheetFunctionCode.NORM_DIST:
		case WorksheetFunctionCode.BINOM_DIST:
		case WorksheetFunctionCode.F_DIST:
		case WorksheetFunctionCode.GAMMA_DIST:
		case WorksheetFunctionCode.LOGNORM_DIST:
		case WorksheetFunctionCode.NEGBINOM_DIST:
		case WorksheetFunctionCode.WEIBULL_DIST:
			return ValueFactory.aytu(code, arguments, context, (ConversionMode)15, 3);
		case WorksheetFunctionCode.HYPGEOM_DIST:
			return ValueFactory.aytu(code, arguments, context, (ConversionMode)15, 4);
		case WorksheetFunctionCode.DATEVALUE:
		case WorksheetFunctionCode.TIMEVALUE:
			return ValueFactory.aytt(code, arguments[0], context);
		case WorksheetFunctionCode.LEN:
		case WorksheetFunctionCode.LOWER:
		case WorksheetFunctionCode.UPPER:
		case WorksheetFunctionCode.PROPER:
		case WorksheetFunctionCode.TRIM:
		case WorksheetFunctionCode.CODE:
		case WorksheetFunctionCode.CLEAN:
		case WorksheetFunctionCode.LENB:
		case WorksheetFunctionCode.ASC:
		case WorksheetFunctionCode.WIDECHAR:
		case WorksheetFunctionCode.HEX2DEC:
		case WorksheetFunctionCode.OCT2DEC:
		case WorksheetFunctionCode.BIN2DEC:
		case WorksheetFunctionCode.UNICODE:
		case WorksheetFunctionCode.ENCODEURL:
			return ValueFactory.aytt(code, arguments, context, 1);
		case WorksheetFunctionCode.EXACT:
			return ValueFactory.aytt(code, arguments, context, 2);
		case WorksheetFunctionCode.IMABS:
		case WorksheetFunctionCode.IMSQRT:
		case WorksheetFunctionCode.IMLN:
		case WorksheetFunctionCode.IMLOG2:
		case WorksheetFunctionCode.IMLOG10:
		case WorksheetFunctionCode.IMSIN:
		case WorksheetFunctionCode.IMCOS:
		case WorksheetFunctionCode.IMEXP:
		case WorksheetFunctionCode.IMARGUMENT:
		case WorksheetFunctionCode.IMCONJUGATE:
		case WorksheetFunctionCode.IMAGINARY:
		case WorksheetFunctionCode.IMREAL:
			return ValueFactory.aytu(code, arguments, context, 1);
		case WorksheetFunctionCode.IMSUB:
		case WorksheetFunctionCode.IMDIV:
			return ValueFactory.aytu(code, arguments, context, 2);
		case WorksheetFunctionCode.IMPOWER:
			return ValueFactory.aytt(arguments, context);
		case WorksheetFunctionCode.NOT:
			return ValueFactory.aytv(code, arguments, context, 1);
		case WorksheetFunctionCode.REPT:
			return ValueFactory.aytt(code, arguments, context, 1, 1, (ConversionMode)15);
		case WorksheetFunctionCode.MID:
		case WorksheetFunctionCode.REPLACE:
		case WorksheetFunctionCode.REPLACEB:
		case WorksheetFunctionCode.MIDB:
		{
			// Without context.alwv.aayu, the byte variants REPLACEB and MIDB are evaluated as
			// REPLACE and MID.
			if (!context.alwv.aayu)
			{
				switch (code)
				{
				case WorksheetFunctionCode.REPLACEB:
					code = WorksheetFunctionCode.REPLACE;
					break;
				case WorksheetFunctionCode.MIDB:
					code = WorksheetFunctionCode.MID;
					break;
				}
			}
			return ValueFactory.aytt(code, arguments, context, 1, 2, (ConversionMode)15);
		}
		case WorksheetFunctionCode.T:
			return ValueFactory.aytv(arguments[0], context);
		case WorksheetFunctionCode.N:
			return ValueFactory.aytw(arguments[0], context);
		case WorksheetFunctionCode.VALUE:
			return ValueFactory.aytx(arguments[0], context);
		case WorksheetFunctionCode.TYPE:
			return ValueFactory.ayty(arguments[0], context);
		case WorksheetFunctionCode.ERROR_TYPE:
			return ValueFactory.aytz(arguments[0], context);
		case WorksheetFunctionCode.ROWS:
			return ValueFactory.aytt(true, arguments[0], context);
		case WorksheetFunctionCode.COLUMNS:
			return ValueFactory.aytt(false, arguments[0], context);
		case WorksheetFunctionCode.ISFORMULA:
			return ValueFactory.aytu(arguments[0], context);
		case WorksheetFunctionCode.FORMULATEXT:
			return ValueFactory.aytt(arguments[0], context);
		case WorksheetFunctionCode.TEXT:
			return ValueFactory.aytt(arguments[0], arguments[1], context);
		case WorksheetFunctionCode.ISNA:
		case WorksheetFunctionCode.ISREF:
		case WorksheetFunctionCode.ISERR:
		case WorksheetFunctionCode.ISTEXT:
		case WorksheetFunctionCode.ISNUMBER:
		case WorksheetFunctionCode.ISBLANK:
		case WorksheetFunctionCode.ISNONTEXT:
		case WorksheetFunctionCode.ISLOGICAL:
			return ValueFactory.aytu(code, arguments[0], context);
		case WorksheetFunctionCode.ISERROR:
			return ValueFactory.aytu(code, arguments[0], context);
		case WorksheetFunctionCode.IFERROR:
			// For ActionKind 2 and 3 the value is found through ResolveChainBrent and tested with
			// nqn(); other actions resolve it and test it with the ISERROR helper.
			if (context.adrn == (ActionKind)2 || context.adrn == (ActionKind)3)
			{
				FormulaValue2 resolved = ValueConverter2.ResolveChainBrent(arguments[0], context);
				if (!resolved.nqn())
				{
					return resolved;
				}
				// The fallback argument is returned as the node itself, unresolved; the caller
				// resolves it.
				return arguments[1];
			}
			else
			{
				FormulaValue2 value = arguments[0].Resolve(context);
				if (!ValueFactory.aytu(WorksheetFunctionCode.ISERROR, value, context).IsTrue())
				{
					return value;
				}
				return arguments[1];
			}
		case WorksheetFunctionCode.AREAS:
			return ValueFactory.ayua(arguments[0], context);
		case WorksheetFunctionCode.DOLLAR:
		case WorksheetFunctionCode.FIXED:
		case WorksheetFunctionCode.LOG:
		case WorksheetFunctionCode.TRUNC:
		case WorksheetFunctionCode.USDOLLAR:
		case WorksheetFunctionCode.DEC2BIN:
		case WorksheetFunctionCode.DEC2HEX:
		case WorksheetFunctionCode.DEC2OCT:
		case WorksheetFunctionCode.COMPLEX:
		case WorksheetFunctionCode.DELTA:
		case WorksheetFunctionCode.GESTEP:
		case WorksheetFunctionCode.ERF:
		case WorksheetFunctionCode.CEILING_PRECISE:
			return FunctionLibrary.EvaluateMathFunction(this, arguments, context, 2, (ConversionMode)15);
		case WorksheetFunctionCode.ROMAN:
		{
			// ROMAN reads the number first, and any collection error is returned as is.
			double[] numbers = new double[1];
			ErrorValue error = ValueConverter2.CollectNumbers(arguments, context, 0, numbers, (ConversionMode)15);
			if (error != null)
			{
				return error;
			}
			int form = 0;
			if (arguments.Length > 1)
			{
				FormulaValue2 style = arguments[1].Resolve(context);
				// A Boolean second argument selects form 4 when FALSE and keeps 0 when TRUE. A
				// number must lie in 0..4 after truncation, otherwise agsc is returned.
				if (style.Kind() == ValueKind4.Boolean)
				{
					if (!((BoolValue)style).IsTrue())
					{
						form = 4;
					}
				}
				else
				{
					// An error in the form argument is passed through unchanged.
					if (style.nqn())
					{
						return style;
					}
					NumberValue number = style.ResolveWith(context, (ConversionMode)15);
					if (number == null)
					{
						return ErrorValue.agsc;
					}
					form = (int)number.aiuj();
					if (form < 0 || form > 4)
					{
						return ErrorValue.agsc;
					}
				}
			}
			// The value is truncated to int and must lie in 0..3999. Example: 12.9 becomes 12;
			// 4000 gives agsc.
			int value = (int)numbers[0];
			if (value < 0 || value > 3999)
			{
				return ErrorValue.agsc;
			}
			// Zero returns the shared StringValue2.bzhp instance instead of calling the formatter.
			if (value == 0)
			{
				return StringValue2.bzhp;
			}
			return new StringValue2(jug.bvcd(value, form));
		}
		case WorksheetFunctionCode.ADDRESS:
		case WorksheetFunctionCode.CEILING_MATH:
		case WorksheetFunctionCode.FLOOR_MATH:
			return FunctionLibrary.EvaluateMathFunction(this, arguments, context, 3, (ConversionMode)15);
		case WorksheetFunctionCode.PV:
		case WorksheetFunctionCode.FV:
		case WorksheetFunctionCode.NPER:
		case WorksheetFunctionCode.PMT:
		case WorksheetFunctionCode.DDB:
		case WorksheetFunctionCode.DB:
		case WorksheetFunctionCode.BETADIST:
		case WorksheetFunctionCode.BETAINV:
		case WorksheetFunctionCode.BETA_INV:
			return FunctionLibrary.EvaluateMathFunction(this, arguments, context, 5, (ConversionMode)15);
		case WorksheetFunctionCode.RATE:
		case WorksheetFunctionCode.IPMT:
		case WorksheetFunctionCode.PPMT:
		case WorksheetFunctionCode.VDB:
			return FunctionLibrary.EvaluateMathFunction(this, arguments, context, 6, (ConversionMode)15);
		case WorksheetFunctionCode.INDIRECT:
			// context.alwv.abat() is called before INDIRECT, OFFSET, CELL, RAND, NOW and TODAY are
			// evaluated.
			context.alwv.abat();
			return FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
		case WorksheetFunctionCode.HYPERLINK:
			return FunctionLibrary.EvaluateWithFallback(arguments, context);
		case WorksheetFunctionCode.LEFT:
		case WorksheetFunctionCode.RIGHT:
		case WorksheetFunctionCode.LEFTB:
		case WorksheetFunctionCode.RIGHTB:
		case WorksheetFunctionCode.SPECIAL_BASE_ADDINFIRST:
		case WorksheetFunctionCode.HEX2OCT:
		case WorksheetFunctionCode.OCT2BIN:
		case WorksheetFunctionCode.OCT2HEX:
		case WorksheetFunctionCode.BIN2OCT:
		case WorksheetFunctionCode.BIN2HEX:
			return FunctionLibrary.EvaluateTextAndBaseFunction(code, arguments, context, 1, 1, (ConversionMode)15);
		case WorksheetFunctionCode.SEARCH:
		case WorksheetFunctionCode.FIND:
		case WorksheetFunctionCode.FINDB:
		case WorksheetFunctionCode.SEARCHB:
			return FunctionLibrary.EvaluateTextAndBaseFunction(code, arguments, context, 2, 1, (ConversionMode)15);
		case WorksheetFunctionCode.SUBSTITUTE:
			return FunctionLibrary.EvaluateTextAndBaseFunction(code, arguments, context, 3, 1, (ConversionMode)15);
		case WorksheetFunctionCode.TEXTBEFORE:
		case WorksheetFunctionCode.TEXTAFTER:
			return FunctionLibrary.EvaluateTextAndBaseFunction(code, arguments, context, 2, 3, (ConversionMode)15);
		case WorksheetFunctionCode.TEXTSPLIT:
			return FunctionLibrary.EvaluateTextSplit(arguments, context, true);
		case WorksheetFunctionCode.VALUETOTEXT:
			return FunctionLibrary.EvaluateQuotedValue(arguments, context);
		case WorksheetFunctionCode.ARRAYTOTEXT:
			return FunctionLibrary.FormatArrayConstant(arguments, context);
		case WorksheetFunctionCode.PHONETIC:
			return FunctionLibrary.ConcatenateReferenceText(arguments[0], context);
		case WorksheetFunctionCode.REGEXEXTRACT:
		case WorksheetFunctionCode.REGEXTEST:
			return FunctionLibrary.EvaluateRegexFunction(info.uvr(), arguments, context, 2);
		case WorksheetFunctionCode.REGEXREPLACE:
			return FunctionLibrary.EvaluateRegexFunction(info.uvr(), arguments, context, 3);
		case WorksheetFunctionCode.COUPDAYBS:
		case WorksheetFunctionCode.COUPDAYS:
		case WorksheetFunctionCode.COUPDAYSNC:
		case WorksheetFunctionCode.COUPNCD:
		case WorksheetFunctionCode.COUPNUM:
		case WorksheetFunctionCode.COUPPCD:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 2, 2, (ConversionMode)15);
		case WorksheetFunctionCode.INTRATE:
		case WorksheetFunctionCode.RECEIVED:
		case WorksheetFunctionCode.DISC:
		case WorksheetFunctionCode.PRICEDISC:
		case WorksheetFunctionCode.YIELDDISC:
		case WorksheetFunctionCode.ACCRINTM:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 2, 3, (ConversionMode)15);
		case WorksheetFunctionCode.DURATION:
		case WorksheetFunctionCode.MDURATION:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 2, 4, (ConversionMode)15);
		case WorksheetFunctionCode.PRICE:
		case WorksheetFunctionCode.YIELD:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 2, 5, (ConversionMode)15);
		case WorksheetFunctionCode.PRICEMAT:
		case WorksheetFunctionCode.YIELDMAT:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 3, 3, (ConversionMode)15);
		case WorksheetFunctionCode.ACCRINT:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 3, 4, (ConversionMode)15);
		case WorksheetFunctionCode.ODDLPRICE:
		case WorksheetFunctionCode.ODDLYIELD:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 3, 5, (ConversionMode)15);
		case WorksheetFunctionCode.ODDFPRICE:
		case WorksheetFunctionCode.ODDFYIELD:
			return FunctionLibrary.EvaluateSecuritiesFunction(code, arguments, context, 4, 5, (ConversionMode)15);
		case WorksheetFunctionCode.BETA_DIST:
			return FunctionLibrary.EvaluateBetaDistribution(code, arguments, context, 3, 1, (ConversionMode)15);
		case WorksheetFunctionCode.AMORDEGRC:
		case WorksheetFunctionCode.AMORLINC:
			return FunctionLibrary.EvaluateAmortization(code, arguments, context, 1, 2, 4, (ConversionMode)15);
		case WorksheetFunctionCode.OFFSET:
			context.alwv.abat();
			return FunctionLibrary.EvaluateOffset(resultClass, arguments, context);
		case WorksheetFunctionCode.INDEX:
			return FunctionLibrary.EvaluateIndex(resultClass, arguments, context);
		case WorksheetFunctionCode.ROW:
			return FunctionLibrary.EvaluateRowOrColumn(arguments, context, true);
		case WorksheetFunctionCode.COLUMN:
			return FunctionLibrary.EvaluateRowOrColumn(arguments, context, false);
		case WorksheetFunctionCode.IF:
			return FunctionLibrary.EvaluateIf(arguments, context);
		case WorksheetFunctionCode.CELL:
			context.alwv.abat();
			return FunctionLibrary.EvaluateCellInfo(arguments, context);
		case WorksheetFunctionCode.NUMBERVALUE:
			return FunctionLibrary.ParseNumberOrDate(arguments, context);
		case WorksheetFunctionCode.IMSUM:
		case WorksheetFunctionCode.IMPRODUCT:
			return FormulaFunctions.bqlc(new idu(code, context.alwv.aayj.xoy().wgm()), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.AND:
			// Each aggregate gets a fresh accumulator object, and bqlc is given the argument index
			// range [0, arguments.Length).
			return FormulaFunctions.bqlc(new DirtyStateTracker(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.OR:
			return FormulaFunctions.bqlc(new FlagState(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.XOR:
			return FormulaFunctions.bqlc(new ToggleTracker(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.COUNT:
			return FormulaFunctions.bqlc(new RangeFilter(false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.COUNTA:
			return FormulaFunctions.bqlc(new RangeFilter(true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.AVERAGE:
			return FormulaFunctions.bqlc(new MeanAccumulator(false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.AVERAGEA:
			return FormulaFunctions.bqlc(new MeanAccumulator(true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.SUM:
			return FormulaFunctions.bqlc(new SumAggregator(false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.PERCENTOF:
		{
			// PERCENTOF sums its first argument alone (range [0, 1)); a non-number sum gives agsa.
			IContentMutator sum = new SumAggregator(false);
			FormulaValue2 part = FormulaFunctions.bqlc(sum, arguments, context, 0, 1);
			if (!part.nqm())
			{
				return ErrorValue.agsa;
			}
			// When the second argument is already a number node, it is the divisor directly. The
			// shared NumberValue.aiuh instance is compared by reference and returns the part
			// unchanged. Example: a part of 5 and a divisor node of 10 give 0.5.
			if (arguments[1].nqm())
			{
				if (arguments[1] != NumberValue.aiuh)
				{
					return new NumberValue(((NumberValue)part).aiuj() / ((NumberValue)arguments[1]).aiuj());
				}
				return part;
			}
			// Otherwise the same accumulator is reset with Resize(1, 1) and reused to sum the
			// second argument alone (range [1, 2)) as the total.
			sum.Resize(1, 1);
			FormulaValue2 total = FormulaFunctions.bqlc(sum, arguments, context, 1, 2);
			if (!total.nqm())
			{
				return ErrorValue.agsa;
			}
			return new NumberValue(((NumberValue)part).aiuj() / ((NumberValue)total).aiuj());
		}
		case WorksheetFunctionCode.SUMSQ:
			return FormulaFunctions.bqlc(new SumOfSquaresAccumulator(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.PRODUCT:
			return FormulaFunctions.bqlc(new ScalarAccumulator(false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MAX:
			return FormulaFunctions.bqlc(new MaxAggregator(false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MIN:
			return FormulaFunctions.bqlc(new MinimumValueTracker(false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MAXA:
			return FormulaFunctions.bqlc(new MaxAggregator(true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MINA:
			return FormulaFunctions.bqlc(new MinimumValueTracker(true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.GEOMEAN:
			return FormulaFunctions.bqlc(new GeometricMeanAccumulator(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.HARMEAN:
			return FormulaFunctions.bqlc(new hm(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.GCD:
			return FormulaFunctions.bqlc(new byt(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MULTINOMIAL:
			return FormulaFunctions.bqlc(new FactorialAccumulator(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.LCM:
			return FormulaFunctions.bqlc(new gea(), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.STDEV:
		case WorksheetFunctionCode.STDEVP:
		case WorksheetFunctionCode.MEDIAN:
		case WorksheetFunctionCode.AVEDEV:
		case WorksheetFunctionCode.DEVSQ:
		case WorksheetFunctionCode.KURT:
		case WorksheetFunctionCode.SKEW:
		case WorksheetFunctionCode.STDEVPA:
		case WorksheetFunctionCode.STDEVA:
		case WorksheetFunctionCode.STDEV_P:
		case WorksheetFunctionCode.STDEV_S:
			return FormulaFunctions.bqlc(new dpu(code, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MODE:
		case WorksheetFunctionCode.MODE_SNGL:
			return FormulaFunctions.bqlc(new cvi(false, 1), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.MODE_MULT:
			// MODE_MULT asks context.alwr.cblr() for its count only when context.alwj is set,
			// otherwise 1.
			return FormulaFunctions.bqlc(new cvi(false, context.alwj ? context.alwr.cblr() : 1), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.VAR:
		case WorksheetFunctionCode.VAR_S:
			return FormulaFunctions.bqlc(new glo(false, false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.VARA:
			return FormulaFunctions.bqlc(new glo(false, true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.VARP:
		case WorksheetFunctionCode.VAR_P:
			return FormulaFunctions.bqlc(new glo(true, false, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.VARPA:
			return FormulaFunctions.bqlc(new glo(true, true, false), arguments, context, 0, arguments.Length);
		case WorksheetFunctionCode.SUBTOTAL:
			return FormulaFunctions.EvaluateSubtotal(arguments, context);
		case WorksheetFunctionCode.NPV:
			return FormulaFunctions.EvaluateWithSeed(arguments, context);
		case WorksheetFunctionCode.SUMPRODUCT:
			return FormulaFunctions.bqlc(arguments, context);
		case WorksheetFunctionCode.CONCATENATE:
		case WorksheetFunctionCode._LONGTEXT:
			return FormulaFunctions.ConcatenateText(arguments, context);
		case WorksheetFunctionCode.CONCAT:
			return FormulaFunctions.ConcatenateAll(arguments, context);
		case WorksheetFunctionCode.TEXTJOIN:
			return FormulaFunctions.TextJoin(arguments, context);
		case WorksheetFunctionCode.IFS:
			return FormulaFunctions.EvaluateSwitch(arguments, context);
		case WorksheetFunctionCode.SWITCH:
			return FormulaFunctions.EvaluateSwitchDefault(arguments, context);
		case WorksheetFunctionCode.LOOKUP:
			return RangeFunctions.ApproximateMatch(arguments, context);
		case WorksheetFunctionCode.HLOOKUP:
			return RangeFunctions.LookupValue(arguments, context, false);
		case WorksheetFunctionCode.VLOOKUP:
			return RangeFunctions.LookupValue(arguments, context, true);
		case WorksheetFunctionCode.XLOOKUP:
			// XLOOKUP is told whether this call's resultClass is kind 32.
			return RangeFunctions.OffsetLookup(arguments, context, resultClass == (ValueKind6)32);
		case WorksheetFunctionCode.MATCH:
			return RangeFunctions.MatchPosition(arguments, context);
		case WorksheetFunctionCode.XMATCH:
			return RangeFunctions.MatchRange(arguments, context);
		case WorksheetFunctionCode.ZTEST:
		case WorksheetFunctionCode.LARGE:
		case WorksheetFunctionCode.SMALL:
		case WorksheetFunctionCode.QUARTILE:
		case WorksheetFunctionCode.PERCENTILE:
		case WorksheetFunctionCode.TRIMMEAN:
		case WorksheetFunctionCode.PERCENTILE_INC:
		case WorksheetFunctionCode.PERCENTILE_EXC:
		case WorksheetFunctionCode.QUARTILE_INC:
		case WorksheetFunctionCode.QUARTILE_EXC:
		case WorksheetFunctionCode.Z_TEST:
			return WorksheetFunctions.EvaluateRankStatistic(this, arguments, context, (ConversionMode)15);
		case WorksheetFunctionCode.PERCENTRANK:
		case WorksheetFunctionCode.PERCENTRANK_INC:
		case WorksheetFunctionCode.PERCENTRANK_EXC:
			return WorksheetFunctions.EvaluateRankStatistic(this, arguments, context, (ConversionMode)3);
		case WorksheetFunctionCode.MIRR:
		case WorksheetFunctionCode.IRR:
			return WorksheetFunctions.EvaluateRankStatistic(this, arguments, context, (ConversionMode)0);
		case WorksheetFunctionCode.LINEST:
		case WorksheetFunctionCode.LOGEST:
		case WorksheetFunctionCode.SUMXMY2:
		case WorksheetFunctionCode.SUMX2MY2:
		case WorksheetFunctionCode.SUMX2PY2:
		case WorksheetFunctionCode.CHITEST:
		case WorksheetFunctionCode.CORREL:
		case WorksheetFunctionCode.COVAR:
		case WorksheetFunctionCode.INTERCEPT:
		case WorksheetFunctionCode.PEARSON:
		case WorksheetFunctionCode.RSQ:
		case WorksheetFunctionCode.STEYX:
		case WorksheetFunctionCode.SLOPE:
		case WorksheetFunctionCode.CHISQ_TEST:
		case WorksheetFunctionCode.COVARIANCE_P:
		case WorksheetFunctionCode.COVARIANCE_S:
			return WorksheetFunctions.EvaluateRegression(code, arguments, context, 0, 2);
		case WorksheetFunctionCode.FORECAST:
		case WorksheetFunctionCode.FORECAST_LINEAR:
			return WorksheetFunctions.EvaluateRegression(code, arguments, context, 1, 2);
		case WorksheetFunctionCode.TREND:
			return WorksheetFunctions.EvaluateTTest(arguments, context, false, false);
		case WorksheetFunctionCode.GROWTH:
			return WorksheetFunctions.EvaluateTTest(arguments, context, true, false);
		case WorksheetFunctionCode.RANK:
		case WorksheetFunctionCode.RANK_AVG:
		case WorksheetFunctionCode.RANK_EQ:
		{
			GraphicStyleFlags options = new GraphicStyleFlags();
			options.SetStyle((ConversionMode)0);
			options.SetBorder(true, null);
			options.SetLocked(true);
			return WorksheetFunctions.EvaluateRank(code, arguments, context, 1, options);
		}
		case WorksheetFunctionCode.MINVERSE:
			return WorksheetFunctions.EvaluateMatrixDeterminant(false, arguments, context);
		case WorksheetFunctionCode.MDETERM:
			return WorksheetFunctions.EvaluateMatrixDeterminant(true, arguments, context);
		case WorksheetFunctionCode.MMULT:
			return WorksheetFunctions.EvaluateMatrixMultiply(arguments, context);
		case WorksheetFunctionCode.FREQUENCY:
			return WorksheetFunctions.EvaluateFrequency(arguments, context);
		case WorksheetFunctionCode.SERIESSUM:
			return WorksheetFunctions.EvaluateSeriesSum(arguments, context);
		case WorksheetFunctionCode.FVSCHEDULE:
			return WorksheetFunctions.EvaluateFutureValueSchedule(arguments, context);
		case WorksheetFunctionCode.PROB:
			return WorksheetFunctions.EvaluateTrendFit(arguments, context);
		case WorksheetFunctionCode.TRANSPOSE:
			return WorksheetFunctions.EvaluateTranspose(arguments, context);
		case WorksheetFunctionCode.SUMIF:
		case WorksheetFunctionCode.AVERAGEIF:
			return WorksheetFunctions.EvaluateConditionalAggregate(code, arguments, context);
		case WorksheetFunctionCode.COUNTIF:
			return WorksheetFunctions.EvaluateCriteriaPair(this, arguments[0], arguments[1], context);
		case WorksheetFunctionCode.COUNTBLANK:
			return WorksheetFunctions.EvaluateCountBlank(arguments[0], context);
		case WorksheetFunctionCode.SUMIFS:
			return WorksheetFunctions.EvaluateConditionalReduction(this, arguments, context, new SumAggregator(false));
		case WorksheetFunctionCode.AVERAGEIFS:
			return WorksheetFunctions.EvaluateConditionalReduction(this, arguments, context, new MeanAccumulator(false, false));
		case WorksheetFunctionCode.MAXIFS:
			return WorksheetFunctions.EvaluateConditionalReduction(this, arguments, context, new MaxAggregator(false, false));
		case WorksheetFunctionCode.MINIFS:
			return WorksheetFunctions.EvaluateConditionalReduction(this, arguments, context, new MinimumValueTracker(false, false));
		case WorksheetFunctionCode.COUNTIFS:
			return WorksheetFunctions.EvaluateMultiCriteria(this, arguments, context);
		case WorksheetFunctionCode.TTEST:
		case WorksheetFunctionCode.T_TEST:
			return WorksheetFunctions.EvaluateDistributionTail(arguments, context);
		case WorksheetFunctionCode.XNPV:
			return WorksheetFunctions.EvaluateXnpv(arguments, context);
		case WorksheetFunctionCode.XIRR:
			return WorksheetFunctions.EvaluateSmoothedSeries(arguments, context);
		case WorksheetFunctionCode.UNIQUE:
			return WorksheetFunctions.EvaluateMatrixFill(arguments, context);
		case WorksheetFunctionCode.CHOOSEROWS:
			return WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
		case WorksheetFunctionCode.CHOOSECOLS:
			return WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
		case WorksheetFunctionCode.TOROW:
			return WorksheetFunctions.EvaluateChooseRows(arguments, context, true);
		case WorksheetFunctionCode.TOCOL:
			return WorksheetFunctions.EvaluateChooseRows(arguments, context, false);
		case WorksheetFunctionCode.HSTACK:
			return WorksheetFunctions.EvaluateStackArrays(arguments, context, true);
		case WorksheetFunctionCode.VSTACK:
			return WorksheetFunctions.EvaluateStackArrays(arguments, context, false);
		case WorksheetFunctionCode.DROP:
			return WorksheetFunctions.EvaluateSubrangeReference(arguments, context);
		case WorksheetFunctionCode.SPECIAL_BASE_XLWS:
			return IndexingOps.IndexWithArguments(arguments, context);
		case WorksheetFunctionCode.SORT:
			return ArrayFormulaFunctions.EvaluateArrayFormula(arguments, context);
		case WorksheetFunctionCode.SORTBY:
			return ArrayFormulaFunctions.EvaluateRangePair(arguments, context);
		case WorksheetFunctionCode.GROUPBY:
			return IndexingOps.IndexWithAxes(arguments, context);
		case WorksheetFunctionCode.PIVOTBY:
			return IndexingOps.amor(arguments, context);
		case WorksheetFunctionCode.DCOUNT:
		case WorksheetFunctionCode.DSUM:
		case WorksheetFunctionCode.DAVERAGE:
		case WorksheetFunctionCode.DMIN:
		case WorksheetFunctionCode.DMAX:
		case WorksheetFunctionCode.DSTDEV:
		case WorksheetFunctionCode.DVAR:
		case WorksheetFunctionCode.DPRODUCT:
		case WorksheetFunctionCode.DSTDEVP:
		case WorksheetFunctionCode.DVARP:
		case WorksheetFunctionCode.DCOUNTA:
		case WorksheetFunctionCode.DGET:
			return bvl.ComputeDatabaseFunction(code, arguments, context);
		// TRUE and FALSE return shared instances, so callers may compare them by reference.
		case WorksheetFunctionCode.TRUE:
			return BoolValue.TrueInstance;
		case WorksheetFunctionCode.FALSE:
			return BoolValue.FalseInstance;
		case WorksheetFunctionCode.RAND:
			context.alwv.abat();
			// RAND draws from the shared generator CellsHelper.cbos.
			return new NumberValue(CellsHelper.cbos.NextDouble());
		case WorksheetFunctionCode.PI:
			return new NumberValue(3.141592653589793);
		case WorksheetFunctionCode.NA:
			return ErrorValue.agrx;
		case WorksheetFunctionCode.NOW:
			context.alwv.abat();
			// The current time or date is passed through context.alww to become a formula value.
			return context.alww(DateTime.Now);
		case WorksheetFunctionCode.TODAY:
			context.alwv.abat();
			return context.alww(DateTime.Today);
		case WorksheetFunctionCode.DAY:
		case WorksheetFunctionCode.MONTH:
		case WorksheetFunctionCode.YEAR:
		case WorksheetFunctionCode.HOUR:
		case WorksheetFunctionCode.MINUTE:
		case WorksheetFunctionCode.SECOND:
			return DateFunctions.ExtractDatePart(code, arguments, context);
		case WorksheetFunctionCode.EDATE:
		case WorksheetFunctionCode.EOMONTH:
		case WorksheetFunctionCode.WEEKNUM:
		case WorksheetFunctionCode.ISOWEEKNUM:
			return DateFunctions.EvaluateCalendarFunction(code, arguments, context, 1, (ConversionMode)13);
		case WorksheetFunctionCode.WEEKDAY:
			return DateFunctions.EvaluateCalendarFunction(code, arguments, context, 1, (ConversionMode)15);
		case WorksheetFunctionCode.DAYS360:
			return DateFunctions.Days360(arguments, context);
		case WorksheetFunctionCode.DATEDIF:
			return DateFunctions.DateDifference(arguments, context);
		case WorksheetFunctionCode.WORKDAY:
			return DateFunctions.WorkDay(arguments, context);
		case WorksheetFunctionCode.NETWORKDAYS:
			return DateFunctions.NetworkDays(arguments, context);
		case WorksheetFunctionCode.YEARFRAC:
			return DateFunctions.YearFraction(arguments, context);
		case WorksheetFunctionCode.GETPIVOTDATA:
			return FormulaFunctions.EvaluateSheetFunction(arguments, context);
		case WorksheetFunctionCode.NETWORKDAYS_INTL:
			return DateFunctions.NetworkDaysIntl(arguments, context);
		case WorksheetFunctionCode.WORKDAY_INTL:
			return DateFunctions.WorkDayIntl(arguments, context);
		case WorksheetFunctionCode.SPECIAL_BASE_XLFN:
			return DateFunctions.DifferenceInDays(arguments, context);
		case WorksheetFunctionCode.CONVERT:
		{
			// CONVERT collects one number from argument 0, then two strings starting at argument
			// 1. The first collection error found is returned.
			double[] numbers = new double[1];
			ErrorValue error = ValueConverter2.CollectNumbers(arguments, context, 0, numbers, (ConversionMode)15);
			if (error != null)
			{
				return error;
			}
			string[] units = new string[2];
			error = ValueConverter2.CollectStrings(arguments, context, 1, units);
			if (error != null)
			{
				return error;
			}
			return SpecialFunctions2.ConvertUnits(numbers[0], units[0], units[1]);
		}
		case WorksheetFunctionCode.IFNA:
		{
			FormulaValue2 value = arguments[0].Resolve(context);
			// Only the exact ErrorValue.agrx instance counts as the error here; the fallback
			// argument is returned unresolved.
			if (value == ErrorValue.agrx)
			{
				return arguments[1];
			}
			return value;
		}
		case WorksheetFunctionCode.BITAND:
			return ValueFactory.aytv(WorksheetFunctionCode.BITAND, arguments, context);
		case WorksheetFunctionCode.BITOR:
			return ValueFactory.aytv(WorksheetFunctionCode.BITOR, arguments, context);
		case WorksheetFunctionCode.BITXOR:
			return ValueFactory.aytv(WorksheetFunctionCode.BITXOR, arguments, context);
		case WorksheetFunctionCode.BITLSHIFT:
			return ValueFactory.aytt(arguments, context, true);
		case WorksheetFunctionCode.BITRSHIFT:
			return ValueFactory.aytt(arguments, context, false);
		case WorksheetFunctionCode.AGGREGATE:
			return FormulaFunctions.EvaluateStatisticFunction(arguments, context);
		case WorksheetFunctionCode.SHEET:
		{
			// SHEET with no argument returns the current sheet index alwt plus 1.
			if (arguments == null || arguments.Length < 1)
			{
				return ValueConverter2.ToNumberFromInt(context.alwt + 1);
			}
			// A reference argument yields the sheet index of its area, taken from wsv. A null area
			// means the current sheet.
			FormulaValue2 reference = ValueConverter2.ResolveReferenceChain(arguments[0], context);
			if (reference.IsCellReference())
			{
				ArrayCellInfo sheets = ((ReferenceExpression)reference).GetArea().wsv((EvalContext2)context);
				if (sheets == null)
				{
					return ValueConverter2.ToNumberFromInt(context.alwt + 1);
				}
				// abau on the area's bfth decides whether the reference is usable; otherwise agrx
				// is returned.
				if (!context.alwv.abau((int)sheets.bfth))
				{
					return ErrorValue.agrx;
				}
				return ValueConverter2.ToNumberFromInt(sheets.bfti + 1);
			}
			if (reference.nqn())
			{
				return reference;
			}
			// A non-reference, non-error argument is treated as a sheet name and looked up in the
			// worksheet collection; a missing name gives agrx.
			Worksheet worksheet = context.alwv.aayh[arguments[0].GetText(context).bzic()];
			if (worksheet == null)
			{
				return ErrorValue.agrx;
			}
			return ValueConverter2.ToNumberFromInt(worksheet.Index + 1);
		}
		case WorksheetFunctionCode.SHEETS:
		{
			// SHEETS with no argument returns the worksheet count.
			if (arguments == null || arguments.Length < 1)
			{
				return ValueConverter2.ToNumberFromInt(context.alwv.aayh.Count);
			}
			FormulaValue2 reference = ValueConverter2.ResolveReferenceChain(arguments[0], context);
			if (reference.IsCellReference())
			{
				ArrayCellInfo sheets = ((ReferenceExpression)reference).GetArea().wsv((EvalContext2)context);
				if (sheets == null)
				{
					return NumberValue.aiuh;
				}
				if (!context.alwv.abau((int)sheets.bfth))
				{
					return ErrorValue.agrx;
				}
				// The count spans bfti to bftj inclusive. Example: bfti 1 and bftj 3 give 3.
				return ValueConverter2.ToNumberFromInt(sheets.bftj - sheets.bfti + 1);
			}
			if (reference.nqn())
			{
				return reference;
			}
			// Numbers give agrx; any other non-reference, non-error value gives agsc.
			if (reference.nqm())
			{
				return ErrorValue.agrx;
			}
			return ErrorValue.agsc;
		}
		case WorksheetFunctionCode.SEQUENCE:
			return FunctionLibrary.EvaluateSequence(arguments, context);
		case WorksheetFunctionCode.RANDARRAY:
			return FunctionLibrary.EvaluateRandomArray(arguments, context);
		case WorksheetFunctionCode.ISOMITTED:
			return BoolValue.Of(arguments[0].uzr());
		case WorksheetFunctionCode.TAKE:
			return FunctionLibrary.EvaluateTakeArray(arguments, context);
		case WorksheetFunctionCode.SINGLE:
		{
			// Outside alwj mode, SINGLE is just its argument resolved.
			if (!context.alwj)
			{
				return arguments[0].Resolve(context);
			}
			FormulaValue2 value = ValueConverter2.ResolveReferenceChain(arguments[0], context);
			if (!value.IsCellReference())
			{
				return value.Resolve(context);
			}
			// alwj is cleared while the reference is resolved and set back to true afterwards;
			// that is the value it had on entry.
			context.alwj = false;
			// A reference of class 96 is switched to kind 64 for resolution and then marked as
			// error-producing through MarkError.
			if (value.ResultClass() == (ValueKind6)96)
			{
				((ReferenceExpression)value).SetKind((ValueKind6)64);
				FormulaValue2 resolved = value.Resolve(context);
				value.MarkError();
				value = resolved;
			}
			else
			{
				value = value.Resolve(context);
			}
			context.alwj = true;
			return value;
		}
		case WorksheetFunctionCode.ANCHORARRAY:
			return ValueFactory.ayub(arguments[0], context);
		case WorksheetFunctionCode.LET:
		{
			// LET needs an odd argument count: name/value pairs plus a body. An even count returns
			// agsc.
			if (arguments.Length % 2 == 0)
			{
				return ErrorValue.agsc;
			}
			// Pairs are walked from the last one backwards. arguments[i - 1] must be a local
			// binding name and arguments[i] is its value. Example: LET(x,1,y,x+1,y*2) has 5
			// arguments; i = 3 binds y to x+1, then i = 1 binds x to 1.
			for (int i = arguments.Length - 2; i > 0; i -= 2)
			{
				NameRecord2 binding = FunctionRewriter.GetLocalBinding(arguments[i - 1]);
				if (binding == null)
				{
					return ErrorValue.agsc;
				}
				FormulaValue2 value = arguments[i];
				// The value node gets a cache with flag 2, and the node itself, not its value, is
				// stored in the binding, so it is computed when the body reads it.
				value.PrepareCache(2);
				binding.alze = value;
			}
			// The body is resolved only after every binding is in place.
			return arguments[arguments.Length - 1].Resolve(context);
		}
		case WorksheetFunctionCode.MAKEARRAY:
			return FunctionRewriter.BuildPairwiseFunction(arguments[0], arguments[1], arguments[2], context);
		case WorksheetFunctionCode.EXPAND:
		{
			// EXPAND resolves its source under kind 64. An error from EvaluateExpandArray is
			// returned as it stands.
			Cursor2 source = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			FormulaValue2 result = FunctionLibrary.EvaluateExpandArray(source, arguments, context);
			if (result.nqn())
			{
				return result;
			}
			// On success only the source's first element is returned, and the source cursor is
			// marked reversed.
			result = source.GetElement(0, 0);
			((ArgumentBase)source).IsReversed(true);
			return result;
		}
		case WorksheetFunctionCode.MAP:
			// These build their cursor with mode 0 and return the first element resolved.
			return FunctionRewriter.BuildSequenceFunction(context, 0, this).GetElement(0, 0).Resolve(context);
		case WorksheetFunctionCode.BYROW:
			return FunctionRewriter.BuildSearchFunction(context, 0, true, this).GetElement(0, 0).Resolve(context);
		case WorksheetFunctionCode.BYCOL:
			return FunctionRewriter.BuildSearchFunction(context, 0, false, this).GetElement(0, 0).Resolve(context);
		case WorksheetFunctionCode.WRAPROWS:
			return FunctionLibrary.EvaluateArrayIndexSlice(arguments, context, false);
		case WorksheetFunctionCode.WRAPCOLS:
			return FunctionLibrary.EvaluateArrayIndexSlice(arguments, context, true);
		case WorksheetFunctionCode.SCAN:
		{
			// SCAN's last argument must be a lambda call matching the argument count; otherwise
			// agsc is returned. agse is returned when the initial value cannot be found.
			FormulaFunction lambda = FunctionRewriter.FindLambdaCall(arguments[arguments.Length - 1], arguments.Length, context);
			if (lambda == null)
			{
				return ErrorValue.agsc;
			}
			FormulaValue2 initial = FunctionRewriter.ResolveLambdaTarget(context, arguments[0]);
			if (initial == null)
			{
				return ErrorValue.agse;
			}
			initial = initial.Resolve(context);
			// An initial value reporting uzr() skips the lambda, and the array argument is
			// returned resolved with a fresh size pair.
			if (initial.uzr())
			{
				return arguments[1].ResolveWithSize(new int[2], context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			}
			((NameReferenceExpression)lambda.arguments[0]).GetNameInfo().alze = initial;
			((NameReferenceExpression)lambda.arguments[1]).GetNameInfo().alze = arguments[1].ResolveWithSize(new int[2], context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			// lambda.arguments[0] and [1] are the parameter names, bound above to the initial
			// value and to the array; [2] is the body evaluated with those bindings.
			return lambda.arguments[2].Resolve(context);
		}
		case WorksheetFunctionCode.REDUCE:
			return FunctionRewriter.BuildAggregateFunction(this, context);
		case WorksheetFunctionCode.STOCKHISTORY:
		{
			// Without abam(), or when the engine processes built-in functions itself, STOCKHISTORY
			// gives agry. When cbjm.bjrl is set, a log line with the function name is written
			// first.
			if (!context.alwv.abam() || context.alwv.aazm.cbjc.ProcessBuiltInFunctions)
			{
				if (context.alwv.aazm.cbjm.bjrl)
				{
					StringBuilder stringBuilder = new StringBuilder("[STOCK HISTORY]");
					stringBuilder.Append(info.uvq()).Append(']');
					context.adsb(stringBuilder);
					context.alww(stringBuilder.ToString());
				}
				return ErrorValue.agry;
			}
			FormulaValue2[] parameters;
			// More than five arguments use an array of the same length. Otherwise seven slots are
			// made, with slots 5 and 6 defaulting to aiug and aiuh.
			if (arguments.Length > 5)
			{
				parameters = new FormulaValue2[arguments.Length];
			}
			else
			{
				parameters = new FormulaValue2[7];
				parameters[5] = NumberValue.aiug;
				parameters[6] = NumberValue.aiuh;
			}
			// Slots 3 and 4 always start from aiug and aiuh and are replaced only by options
			// actually supplied.
			parameters[3] = NumberValue.aiug;
			parameters[4] = NumberValue.aiuh;
			// The stock argument must resolve to text. An error is passed through, and a missing
			// text gives agsc.
			FormulaValue2 stock = arguments[0].Resolve(context);
			if (stock.nqn())
			{
				return stock;
			}
			stock = stock.GetText(context);
			if (stock == null)
			{
				return ErrorValue.agsc;
			}
			parameters[0] = stock;
			// Two dates are read when there are more than two arguments, otherwise one.
			DateTime[] dates = new DateTime[(arguments.Length > 2) ? 2 : 1];
			ErrorValue error = ValueConverter2.CollectDates(arguments, context, 1, dates, (ConversionMode)15);
			if (error != null)
			{
				return error;
			}
			// Dates are stored as numbers through context.alxd. A missing end date copies the
			// start date into slot 2.
			parameters[1] = ValueConverter2.ToNumberFromDouble(context.alxd(dates[0]));
			if (dates.Length > 1)
			{
				parameters[2] = ValueConverter2.ToNumberFromDouble(context.alxd(dates[1]));
				if (arguments.Length > 3)
				{
					// Options start at argument 3. The first two must lie in 0..2 after
					// truncation, and each further option i goes to slot i + 3. Example: seven
					// arguments give four options, and options[2] and options[3] land in slots 5
					// and 6.
					double[] options = new double[arguments.Length - 3];
					error = ValueConverter2.CollectNumbers(arguments, context, 3, options, (ConversionMode)15);
					if (error != null)
					{
						return error;
					}
					int option = (int)options[0];
					if (option < 0 || option > 2)
					{
						return ErrorValue.agsc;
					}
					parameters[3] = ValueConverter2.ToNumberFromInt(option);
					if (options.Length > 1)
					{
						option = (int)options[1];
						if (option < 0 || option > 2)
						{
							return ErrorValue.agsc;
						}
						parameters[4] = ValueConverter2.ToNumberFromInt(option);
						if (options.Length > 2)
						{
							for (int i = 2; i < options.Length; i++)
							{
								parameters[i + 3] = ValueConverter2.ToNumberFromDouble(options[i]);
							}
						}
					}
				}
			}
			else
			{
				parameters[2] = parameters[1];
			}
			// A new call of the same function over the normalised parameters is what the engine
			// receives.
			FormulaFunction request = new FormulaFunction(resultClass, info, parameters);
			Aspose.Cells.CalculationData calculationData = new Aspose.Cells.CalculationData(context, request);
			context.alwv.aazm.cbjc.cbfy = false;
			context.alwv.aazm.cbjc.Calculate(calculationData);
			if (context.alwv.aazm.cbjc.cbfy)
			{
				throw new bym();
			}
			// The engine's answer comes from cbiz, or from cbiy when cbix is set; otherwise agry.
			if (calculationData.cbiz != null)
			{
				return calculationData.cbiz;
			}
			if (calculationData.cbix)
			{
				calculationData.cbiz = ValueConverter2.WrapArrayOrValue(calculationData.cbiy, context);
				return calculationData.cbiz;
			}
			return ErrorValue.agry;
		}
		case WorksheetFunctionCode.EVALUATE:
		{
			// EVALUATE parses its text argument as a formula. Empty text, a failed parse and a
			// failed reduction each return agsc.
			string text = arguments[0].GetText(context).bzic();
			if (text.Length < 1)
			{
				return ErrorValue.agsc;
			}
			char[] chars = text.ToCharArray();
			// The parser is tied to the context before parsing, and the finally block disposes it
			// on every exit, including exceptions.
			FormulaParser3 parser = new FormulaParser3(context.alwv.aayg, (CellFlags2)3, true);
			try
			{
				parser.adsm((EvalContext2)context);
				Token2 token = parser.ParseCharsToToken(chars, 0, chars.Length);
				if (token == null)
				{
					return ErrorValue.agsc;
				}
				FormulaValue2 result = token.ReduceTo(chars, parser);
				if (result == null)
				{
					return ErrorValue.agsc;
				}
				return result;
			}
			finally
			{
				parser.Dispose();
			}
		}
		default:
		{
			// Unknown codes are first looked up as workbook names; only a name whose cfyr state
			// bits equal 3145728 is expanded.
			Name name = context.alwv.aayh.cjcq[info.uvq()];
			if (name != null && name.cfyr.GetStateBits() == 3145728)
			{
				FormulaValue2 target = name.cfyr.alze;
				if (target == null)
				{
					// Without a stored expression in alze, the name is calculated through a
					// NameReferenceExpression.
					target = new NameReferenceExpression(resultClass, name, -1).Calculate(context);
				}
				if (target.Kind() != ValueKind4.Function)
				{
					return target;
				}
				// The definition stored in cfyr.alze is cloned with flags 0 before tqz combines it
				// with this call's arguments, so tqz receives a copy.
				if (target == name.cfyr.alze)
				{
					target = (FormulaFunction)target.Clone(0);
				}
				return FormulaParser.tqz(context, (FormulaFunction)target, arguments);
			}
			// When abam() is set and the engine does not process built-in functions, the engine is
			// asked. Only a value from cbiz or cbiy ends the call.
			if (context.alwv.abam() && !context.alwv.aazm.cbjc.ProcessBuiltInFunctions)
			{
				Aspose.Cells.CalculationData calculationData = new Aspose.Cells.CalculationData(context, this);
				if (cache != null && cache.sof != null)
				{
					calculationData.cbiz = cache.sof;
				}
				context.alwv.aazm.cbjc.cbfy = false;
				context.alwv.aazm.cbjc.Calculate(calculationData);
				if (context.alwv.aazm.cbjc.cbfy)
				{
					throw new bym();
				}
				if (calculationData.cbiz != null)
				{
					return calculationData.cbiz;
				}
				if (calculationData.cbix)
				{
					calculationData.cbiz = ValueConverter2.WrapArrayOrValue(calculationData.cbiy, context);
					return calculationData.cbiz;
				}
			}
			// Every remaining case gives agry, after logging the name when cbjm.bjrl is set.
			if (context.alwv.aazm.cbjm.bjrl)
			{
				StringBuilder stringBuilder = new StringBuilder("[STOCK HISTORY]");
				stringBuilder.Append(info.uvq()).Append(']');
				context.adsb(stringBuilder);
				context.alww(stringBuilder.ToString());
			}
			return ErrorValue.agry;
		}
		}
	}

	/// <summary>
	/// Computes the call now if it has no arguments or if every argument is a numeric result.
	/// Otherwise returns the node itself for later evaluation.
	/// </summary>
	public override FormulaValue2 Simplify(EvalContext3 context)
	{
		if (arguments == null || arguments.Length < 1)
		{
			return Calculate(context);
		}
		if (info.uvr() == WorksheetFunctionCode.LAMBDA)
		{
			return this;
		}
		int mode = ArrayFormulaHelpers.bqoc((ValueKind6)64);
		// Arguments expected as kind 96 are skipped. Any other argument that is not a numeric
		// result under kind 64 stops simplification. LAMBDA is never simplified.
		for (int i = arguments.Length - 1; i > -1; i--)
		{
			if (info.uvs().Peek(i) != (ValueKind6)96 && !arguments[i].IsNumericResult(context, mode))
			{
				return this;
			}
		}
		return Calculate(context);
	}

	[SpecialName]
	public override bool IsLiteral()
	{
		return false;
	}

	[SpecialName]
	public override bool IsDeferred()
	{
		return true;
	}

	/// <summary>
	/// Returns a value when the call must be answered outside the built-in logic, otherwise null.
	/// USER_DEFINED always returns a value; other functions do so only when aban() is set and the
	/// engine supplies an array value.
	/// </summary>
	private FormulaValue2 ResolveCustomResult(EvalContext3 context)
	{
		if (info.uvr() == WorksheetFunctionCode.USER_DEFINED)
		{
			Name name = context.alwv.aayh.cjcq[info.uvq()];
			// A name that TryResolveExternal accepts is expanded the same way as in Evaluate's
			// default case.
			if (name != null && name.cfyr.TryResolveExternal((EvalContext2)context))
			{
				FormulaValue2 target = name.cfyr.alze;
				if (target == null)
				{
					target = new NameReferenceExpression(resultClass, name, -1).Calculate(context);
				}
				if (target.Kind() != ValueKind4.Function)
				{
					return target;
				}
				if (target == name.cfyr.alze)
				{
					target = (FormulaFunction)target.Clone(0);
				}
				return FormulaParser.tqz(context, (FormulaFunction)target, arguments);
			}
			// Only the cbix array answer is used here, stored in cache.sof; a cache is created
			// when missing.
			if (context.alwv.abam())
			{
				Aspose.Cells.CalculationData calculationData = new Aspose.Cells.CalculationData(context, this);
				context.alwv.aazm.cbjc.cbfy = false;
				context.alwv.aazm.cbjc.Calculate(calculationData);
				if (context.alwv.aazm.cbjc.cbfy)
				{
					throw new bym();
				}
				if (calculationData.cbix)
				{
					if (cache == null)
					{
						cache = new CalcCache();
					}
					cache.sof = ValueConverter2.WrapArrayOrValue(calculationData.cbiy, context);
					return cache.sof;
				}
			}
			// A user-defined function nobody could answer caches agry, so later queries return it
			// without asking again.
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = ErrorValue.agry;
			return cache.sof;
		}
		// Built-in functions go to the engine only when aban() is set. STOCKHISTORY is evaluated
		// directly.
		if (context.alwv.aban())
		{
			if (info.uvr() == WorksheetFunctionCode.STOCKHISTORY)
			{
				return Evaluate(context);
			}
			Aspose.Cells.CalculationData calculationData = new Aspose.Cells.CalculationData(context, this);
			context.alwv.aazm.cbjc.cbfy = false;
			context.alwv.aazm.cbjc.Calculate(calculationData);
			if (context.alwv.aazm.cbjc.cbfy)
			{
				throw new bym();
			}
			if (calculationData.cbix)
			{
				if (cache == null)
				{
					cache = new CalcCache();
				}
				cache.sof = ValueConverter2.WrapArrayOrValue(calculationData.cbiy, context);
				return cache.sof;
			}
		}
		// Null tells the callers to continue with their own per-function handling.
		return null;
	}

	public override Cursor2 ResolveOperand(EvalContext3 context, int mode)
	{
		// Builds the cursor view used for array evaluation. Custom results and cached values come
		// first, then the view is chosen by argument count and function. Many branches either wrap
		// this node, build a derived call over scalar elements, or combine argument cursors
		// element by element.
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.ResolveOperand(context, mode);
		}
		// With context.alwm, the cache's sog slot decides reuse, and a cache is created on first
		// use.
		if (context.alwm)
		{
			if (cache == null)
			{
				cache = new CalcCache();
			}
			else if (cache.sog == fuo.azlw)
			{
				// A settled cursor path resets context.alws to 0 and reuses the cached value when
				// one exists.
				context.alws = (CacheKind)0;
				if (cache.sof != null)
				{
					return cache.sof.ResolveOperand(context, mode);
				}
			}
			else if (cache.sog != null)
			{
				// A stored cursor in sog is sliced for this context. A cursor that is not reversed
				// is replaced by its Diagonal before Prepare.
				Cursor2 cached = cache.sog.Slice(context);
				if (cached != null)
				{
					if (!((ArgumentBase)cached).IsReversed())
					{
						cached = cached.Diagonal(context);
					}
					((ArgumentBase)cached).Prepare(context);
					return cached;
				}
			}
		}
		else if (cache != null && cache.sof != null)
		{
			// Without alwm, only a cached value in sof can be reused.
			return cache.sof.ResolveOperand(context, mode);
		}
		// The remaining logic depends on the argument count: 0, 1, 2, or more.
		switch ((arguments == null) ? 0 : arguments.Length)
		{
		case 0:
		{
			// Every no-argument call except RAND gets a cache here, so RAND is never stored.
			if (cache == null && info.uvr() != WorksheetFunctionCode.RAND)
			{
				cache = new CalcCache();
			}
			return new ArrayReference(this, resultClass, ValueKind4.Function, false);
		}
		case 1:
		{
			switch (info.uvr())
			{
			case WorksheetFunctionCode.ROW:
			{
				// When bqoc(mode) is true, ROW is wrapped whole under kind 64 instead of being
				// expanded.
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				// For a direct reference the row numbers come straight from the area. If
				// area.wtp() is true, the result is the single number wtb() + 1; otherwise an
				// ArithmeticSequence starts at wtb() + 1 with step 1. Example: wtb() of 4 gives a
				// first value of 5.
				if (arguments[0].IsCellReference())
				{
					CellRange area = ((ReferenceExpression)arguments[0]).GetArea();
					if (area.wtp())
					{
						return new ArrayReference(ValueConverter2.ToNumberFromInt(area.wtb() + 1), (ValueKind6)64, ValueKind4.Function, false);
					}
					return new ArithmeticSequence(area.wts(), true, area.wtb() + 1, 1d);
				}
				// With alwm, context.alws is saved and reset through alww() while the argument is
				// resolved under kind 32, and restored before returning.
				if (context.alwm && cache.sog != fuo.azlw)
				{
					CacheKind savedFlags = context.alws;
					context.alww();
					Cursor2 view = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
					// A column-vector argument settles the cursor path in sog. The result is then
					// this call wrapped, or a new ROW over the first element.
					if (view.IsColumnVector())
					{
						cache.sog = fuo.azlw;
						context.alww(savedFlags);
						if (view.IsRowVector() && view.GetElement(0, 0) == arguments[0])
						{
							return new ArrayReference(this, (ValueKind6)64, ValueKind4.Function, false);
						}
						FormulaValue2[] single = new FormulaValue2[1];
						single[0] = view.GetElement(0, 0);
						FormulaFunction function = new FormulaFunction(resultClass, info, single);
						return function.ResolveOrWrap(context, mode);
					}
					// Otherwise the ROW values come from the first column of the argument's view,
					// with each element fed into slot 0 of an ArrayBackedNode. The view is stored
					// in the cache through son.
					view = new CachedCellView((ValueKind6)64, ValueKind4.Function, view.Column(0), new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
					view = cache.son(view, context);
					context.alww(savedFlags);
					return view;
				}
				else
				{
					Cursor2 view = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
					if (view.IsColumnVector())
					{
						// Without alwm, the first element is resolved through its error chain, and
						// an error becomes the whole result.
						FormulaValue2 first = ValueConverter2.ResolveErrorChain(view.GetElement(0, 0), context);
						if (first.nqn())
						{
							return new ArrayReference(first, (ValueKind6)64, ValueKind4.Function, false);
						}
						// When bqoc(mode) is true or the area reports wto(), a single ROW call is
						// enough: this node when the element is the argument itself, otherwise a
						// new call.
						if (ArrayFormulaHelpers.bqoc(mode) || ((ReferenceExpression)first).GetArea().wto())
						{
							if (first == arguments[0])
							{
								return new ArrayReference(this, (ValueKind6)64, ValueKind4.Function, false);
							}
							FormulaValue2[] single = new FormulaValue2[1];
							single[0] = first;
							return new ArrayReference(new FormulaFunction(resultClass, info, single), (ValueKind6)64, ValueKind4.Function, false);
						}
						CellRange area = ((ReferenceExpression)first).GetArea();
						// Otherwise a new enumerator covers only the first column of the area,
						// from row wtb() to row wtg().
						view = new CellRangeEnumerator((ValueKind6)32, ValueKind4.Reference, area.wsw(area.wtb(), area.wtc(), area.wtg(), area.wtc()));
					}
					else
					{
						view = view.Column(0);
					}
					return new CachedCellView((ValueKind6)64, ValueKind4.Function, view, new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
				}
			}
			case WorksheetFunctionCode.COLUMN:
			{
				// COLUMN mirrors ROW with rows and columns swapped. wtq(), wtc() and wtr() replace
				// wtp(), wtb() and wts(), and the first row of the view is used.
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				if (arguments[0].IsCellReference())
				{
					CellRange area = ((ReferenceExpression)arguments[0]).GetArea();
					if (area.wtq())
					{
						return new ArrayReference(ValueConverter2.ToNumberFromInt(area.wtc() + 1), (ValueKind6)64, ValueKind4.Function, false);
					}
					return new ArithmeticSequence(area.wtr(), false, area.wtc() + 1, 1d);
				}
				if (context.alwm && cache.sog != fuo.azlw)
				{
					CacheKind savedFlags = context.alws;
					context.alww();
					Cursor2 view = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
					if (view.IsRowVector())
					{
						cache.sog = fuo.azlw;
						context.alww(savedFlags);
						if (view.IsColumnVector() && view.GetElement(0, 0) == arguments[0])
						{
							return new ArrayReference(this, (ValueKind6)64, ValueKind4.Function, false);
						}
						FormulaValue2[] single = new FormulaValue2[1];
						single[0] = view.GetElement(0, 0);
						FormulaFunction function = new FormulaFunction(resultClass, info, single);
						return function.ResolveOrWrap(context, mode);
					}
					view = new CachedCellView((ValueKind6)64, ValueKind4.Function, view.Row(0), new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
					view = cache.son(view, context);
					context.alww(savedFlags);
					return view;
				}
				else
				{
					Cursor2 view = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
					if (view.IsRowVector())
					{
						FormulaValue2 first = ValueConverter2.ResolveErrorChain(view.GetElement(0, 0), context);
						if (first.nqn())
						{
							return new ArrayReference(first, (ValueKind6)64, ValueKind4.Function, false);
						}
						if (ArrayFormulaHelpers.bqoc(mode) || ((ReferenceExpression)first).GetArea().wto())
						{
							if (first == arguments[0])
							{
								return new ArrayReference(this, (ValueKind6)64, ValueKind4.Function, false);
							}
							FormulaValue2[] single = new FormulaValue2[1];
							single[0] = first;
							return new ArrayReference(new FormulaFunction(resultClass, info, single), (ValueKind6)64, ValueKind4.Function, false);
						}
						CellRange area = ((ReferenceExpression)first).GetArea();
						// The enumerator covers only the first row of the area, from column wtc()
						// to column wth().
						view = new CellRangeEnumerator((ValueKind6)32, ValueKind4.Function, area.wsw(area.wtb(), area.wtc(), area.wtb(), area.wth()));
					}
					else
					{
						view = view.Row(0);
					}
					return new CachedCellView((ValueKind6)64, ValueKind4.Function, view, new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
				}
			}
			case WorksheetFunctionCode.INDIRECT:
			{
				FormulaValue2 text = arguments[0];
				// Outside alwj mode, when bqoc(mode) is false, INDIRECT is resolved once. The
				// reference is cached in sof before its own cursor is returned.
				if (!ArrayFormulaHelpers.bqoc(mode) && !context.alwj)
				{
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
					if (cache != null)
					{
						cache.sof = reference;
					}
					return reference.ResolveOperand(context, mode);
				}
				Cursor2 view = text.ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				// A scalar text gives one reference. The original argument array is reused when
				// the element is the argument node itself, and the text cursor is marked reversed.
				if (view.IsScalar())
				{
					((ArgumentBase)view).IsReversed(true);
					text = view.GetElement(0, 0);
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference((text == arguments[0]) ? arguments : new FormulaValue2[]
					{
						text
					}, context, resultClass);
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return new ArrayReference(reference, (ValueKind6)32, ValueKind4.Function, false);
					}
					return reference.ResolveOperand(context, mode);
				}
				// An array of texts gives a CachedCellView that evaluates INDIRECT per element
				// through slot 0.
				view = new CachedCellView((ValueKind6)32, ValueKind4.Function, view, new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
				if (!context.alwj || context.alwk)
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return new ArrayReference(new ArrayWrapper(view), (ValueKind6)32, ValueKind4.Function, false);
					}
				}
				// In alwj mode with kind-64 requests and mode bit 2 clear, the view is further
				// wrapped with a FormulaFilter. This happens when alwk is set or cblm() is false.
				if (context.alwj && (context.alwk || !context.alwr.cblm()) && ArrayFormulaHelpers.bqod(mode) == (ValueKind6)64 && (mode & 2) == 0)
				{
					view = new CachedCellView((ValueKind6)32, ValueKind4.Function, view, new FormulaFilter(context), context);
				}
				return view;
			}
			case WorksheetFunctionCode.SINGLE:
			case WorksheetFunctionCode.ANCHORARRAY:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, ((IIndexAccess)info.uvs()).Get()));
				}
				// SINGLE and ANCHORARRAY ensure a cache before calculating, so the computed value
				// is kept.
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return Calculate(context).ResolveOperand(context, mode);
			case WorksheetFunctionCode.LAMBDA:
				return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
			case WorksheetFunctionCode.BYROW:
			case WorksheetFunctionCode.BYCOL:
				// BYROW and BYCOL with a single argument give agse, wrapped as a cursor.
				return new ArrayReference(ErrorValue.agse, resultClass, ValueKind4.Function, false);
			case WorksheetFunctionCode.TRANSPOSE:
				return ResolveOrWrap(context, mode);
			default:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				// The general one-argument path follows the same alwm pattern as ROW. The argument
				// is resolved through ResolveArgument, which can wrap it without resolving.
				if (context.alwm && cache.sog != fuo.azlw)
				{
					CacheKind savedFlags = context.alws;
					context.alww();
					Cursor2 view = ResolveArgument(0, context, mode);
					if (view.IsScalar())
					{
						// A kind-96 function over a scalar is calculated directly, and the view,
						// marked with layout 96, is stored in sog.
						if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)96)
						{
							view = Calculate(context).ResolveOperand(context, mode);
							view.SetLayoutKind((ValueKind6)96);
							cache.sog = view;
							return view;
						}
						// A scalar argument settles the cursor path. When the element is still the
						// original argument, ResolveOrWrap handles this node directly.
						cache.sog = fuo.azlw;
						context.alww(savedFlags);
						if (view.GetElement(0, 0) == arguments[0])
						{
							return ResolveOrWrap(context, mode);
						}
						FormulaValue2[] single = new FormulaValue2[1];
						single[0] = view.GetElement(0, 0);
						FormulaFunction function = new FormulaFunction(resultClass, info, single);
						if (cache == null)
						{
							cache = new CalcCache();
						}
						// The derived call shares this node's cache object, so its computed value
						// lands in the same cache.
						function.cache = cache;
						return new ArrayReference(function, resultClass, ValueKind4.Function, false);
					}
					else
					{
						// An array argument gives a CachedCellView that recomputes the call per
						// element, with the function's own kind as its layout. It is stored
						// through son.
						view = new CachedCellView(((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, view, new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
						view = cache.son(view, context);
						context.alww(savedFlags);
						return view;
					}
				}
				else
				{
					// The non-alwm path mirrors the alwm one but stores nothing in sog.
					Cursor2 view = ResolveArgument(0, context, mode);
					if (view.IsScalar())
					{
						if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)96)
						{
							if (cache == null)
							{
								cache = new CalcCache();
							}
							return Calculate(context).ResolveOperand(context, mode);
						}
						if (view.GetElement(0, 0) == arguments[0])
						{
							return ResolveOrWrap(context, mode);
						}
						FormulaValue2[] single = new FormulaValue2[1];
						single[0] = view.GetElement(0, 0);
						FormulaFunction function = new FormulaFunction(resultClass, info, single);
						if (cache == null)
						{
							cache = new CalcCache();
						}
						function.cache = cache;
						return function.ResolveOrWrap(context, mode);
					}
					else
					{
						view = new CachedCellView(((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, view, new ArrayBackedNode(context, this, new FormulaValue2[1], context.adrq, context.adrr, 0), context);
						return view;
					}
				}
			}
		}
		case 2:
		{
			Cursor2 first = null;
			Cursor2 second = null;
			// context.alws is saved for all two-argument cases. It is reset through alww() only
			// when alwm is set and the path is not yet settled; CombinePair restores it.
			CacheKind savedFlags = context.alws;
			if (context.alwm && cache.sog != fuo.azlw)
			{
				context.alww();
			}
			switch (info.uvr())
			{
			case WorksheetFunctionCode.INDIRECT:
			{
				if (!ArrayFormulaHelpers.bqoc(mode) && !context.alwj)
				{
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
					if (cache != null)
					{
						cache.sof = reference;
					}
					return reference.ResolveOperand(context, mode);
				}
				first = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				second = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				if (first.IsScalar() && second.IsScalar())
				{
					((ArgumentBase)first).IsReversed(true);
					((ArgumentBase)second).IsReversed(true);
					FormulaValue2 text = first.GetElement(0, 0);
					FormulaValue2 style = second.GetElement(0, 0);
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference((text == arguments[0] && style == arguments[1]) ? arguments : new FormulaValue2[]
					{
						text,
						style
					}, context, resultClass);
					if (cache != null)
					{
						cache.sof = reference;
					}
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return new ArrayReference(reference, (ValueKind6)32, ValueKind4.Function, false);
					}
					return reference.ResolveOperand(context, mode);
				}
				// In alwj mode with kind-64 requests, when cblm() is false, an array text or style
				// gives an agsc array. Its size is the larger of the two cursors in each
				// direction. Example: 3x1 and 1x4 give 3x4.
				if (context.alwj && !context.alwr.cblm() && ArrayFormulaHelpers.bqod(mode) == (ValueKind6)64)
				{
					((ArgumentBase)first).IsReversed(true);
					((ArgumentBase)second).IsReversed(true);
					return new BroadcastArray(ErrorValue.agsc, (ValueKind6)64, ValueKind4.Function, Math.Max(first.Rows(), second.Rows()), Math.Max(first.Columns(), second.Columns()));
				}
				// Otherwise the two cursors are paired element by element, like any binary
				// function.
				first = CombinePair(first, second, context, mode, savedFlags);
				if (!context.alwj || context.alwk)
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return new ArrayReference(new ArrayWrapper(first), (ValueKind6)32, ValueKind4.Function, false);
					}
				}
				return first;
			}
			case WorksheetFunctionCode.EXPAND:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionLibrary.EvaluateArrayExtract(arguments, context);
			case WorksheetFunctionCode.MAP:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionRewriter.BuildSequenceFunction(context, mode, this);
			case WorksheetFunctionCode.BYROW:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionRewriter.BuildSearchFunction(context, mode, true, this);
			case WorksheetFunctionCode.BYCOL:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionRewriter.BuildSearchFunction(context, mode, false, this);
			case WorksheetFunctionCode.IF:
				// IF is wrapped whole when bqoc(mode) is true, or in alwn mode for kinds other
				// than 64.
				if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				first = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				if (first.IsScalar())
				{
					// A scalar condition picks the branch now. An error condition becomes the
					// result, a non-Boolean gives agsc, and FALSE with no third argument gives the
					// FALSE instance.
					FormulaValue2 branch = first.GetElement(0, 0).Resolve(context);
					// fromTrueBranch stays true for the chosen true branch and also for an error
					// condition. It is false only for agsc and the FALSE result.
					bool fromTrueBranch = true;
					if (!branch.nqn())
					{
						branch = branch.CastTo(context);
						if (branch == null)
						{
							branch = ErrorValue.agsc;
							fromTrueBranch = false;
						}
						else if (((BoolValue)branch).IsTrue())
						{
							branch = arguments[1];
						}
						else
						{
							branch = BoolValue.FalseInstance;
							fromTrueBranch = false;
						}
					}
					if (cache == null)
					{
						cache = new CalcCache();
					}
					Cursor2 view = branch.ResolveOperand(context, mode);
					// When the condition's own value class is 96, the chosen view is re-marked
					// with layout 96 and array order; a scalar branch is wrapped as a 1x1
					// ArrayRange.
					if (fromTrueBranch && view.Layout() != (ValueKind6)96 && arguments[0].ResolveValueClass(context) == (ValueKind6)96)
					{
						view.SetLayoutKind((ValueKind6)96);
						view.SetOrder(ValueKind4.Array);
						if (view.IsScalar())
						{
							branch = new ArrayRange(branch, 1, 1, (ValueKind6)96, ValueKind4.Function, true);
						}
					}
					// The chosen branch is cached, and an open alwm path is settled with the saved
					// flags restored.
					cache.sof = branch;
					if (context.alwm && cache.sog != fuo.azlw)
					{
						cache.sog = fuo.azlw;
						context.alww(savedFlags);
					}
					return view;
				}
				// An array condition pairs its cursor with the resolved true branch through
				// CombinePair.
				second = ResolveBranch(1, context, mode);
				break;
			case WorksheetFunctionCode.LAMBDA:
				return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
			case WorksheetFunctionCode.SUBTOTAL:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				first = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				// While SUBTOTAL's range argument is resolved under kind 96, alwk is cleared and
				// then set back.
				if (context.alwk)
				{
					context.alwk = false;
					second = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
					context.alwk = true;
				}
				else
				{
					second = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
				}
				break;
			case WorksheetFunctionCode.CHOOSE:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				first = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				// CHOOSE asks for its choice as kind 96 when the index is a scalar, otherwise as
				// kind 64.
				second = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, first.IsScalar() ? ((ValueKind6)96) : ((ValueKind6)64)));
				return CombinePair(first, second, context, mode, savedFlags);
			case WorksheetFunctionCode.CHOOSEROWS:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
				cache.sof = selected;
				return selected.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.CHOOSECOLS:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return WorksheetFunctions.EvaluateSelectPositions(arguments, context, false).ResolveOperand(context, mode);
			case WorksheetFunctionCode.XMATCH:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				// XMATCH is calculated and its view always marked with layout 96.
				Cursor2 view = Calculate(context).ResolveOperand(context, mode);
				view.SetLayoutKind((ValueKind6)96);
				return view;
			}
			case WorksheetFunctionCode.TEXTSPLIT:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
				cache.sof = split;
				return split.ResolveOperand(context, mode);
			}
			default:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				// Functions whose own kind is not 96 pair their two resolved arguments through
				// CombinePair.
				if (((IIndexAccess)info.uvs()).Get() != (ValueKind6)96)
				{
					first = ResolveArgument(0, context, mode);
					second = ResolveArgument(1, context, mode);
					break;
				}
				switch (info.uvr())
				{
				case WorksheetFunctionCode.TREND:
				{
					if (cache == null)
					{
						cache = new CalcCache();
					}
					// TREND and GROWTH get a flag that is true when alwn is false or cblm() is
					// false. The fitted value is cached before its cursor is returned.
					FormulaValue2 fitted = WorksheetFunctions.EvaluateTTest(arguments, context, false, !context.alwn || !context.alwr.cblm());
					cache.sof = fitted;
					return fitted.ResolveOperand(context, mode);
				}
				case WorksheetFunctionCode.GROWTH:
				{
					if (cache == null)
					{
						cache = new CalcCache();
					}
					FormulaValue2 fitted = WorksheetFunctions.EvaluateTTest(arguments, context, true, !context.alwn || !context.alwr.cblm());
					cache.sof = fitted;
					return fitted.ResolveOperand(context, mode);
				}
				default:
					if (cache == null)
					{
						cache = new CalcCache();
					}
					return Calculate(context).ResolveOperand(context, mode);
				}
			}
			return CombinePair(first, second, context, mode, savedFlags);
		}
		default:
			switch (info.uvr())
			{
			case WorksheetFunctionCode.TREND:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 fitted = WorksheetFunctions.EvaluateTTest(arguments, context, false, !context.alwn || !context.alwr.cblm());
				cache.sof = fitted;
				return fitted.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.GROWTH:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 fitted = WorksheetFunctions.EvaluateTTest(arguments, context, true, !context.alwn || !context.alwr.cblm());
				cache.sof = fitted;
				return fitted.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.MAKEARRAY:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionRewriter.BuildMappedFunction(context, mode, this);
			case WorksheetFunctionCode.EXPAND:
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				return FunctionLibrary.EvaluateArrayExtract(arguments, context);
			case WorksheetFunctionCode.CHOOSEROWS:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
				cache.sof = selected;
				return selected.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.CHOOSECOLS:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
				cache.sof = selected;
				return selected.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.XLOOKUP:
			case WorksheetFunctionCode.XMATCH:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				// XLOOKUP and XMATCH mark their view with layout 96 unless the result is an error.
				FormulaValue2 found = Calculate(context);
				Cursor2 view = found.ResolveOperand(context, mode);
				if (!found.nqn())
				{
					view.SetLayoutKind((ValueKind6)96);
				}
				return view;
			}
			case WorksheetFunctionCode.TEXTSPLIT:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
				cache.sof = split;
				return split.ResolveOperand(context, mode);
			}
			case WorksheetFunctionCode.REGEXEXTRACT:
			{
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				}
				if (cache == null)
				{
					cache = new CalcCache();
				}
				FormulaValue2 extracted = FunctionLibrary.EvaluateRegexFunction(info.uvr(), arguments, context, 2);
				cache.sof = extracted;
				return extracted.ResolveOperand(context, mode);
			}
			default:
			{
				// For three or more arguments, alws is saved and reset in the same way as in the
				// two-argument case.
				CacheKind savedFlags = context.alws;
				if (context.alwm && cache.sog != fuo.azlw)
				{
					context.alww();
				}
				ExpressionFactory2 chain = null;
				switch (info.uvr())
				{
				case WorksheetFunctionCode.IF:
				{
					// Three-argument IF uses the same wrapping rule as the two-argument form.
					if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
					}
					Cursor2 condition = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					if (condition.IsScalar())
					{
						FormulaValue2 branch = condition.GetElement(0, 0).Resolve(context);
						if (!branch.nqn())
						{
							branch = branch.CastTo(context);
							if (branch == null)
							{
								branch = ErrorValue.agsc;
							}
							else if (((BoolValue)branch).IsTrue())
							{
								branch = arguments[1];
							}
							else
							{
								branch = arguments[2];
							}
						}
						if (cache == null)
						{
							cache = new CalcCache();
						}
						Cursor2 view = branch.ResolveOperand(context, mode);
						// Here only a scalar view from a branch not already of class 96 is
						// re-marked and wrapped. This happens when the condition's value class is
						// 96.
						if (view.IsScalar() && branch.ResultClass() != (ValueKind6)96 && arguments[0].ResolveValueClass(context) == (ValueKind6)96)
						{
							view.SetLayoutKind((ValueKind6)96);
							view.SetOrder(ValueKind4.Array);
							branch = new ArrayRange(branch, 1, 1, (ValueKind6)96, ValueKind4.Function, true);
						}
						cache.sof = branch;
						if (context.alwm && cache.sog != fuo.azlw)
						{
							cache.sog = fuo.azlw;
							context.alww(savedFlags);
						}
						return view;
					}
					// An array condition builds an ExpressionFactory2 over the condition and both
					// resolved branches.
					chain = new ExpressionFactory2(this, context);
					chain.AddItem(0, condition);
					chain.AddItem(1, ResolveBranch(1, context, mode));
					chain.AddItem(2, ResolveBranch(2, context, mode));
					break;
				}
				case WorksheetFunctionCode.IFS:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					}
					// IFS evaluates directly when every condition (the even indices) is scalar.
					// Example: IFS(c1,v1,c2,v2) tests indices 0 and 2 only.
					bool allScalar = true;
					chain = new ExpressionFactory2(this, context);
					int valueMode = ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64);
					for (int i = 0; i < arguments.Length; i++)
					{
						Cursor2 view = ResolveArgument(i, context, valueMode);
						if (allScalar && i % 2 == 0 && !view.IsScalar())
						{
							allScalar = false;
						}
						chain.AddItem(i, view);
					}
					if (allScalar)
					{
						return Evaluate(context).ResolveOperand(context, mode);
					}
					break;
				}
				case WorksheetFunctionCode.HLOOKUP:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					}
					chain = new ExpressionFactory2(this, context);
					chain.AddItem(0, arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
					// The lookup table is wanted as kind 96. A scalar table is passed as a fixed
					// output, and an array table is wrapped whole, not iterated.
					Cursor2 view = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
					if (view.IsScalar())
					{
						chain.SetOutput(1, view.GetElement(0, 0));
						((ArgumentBase)view).IsReversed(true);
					}
					else
					{
						chain.SetOutput(1, new ArrayWrapper(view));
					}
					// The row index must be a scalar or a row vector. A column vector is reduced
					// to its first element, and any other shape gives agsb.
					view = arguments[2].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					if (!view.IsScalar())
					{
						if (view.IsColumnVector())
						{
							view = new ArrayReference(view.GetElement(0, 0), (ValueKind6)64, ValueKind4.Function, false);
						}
						else if (!view.IsRowVector())
						{
							view = new ArrayReference(ErrorValue.agsb, (ValueKind6)64, ValueKind4.Function, false);
						}
					}
					chain.AddItem(2, view);
					if (arguments.Length > 3)
					{
						chain.AddItem(3, arguments[3].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
					}
					break;
				}
				case WorksheetFunctionCode.VLOOKUP:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					}
					chain = new ExpressionFactory2(this, context);
					chain.AddItem(0, arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
					// VLOOKUP mirrors HLOOKUP, but its column index must be a scalar or a column
					// vector. A row vector is reduced to its first element.
					Cursor2 view = arguments[1].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96));
					if (view.IsScalar())
					{
						chain.SetOutput(1, view.GetElement(0, 0));
						((ArgumentBase)view).IsReversed(true);
					}
					else
					{
						chain.SetOutput(1, new ArrayWrapper(view));
					}
					view = arguments[2].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					if (!view.IsScalar())
					{
						if (view.IsRowVector())
						{
							view = new ArrayReference(view.GetElement(0, 0), (ValueKind6)64, ValueKind4.Function, false);
						}
						else if (!view.IsColumnVector())
						{
							view = new ArrayReference(ErrorValue.agsb, (ValueKind6)64, ValueKind4.Function, false);
						}
					}
					chain.AddItem(2, view);
					if (arguments.Length > 3)
					{
						chain.AddItem(3, arguments[3].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
					}
					break;
				}
				case WorksheetFunctionCode.OFFSET:
				{
					// Outside alwj mode, OFFSET is calculated once and the cursor of its result
					// returned.
					if (!context.alwj)
					{
						if (ArrayFormulaHelpers.bqoc(mode))
						{
							return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
						}
						if (cache == null)
						{
							cache = new CalcCache();
						}
						Cursor2 target = Calculate(context).ResolveOperand(context, mode);
						// In alwm mode, a settled path zeroes alws. A first visit narrows alws by
						// ResolveFlags and settles the path when that reaches 0; otherwise the
						// saved flags are restored.
						if (context.alwm)
						{
							if (cache.sog == fuo.azlw)
							{
								context.alws = (CacheKind)0;
								return target;
							}
							if (cache.sog == null)
							{
								context.alws &= ResolveFlags(context, true);
								if (context.alws == (CacheKind)0)
								{
									cache.sog = fuo.azlw;
									return target;
								}
								context.alww(savedFlags);
								return target;
							}
							else
							{
								context.alww(savedFlags);
							}
						}
						return target;
					}
					else
					{
						// In alwj mode, the reference argument is passed unresolved as a fixed
						// output, and the remaining arguments are resolved under kind 64.
						ExpressionFactory2 offsetChain = new ExpressionFactory2(this, context);
						offsetChain.SetOutput(0, arguments[0]);
						for (int i = 1; i < arguments.Length; i++)
						{
							offsetChain.AddItem(i, arguments[i].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
						}
						// A null Build result means the chain could not combine the cursors, and
						// RebuildFromChain falls back to a single call.
						Cursor2 target = offsetChain.Build();
						if (target == null)
						{
							target = RebuildFromChain(offsetChain, context, mode);
						}
						else if (context.alwj && (context.alwk || !context.alwr.cblm()) && ArrayFormulaHelpers.bqod(mode) == (ValueKind6)64 && (mode & 2) == 0)
						{
							// The same FormulaFilter wrapping as in INDIRECT applies here.
							target = new CachedCellView((ValueKind6)32, ValueKind4.Function, target, new FormulaFilter(context), context);
						}
						else if (context.alwk && ArrayFormulaHelpers.bqoc(mode))
						{
							return new ArrayReference(ArrayWrapper.Create(target), (ValueKind6)32, ValueKind4.Function, false);
						}
						if (context.alwm && cache.sog != fuo.azlw)
						{
							target = cache.son(target, context);
							context.alww(savedFlags);
						}
						return target;
					}
				}
				case WorksheetFunctionCode.CHOOSE:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					}
					chain = new ExpressionFactory2(this, context);
					Cursor2 index = arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					// A scalar index fixes the choice, and every option is resolved whole under
					// kind 96. An array index makes every option iterate under kind 64.
					if (index.IsScalar())
					{
						chain.SetOutput(0, index.GetElement(0, 0));
						for (int i = 1; i < arguments.Length; i++)
						{
							chain.AddItem(i, arguments[i].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
						}
					}
					else
					{
						chain.AddItem(0, index);
						for (int i = 1; i < arguments.Length; i++)
						{
							chain.AddItem(i, arguments[i].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
						}
					}
					break;
				}
				case WorksheetFunctionCode.MAP:
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
					}
					return FunctionRewriter.BuildSequenceFunction(context, mode, this);
				case WorksheetFunctionCode.SCAN:
				{
					// SCAN failures are cached and returned as wrapped agsc or agse.
					FormulaFunction lambda = FunctionRewriter.FindLambdaCall(arguments[arguments.Length - 1], arguments.Length, context);
					if (lambda == null)
					{
						if (cache == null)
						{
							cache = new CalcCache();
						}
						cache.sof = ErrorValue.agsc;
						return new ArrayReference(ErrorValue.agsc, (ValueKind6)64, ValueKind4.Function, false);
					}
					if (FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null)
					{
						if (cache == null)
						{
							cache = new CalcCache();
						}
						cache.sof = ErrorValue.agse;
						return new ArrayReference(ErrorValue.agse, (ValueKind6)64, ValueKind4.Function, false);
					}
					// The running calculation gets the resolved initial value, the array node, the
					// lambda body and both parameter name records.
					return ArrayCalculationBase.Create(context, arguments[0].Resolve(context), arguments[1], lambda.arguments[2], ((NameReferenceExpression)lambda.arguments[0]).GetNameInfo(), ((NameReferenceExpression)lambda.arguments[1]).GetNameInfo());
				}
				case WorksheetFunctionCode.REDUCE:
					return FunctionRewriter.BuildAggregateFunction(this, context).ResolveOperand(context, mode);
				case WorksheetFunctionCode.LAMBDA:
					return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
				case WorksheetFunctionCode.LET:
				{
					if (cache == null)
					{
						cache = new CalcCache();
					}
					// LET ensures a cache, calculates, and returns a kind-64 cursor of the result.
					return Calculate(context).ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
				}
				case WorksheetFunctionCode.GROUPBY:
					return ResolveOrWrap(context, mode);
				case WorksheetFunctionCode.SUBTOTAL:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
					}
					chain = new ExpressionFactory2(this, context);
					chain.AddItem(0, arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
					// alwk is cleared while SUBTOTAL's ranges are resolved under kind 96.
					if (context.alwk)
					{
						context.alwk = false;
						for (int i = 1; i < arguments.Length; i++)
						{
							chain.AddItem(i, arguments[i].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
						}
						context.alwk = true;
					}
					else
					{
						for (int i = 1; i < arguments.Length; i++)
						{
							chain.AddItem(i, arguments[i].ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
						}
					}
					break;
				}
				default:
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return WrapSelf(context, ArrayFormulaHelpers.bqoc(mode, resultClass));
					}
					chain = new ExpressionFactory2(this, context);
					for (int i = 0; i < arguments.Length; i++)
					{
						chain.AddItem(i, ResolveArgument(i, context, mode));
					}
					break;
				}
				}
				// A null Build result again falls back through RebuildFromChain.
				Cursor2 result = chain.Build();
				if (result == null)
				{
					result = RebuildFromChain(chain, context, mode);
				}
				// An open alwm path stores the result through son and restores the saved flags.
				if (context.alwm && cache.sog != fuo.azlw)
				{
					result = cache.son(result, context);
					context.alww(savedFlags);
				}
				// When bqoc(mode) is true, the result is wrapped as an array reference carrying
				// this call's resultClass.
				if (ArrayFormulaHelpers.bqoc(mode))
				{
					return new ArrayReference(ArrayWrapper.Create(result), resultClass, ValueKind4.Function, false);
				}
				return result;
			}
			}
		}
	}

	public override bool IsNumericResult(EvalContext3 context, int mode)
	{
		// Each shape query starts the same way: a cached value answers, then a custom result
		// answers, and a call without arguments returns true.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.IsNumericResult(context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.IsNumericResult(context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			return true;
		}
		switch (info.uvr())
		{
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			return true;
		// ROW defers to its argument's IsSingleResult and COLUMN to its IsArrayResult. In
		// IsSingleResult and IsArrayResult below, one of the two is always true and the other
		// defers the same way.
		case WorksheetFunctionCode.ROW:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return arguments[0].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.COLUMN:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return arguments[0].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		// TRANSPOSE passes this query through unchanged. IsSingleResult and IsArrayResult swap it,
		// asking the argument the other question.
		case WorksheetFunctionCode.TRANSPOSE:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return arguments[0].IsNumericResult(context, mode);
		case WorksheetFunctionCode.INDIRECT:
			if (!(context.alwj && !context.alwk) && ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (arguments[0].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				if (arguments.Length < 2 || arguments[1].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return true;
					}
					// When text and style qualify and bqoc(mode) is false, the reference is
					// resolved now and cached in sof, so later queries and Calculate reuse it.
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
					if (cache == null)
					{
						cache = new CalcCache();
					}
					cache.sof = reference;
					return reference.IsNumericResult(context, mode);
				}
			}
			return false;
		case WorksheetFunctionCode.SUBTOTAL:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (!arguments[0].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				return false;
			}
			if (context.alwk)
			{
				// alwk is off while the SUBTOTAL ranges are checked. It is set back before an
				// early false return.
				context.alwk = false;
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						context.alwk = true;
						return false;
					}
				}
				context.alwk = true;
			}
			else
			{
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						return false;
					}
				}
			}
			return true;
		case WorksheetFunctionCode.SCAN:
			// SCAN answers true when bqoc(mode) is true or either lambda lookup fails; otherwise
			// it asks its array argument.
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null || arguments[1].IsNumericResult(context, mode);
		case WorksheetFunctionCode.REDUCE:
			// REDUCE builds the aggregate to answer and gives true when the lambda is missing.
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.BuildAggregateFunction(this, context).IsNumericResult(context, mode);
		case WorksheetFunctionCode.MAP:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// MAP answers by whether the built sequence cursor is a scalar.
			return FunctionRewriter.BuildSequenceFunction(context, mode, this).IsScalar();
		case WorksheetFunctionCode.BYROW:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSearchFunction(context, mode, true, this).IsScalar();
		case WorksheetFunctionCode.BYCOL:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSearchFunction(context, mode, false, this).IsScalar();
		case WorksheetFunctionCode.MAKEARRAY:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// Both size arguments must pass this check before their values are read.
			if (!arguments[0].IsSingleResult(context, mode) || !arguments[1].IsSingleResult(context, mode))
			{
				return false;
			}
			// Here both counts must be 1 (a non-number counts as passing). IsSingleResult checks
			// only the first count and IsArrayResult only the second.
			NumberValue count = arguments[0].ResolveWith(context, (ConversionMode)15);
			if (count == null)
			{
				return true;
			}
			if (count.aiuk() > 1L)
			{
				return false;
			}
			count = arguments[1].ResolveWith(context, (ConversionMode)15);
			return count == null || count.aiuk() == 1L;
		}
		case WorksheetFunctionCode.EXPAND:
		{
			// EXPAND computes its target size: an error answers true, otherwise both dimensions
			// must be 1. IsSingleResult tests only GetLeft() and IsArrayResult only GetRight().
			FormulaValue2 expanded = FunctionLibrary.EvaluateExpandArray(arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc((ValueKind6)64)), arguments, context);
			if (expanded.nqn())
			{
				return true;
			}
			ReferenceOperator dimensions = (ReferenceOperator)expanded;
			return ((NumberValue)dimensions.GetLeft()).aiuk() == 1L && ((NumberValue)dimensions.GetRight()).aiuk() == 1L;
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// CHOOSEROWS with two arguments and an argument passing IsArrayResult answers true
			// without evaluating. Otherwise the selection is computed and cached.
			if (arguments.Length == 2 && arguments[0].IsArrayResult(context, mode))
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsNumericResult(context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (arguments.Length == 2 && arguments[0].IsSingleResult(context, mode))
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsNumericResult(context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.IsNumericResult(context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				return true;
			}
			if (!arguments[0].IsNumericResult(context, mode))
			{
				return false;
			}
			// The condition is resolved and the chosen branch cached and asked, so a later
			// Calculate reuses it.
			FormulaValue2 branch = arguments[0].Resolve(context);
			if (!branch.nqn())
			{
				branch = branch.CastTo(context);
				if (branch == null)
				{
					branch = ErrorValue.agsc;
				}
				else if (((BoolValue)branch).IsTrue())
				{
					branch = arguments[1];
				}
				else
				{
					// An IF with fewer than three arguments and a false condition gives FALSE.
					branch = (arguments.Length < 3) ? BoolValue.FalseInstance : arguments[2];
				}
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = branch;
			return branch.IsNumericResult(context, mode);
		}
		default:
			// Every argument is asked with its expected kind, last to first. Functions whose own
			// kind is not 64 are then calculated, with a cache ensured so the value is kept.
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				if (!arguments[i].IsNumericResult(context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i))))
				{
					return false;
				}
			}
			if (((IIndexAccess)info.uvs()).Get() != (ValueKind6)64)
			{
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return Calculate(context).IsNumericResult(context, mode);
			}
			return true;
		}
	}

	public override bool IsSingleResult(EvalContext3 context, int mode)
	{
		// Same opening as IsNumericResult: a cached value, then a custom result, then the
		// no-argument case.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.IsSingleResult(context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.IsSingleResult(context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			return true;
		}
		switch (info.uvr())
		{
		// COLUMN always answers true here and ROW defers to its argument, the reverse of
		// IsArrayResult.
		case WorksheetFunctionCode.COLUMN:
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			return true;
		case WorksheetFunctionCode.ROW:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return arguments[0].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.TRANSPOSE:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// TRANSPOSE asks the argument's IsArrayResult here, swapping the two queries.
			return arguments[0].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.INDIRECT:
			if (!(context.alwj && !context.alwk) && ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (arguments[0].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				if (arguments.Length < 2 || arguments[1].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return true;
					}
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
					if (cache == null)
					{
						cache = new CalcCache();
					}
					cache.sof = reference;
					return reference.IsSingleResult(context, mode);
				}
			}
			return false;
		case WorksheetFunctionCode.SUBTOTAL:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (!arguments[0].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				return false;
			}
			if (context.alwk)
			{
				context.alwk = false;
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						context.alwk = true;
						return false;
					}
				}
				context.alwk = true;
			}
			else
			{
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						return false;
					}
				}
			}
			return true;
		case WorksheetFunctionCode.SCAN:
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null || arguments[1].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.REDUCE:
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.BuildAggregateFunction(this, context).IsSingleResult(context, mode);
		case WorksheetFunctionCode.MAP:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSequenceFunction(context, mode, this).IsColumnVector();
		case WorksheetFunctionCode.BYROW:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSearchFunction(context, mode, true, this).IsColumnVector();
		case WorksheetFunctionCode.BYCOL:
			// BYCOL always answers true here; BYROW defers to its cursor, the reverse of
			// IsArrayResult.
			return true;
		case WorksheetFunctionCode.MAKEARRAY:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (!arguments[0].IsSingleResult(context, mode) || !arguments[1].IsSingleResult(context, mode))
			{
				return false;
			}
			NumberValue count = arguments[0].ResolveWith(context, (ConversionMode)15);
			// Only the first count is tested here, and a non-number counts as passing.
			return count == null || count.aiuk() == 1L;
		}
		case WorksheetFunctionCode.EXPAND:
		{
			FormulaValue2 expanded = FunctionLibrary.EvaluateExpandArray(arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc((ValueKind6)64)), arguments, context);
			if (expanded.nqn())
			{
				return true;
			}
			// Only the left dimension of the expanded size is tested.
			return ((NumberValue)((ReferenceOperator)expanded).GetLeft()).aiuk() == 1L;
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// CHOOSEROWS with exactly two arguments always answers true here.
			if (arguments.Length == 2)
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsSingleResult(context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// CHOOSECOLS answers true when its argument passes this query, whatever the argument
			// count.
			if (arguments[0].IsSingleResult(context, mode))
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsSingleResult(context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.IsSingleResult(context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				return true;
			}
			if (!arguments[0].IsSingleResult(context, mode))
			{
				return false;
			}
			// When the condition is not a numeric result, both branches must pass (the false
			// branch only if present), and nothing is cached.
			if (!arguments[0].IsNumericResult(context, mode))
			{
				return arguments[1].IsSingleResult(context, mode) && (arguments.Length < 3 || arguments[2].IsSingleResult(context, mode));
			}
			FormulaValue2 branch = arguments[0].Resolve(context);
			if (!branch.nqn())
			{
				branch = branch.CastTo(context);
				if (branch == null)
				{
					branch = ErrorValue.agsc;
				}
				else if (((BoolValue)branch).IsTrue())
				{
					branch = arguments[1];
				}
				else
				{
					branch = (arguments.Length < 3) ? BoolValue.FalseInstance : arguments[2];
				}
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = branch;
			return branch.IsSingleResult(context, mode);
		}
		default:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				if (!arguments[i].IsSingleResult(context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i))))
				{
					return false;
				}
			}
			// As in IsNumericResult, non-64 functions are calculated with a cache ensured.
			if (((IIndexAccess)info.uvs()).Get() != (ValueKind6)64)
			{
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return Calculate(context).IsSingleResult(context, mode);
			}
			return true;
		}
	}

	public override bool IsArrayResult(EvalContext3 context, int mode)
	{
		// Same opening pattern as the other shape queries.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.IsArrayResult(context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.IsArrayResult(context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			return true;
		}
		switch (info.uvr())
		{
		// ROW always answers true here and COLUMN defers to its argument.
		case WorksheetFunctionCode.ROW:
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			return true;
		case WorksheetFunctionCode.COLUMN:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return arguments[0].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.TRANSPOSE:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// TRANSPOSE asks the argument's IsSingleResult here.
			return arguments[0].IsSingleResult(context, mode);
		case WorksheetFunctionCode.INDIRECT:
			if (!(context.alwj && !context.alwk) && ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (arguments[0].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				if (arguments.Length < 2 || arguments[1].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
				{
					if (ArrayFormulaHelpers.bqoc(mode))
					{
						return true;
					}
					FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
					if (cache == null)
					{
						cache = new CalcCache();
					}
					cache.sof = reference;
					return reference.IsArrayResult(context, mode);
				}
			}
			return false;
		case WorksheetFunctionCode.SUBTOTAL:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (!arguments[0].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)))
			{
				return false;
			}
			if (context.alwk)
			{
				context.alwk = false;
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						context.alwk = true;
						return false;
					}
				}
				context.alwk = true;
			}
			else
			{
				for (int i = arguments.Length - 1; i > 0; i--)
				{
					if (!arguments[i].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)))
					{
						return false;
					}
				}
			}
			return true;
		case WorksheetFunctionCode.SCAN:
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null || arguments[1].IsArrayResult(context, mode);
		case WorksheetFunctionCode.REDUCE:
			return ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.BuildAggregateFunction(this, context).IsArrayResult(context, mode);
		case WorksheetFunctionCode.MAP:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSequenceFunction(context, mode, this).IsRowVector();
		case WorksheetFunctionCode.BYROW:
			// BYROW always answers true here.
			return true;
		case WorksheetFunctionCode.BYCOL:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			return FunctionRewriter.BuildSearchFunction(context, mode, false, this).IsRowVector();
		case WorksheetFunctionCode.MAKEARRAY:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (!arguments[0].IsArrayResult(context, mode) || !arguments[1].IsArrayResult(context, mode))
			{
				return false;
			}
			// Only the second count is tested here.
			NumberValue count = arguments[1].ResolveWith(context, (ConversionMode)15);
			return count == null || count.aiuk() == 1L;
		}
		case WorksheetFunctionCode.EXPAND:
		{
			FormulaValue2 expanded = FunctionLibrary.EvaluateExpandArray(arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc((ValueKind6)64)), arguments, context);
			if (expanded.nqn())
			{
				return true;
			}
			// Only the right dimension of the expanded size is tested.
			return ((NumberValue)((ReferenceOperator)expanded).GetRight()).aiuk() == 1L;
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// CHOOSEROWS answers true when its argument passes this query, whatever the argument
			// count.
			if (arguments[0].IsArrayResult(context, mode))
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsArrayResult(context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			// CHOOSECOLS with exactly two arguments always answers true here.
			if (arguments.Length == 2)
			{
				return true;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.IsArrayResult(context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.IsArrayResult(context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				return true;
			}
			if (!arguments[0].IsArrayResult(context, mode))
			{
				return false;
			}
			if (!arguments[0].IsNumericResult(context, mode))
			{
				return arguments[1].IsArrayResult(context, mode) && (arguments.Length < 3 || arguments[2].IsArrayResult(context, mode));
			}
			FormulaValue2 branch = arguments[0].Resolve(context);
			if (!branch.nqn())
			{
				branch = branch.CastTo(context);
				if (branch == null)
				{
					branch = ErrorValue.agsc;
				}
				else if (((BoolValue)branch).IsTrue())
				{
					branch = arguments[1];
				}
				else
				{
					branch = (arguments.Length < 3) ? BoolValue.FalseInstance : arguments[2];
				}
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = branch;
			return branch.IsArrayResult(context, mode);
		}
		default:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return true;
			}
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				if (!arguments[i].IsArrayResult(context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i))))
				{
					return false;
				}
			}
			if (((IIndexAccess)info.uvs()).Get() != (ValueKind6)64)
			{
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return Calculate(context).IsArrayResult(context, mode);
			}
			return true;
		}
	}

	public override long GetFlagBits(EvalContext3 context, int mode)
	{
		// Returns a packed flag value built with ExpressionBase2.ajor. The constant 4294967297L is
		// the default answer, used for calls without arguments, for wrapped modes and when
		// arguments add nothing.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.GetFlagBits(context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.GetFlagBits(context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			return 4294967297L;
		}
		switch (info.uvr())
		{
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			return 4294967297L;
		case WorksheetFunctionCode.TRANSPOSE:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			// TRANSPOSE rebuilds its argument's bits through ajos and the one-argument ajor before
			// combining them.
			long bits = arguments[0].GetFlagBits(context, mode);
			return ExpressionBase2.ajor(ExpressionBase2.ajos(bits), ExpressionBase2.ajor(bits));
		}
		case WorksheetFunctionCode.INDIRECT:
		{
			if (!(context.alwj && !context.alwk) && ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			long bits = arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			if (arguments.Length > 1)
			{
				bits = ExpressionBase2.ajor(bits, arguments[1].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
			}
			// Any argument answer other than the default is returned. Only the default answer
			// leads on to resolving the reference and caching it.
			if (bits != 4294967297L)
			{
				return bits;
			}
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			FormulaValue2 reference = FunctionLibrary.ResolveIndirectReference(arguments, context, resultClass);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = reference;
			return reference.GetFlagBits(context, mode);
		}
		case WorksheetFunctionCode.SUBTOTAL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			long bits = arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			if (context.alwk)
			{
				context.alwk = false;
				for (int j = arguments.Length - 1; j > 0; j--)
				{
					bits = ExpressionBase2.ajor(bits, arguments[j].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
				}
				context.alwk = true;
			}
			else
			{
				for (int j = arguments.Length - 1; j > 0; j--)
				{
					bits = ExpressionBase2.ajor(bits, arguments[j].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
				}
			}
			return bits;
		}
		case WorksheetFunctionCode.IFS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			// IFS builds its cursor. A scalar gives the default, otherwise ajor of its rows and
			// columns.
			Cursor2 view = ResolveOperand(context, mode);
			if (view.IsScalar())
			{
				return 4294967297L;
			}
			return ExpressionBase2.ajor(view.Rows(), view.Columns());
		}
		case WorksheetFunctionCode.SCAN:
			if (ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null)
			{
				return 4294967297L;
			}
			return arguments[1].GetFlagBits(context, mode);
		case WorksheetFunctionCode.REDUCE:
			if (ArrayFormulaHelpers.bqoc(mode) || FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null)
			{
				return 4294967297L;
			}
			return FunctionRewriter.BuildAggregateFunction(this, context).GetFlagBits(context, mode);
		case WorksheetFunctionCode.MAP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			Cursor2 view = FunctionRewriter.BuildSequenceFunction(context, mode, this);
			if (view.IsScalar())
			{
				return 4294967297L;
			}
			return ExpressionBase2.ajor(view.Rows(), view.Columns());
		}
		case WorksheetFunctionCode.BYROW:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, true, this);
			if (view.IsScalar())
			{
				return 4294967297L;
			}
			return ExpressionBase2.ajor(view.Rows(), view.Columns());
		}
		case WorksheetFunctionCode.BYCOL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, false, this);
			if (view.IsScalar())
			{
				return 4294967297L;
			}
			return ExpressionBase2.ajor(view.Rows(), view.Columns());
		}
		case WorksheetFunctionCode.MAKEARRAY:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			// MAKEARRAY first combines its two size arguments. When both give the default, the
			// literal counts are read.
			long bits = ExpressionBase2.ajor(arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)), arguments[1].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
			if (bits != 4294967297L)
			{
				return bits;
			}
			NumberValue count = arguments[0].ResolveWith(context, (ConversionMode)15);
			bits = 1L;
			if (count != null)
			{
				bits = count.aiuk();
				if (bits > 0L)
				{
					count = arguments[1].ResolveWith(context, (ConversionMode)15);
					if (count != null && count.aiuk() > 0L)
					{
						// Both counts must be positive. Example: MAKEARRAY(2, 3, f) returns
						// ajor(2, 3). A zero, negative or non-number count gives the default.
						return ExpressionBase2.ajor((int)bits, count.aiuk());
					}
				}
			}
			return 4294967297L;
		}
		case WorksheetFunctionCode.EXPAND:
		{
			FormulaValue2 expanded = FunctionLibrary.EvaluateExpandArray(arguments[0].ResolveOperand(context, ArrayFormulaHelpers.bqoc((ValueKind6)64)), arguments, context);
			if (expanded.nqn())
			{
				return 4294967297L;
			}
			ReferenceOperator dimensions = (ReferenceOperator)expanded;
			return ExpressionBase2.ajor(((NumberValue)dimensions.GetLeft()).aiuk(), ((NumberValue)dimensions.GetRight()).aiuk());
		}
		case WorksheetFunctionCode.HLOOKUP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			long bits = arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			long indexBits = arguments[2].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			// When the lookup value's bits differ from the row index's, the part under mask
			// 1152921500311879680L becomes the larger of the two, and the part under 268435455L is
			// kept from the lookup value.
			if (bits != indexBits)
			{
				bits = (Math.Max(bits & 1152921500311879680L, indexBits & 1152921500311879680L) | (bits & 268435455L));
			}
			// The table argument is then folded in under kind 96, and each argument after the
			// third under kind 64.
			bits = ExpressionBase2.ajor(bits, arguments[1].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
			if (arguments.Length > 3)
			{
				for (int i = 3; i < arguments.Length; i++)
				{
					bits = ExpressionBase2.ajor(bits, arguments[i].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
				}
			}
			return bits;
		}
		case WorksheetFunctionCode.VLOOKUP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			long bits = arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			long indexBits = arguments[2].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			if (bits != indexBits)
			{
				// VLOOKUP mirrors HLOOKUP: the 1152921500311879680L part comes from the lookup
				// value, and the 268435455L part is the larger of the two.
				bits = ((bits & 1152921500311879680L) | Math.Max(bits & 268435455L, indexBits & 268435455L));
			}
			bits = ExpressionBase2.ajor(bits, arguments[1].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)96)));
			if (arguments.Length > 3)
			{
				for (int i = 3; i < arguments.Length; i++)
				{
					bits = ExpressionBase2.ajor(bits, arguments[i].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
				}
			}
			return bits;
		}
		case WorksheetFunctionCode.XLOOKUP:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			// XLOOKUP reports only its lookup value.
			return arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		case WorksheetFunctionCode.SPECIAL_BASE_XLWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			// This code is evaluated through IndexingOps and cached before its bits are read.
			FormulaValue2 indexed = IndexingOps.IndexWithArguments(arguments, context);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = indexed;
			return indexed.GetFlagBits(context, mode);
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (arguments.Length == 2 && arguments[0].IsArrayResult(context, mode)))
			{
				return 4294967297L;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.GetFlagBits(context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (arguments.Length == 2 && arguments[0].IsSingleResult(context, mode)))
			{
				return 4294967297L;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.GetFlagBits(context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				return 4294967297L;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.GetFlagBits(context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				return 4294967297L;
			}
			// A default condition is resolved so the chosen branch can answer. Otherwise the
			// condition's bits are combined with both branches', each under kind 64.
			long bits = arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
			if (bits != 4294967297L)
			{
				bits = ExpressionBase2.ajor(bits, arguments[1].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
				if (arguments.Length > 2)
				{
					bits = ExpressionBase2.ajor(bits, arguments[2].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64)));
				}
				return bits;
			}
			FormulaValue2 branch = arguments[0].Resolve(context);
			if (!branch.nqn())
			{
				branch = branch.CastTo(context);
				if (branch == null)
				{
					branch = ErrorValue.agsc;
				}
				else if (((BoolValue)branch).IsTrue())
				{
					branch = arguments[1];
				}
				else
				{
					branch = (arguments.Length < 3) ? BoolValue.FalseInstance : arguments[2];
				}
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = branch;
			return branch.GetFlagBits(context, mode);
		}
		default:
		{
			ValueKind6 kind = info.uvs().Peek(0);
			// A first argument expected as kind 96 contributes the default without being asked;
			// every later argument is asked under its own expected kind.
			long bits = (kind == (ValueKind6)96) ? 4294967297L : arguments[0].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, kind));
			for (int i = 1; i < arguments.Length; i++)
			{
				bits = ExpressionBase2.ajor(bits, arguments[i].GetFlagBits(context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i))));
			}
			if (bits != 4294967297L)
			{
				return bits;
			}
			if (((IIndexAccess)info.uvs()).Get() != (ValueKind6)64)
			{
				// A cache is made only when none exists, as in the other queries.
				if (cache == null)
				{
					cache = new CalcCache();
				}
				return Calculate(context).GetFlagBits(context, mode);
			}
			return 4294967297L;
		}
		}
	}

	public override FormulaValue2 ResolveWithSize(int[] size, EvalContext3 context, int mode)
	{
		// size is in/out. On entry size[0] and size[1] give the row and column position wanted; on
		// return they hold the rows and columns of the result. The returned node is the value at
		// that position or a call rewritten for it.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.ResolveWithSize(size, context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.ResolveWithSize(size, context, mode);
		}
		// A call without arguments reports 1x1 and stays as it is.
		if (arguments == null || arguments.Length < 1)
		{
			size[0] = 1;
			size[1] = 1;
			return this;
		}
		switch (info.uvr())
		{
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			size[0] = 1;
			size[1] = 1;
			return this;
		case WorksheetFunctionCode.ROW:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			// ROW only tracks rows, so size[1] is zeroed before and after its argument is resolved
			// under kind 32.
			size[1] = 0;
			FormulaValue2 resolved = arguments[0].ResolveWithSize(size, context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
			size[1] = 0;
			// ROW stays as is when the argument did not change or spans a single row; otherwise a
			// new ROW over the resolved element is returned.
			if (resolved == arguments[0] || size[0] == 1)
			{
				return this;
			}
			FormulaValue2[] single = new FormulaValue2[1];
			single[0] = resolved;
			return new FormulaFunction(resultClass, info, single);
		}
		case WorksheetFunctionCode.COLUMN:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			// COLUMN mirrors ROW, zeroing size[0] and tracking columns.
			size[0] = 0;
			FormulaValue2 resolved = arguments[0].ResolveWithSize(size, context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
			size[0] = 0;
			if (resolved == arguments[0] || size[1] == 1)
			{
				return this;
			}
			FormulaValue2[] single = new FormulaValue2[1];
			single[0] = resolved;
			return new FormulaFunction(resultClass, info, single);
		}
		case WorksheetFunctionCode.TRANSPOSE:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			// TRANSPOSE swaps the position before asking its argument and swaps the reported size
			// back afterwards. Example: position (2, 0) is asked as (0, 2).
			int swap = size[0];
			size[0] = size[1];
			size[1] = swap;
			FormulaValue2 resolved = arguments[0].ResolveWithSize(size, context, mode);
			swap = size[0];
			size[0] = size[1];
			size[1] = swap;
			return resolved;
		}
		case WorksheetFunctionCode.OFFSET:
		case WorksheetFunctionCode.INDIRECT:
		{
			// OFFSET and INDIRECT build their full cursor, report its dimensions and return the
			// element at the incoming position.
			Cursor2 view = ResolveOperand(context, mode);
			int row = size[0];
			int column = size[1];
			size[0] = view.Rows();
			size[1] = view.Columns();
			return view.GetElement(row, column);
		}
		case WorksheetFunctionCode.SUBTOTAL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			// SUBTOTAL resolves its arguments with alwk cleared when it was set, then restores it.
			if (!context.alwk)
			{
				return ResolveArgumentsWithSize(size, context, mode);
			}
			context.alwk = false;
			FormulaValue2 resolved = ResolveArgumentsWithSize(size, context, mode);
			context.alwk = true;
			return resolved;
		}
		case WorksheetFunctionCode.IFS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			Cursor2 view = ResolveOperand(context, mode);
			// The element is read at the incoming position before size is overwritten with the
			// cursor's dimensions.
			FormulaValue2 element = view.GetElement(size[0], size[1]);
			size[0] = view.Rows();
			size[1] = view.Columns();
			return element;
		}
		case WorksheetFunctionCode.SCAN:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null)
			{
				size[0] = 1;
				size[1] = 1;
				return ErrorValue.agsc;
			}
			Cursor2 view = ResolveOperand(context, mode);
			FormulaValue2 element = view.GetElement(size[0], size[1]);
			size[0] = view.Rows();
			size[1] = view.Columns();
			return element;
		}
		case WorksheetFunctionCode.REDUCE:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null)
			{
				size[0] = 1;
				size[1] = 1;
				return ErrorValue.agsc;
			}
			// REDUCE delegates to the aggregate it builds, after the same wrap and lambda checks
			// as SCAN.
			return FunctionRewriter.BuildAggregateFunction(this, context).ResolveWithSize(size, context, mode);
		}
		case WorksheetFunctionCode.MAP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSequenceFunction(context, mode, this);
			FormulaValue2 element = view.GetElement(size[0], size[1]);
			size[0] = view.Rows();
			size[1] = view.Columns();
			return element;
		}
		case WorksheetFunctionCode.BYROW:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, true, this);
			FormulaValue2 element = view.GetElement(size[0], size[1]);
			size[0] = view.Rows();
			size[1] = view.Columns();
			return element;
		}
		case WorksheetFunctionCode.BYCOL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, false, this);
			FormulaValue2 element = view.GetElement(size[0], size[1]);
			size[0] = view.Rows();
			size[1] = view.Columns();
			return element;
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (arguments.Length == 2 && arguments[0].IsArrayResult(context, mode)))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveWithSize(size, context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (arguments.Length == 2 && arguments[0].IsSingleResult(context, mode)))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveWithSize(size, context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.ResolveWithSize(size, context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			// The incoming position is kept so that each part can be resolved from it.
			int savedRow = size[0];
			int savedColumn = size[1];
			FormulaValue2 condition = arguments[0].ResolveWithSize(size, context, mode).Resolve(context);
			// A condition that is not 1x1 makes the reported size the largest over the condition
			// and both branches. Example: a 3x1 condition and a 2x4 true branch give 3x4; the
			// branch chosen by the condition's value at this position is returned.
			if (size[0] != 1 || size[1] != 1)
			{
				int rows = size[0];
				int columns = size[1];
				size[0] = savedRow;
				size[1] = savedColumn;
				FormulaValue2 whenTrue = arguments[1].ResolveWithSize(size, context, mode);
				if (rows < size[0])
				{
					rows = size[0];
				}
				if (columns < size[1])
				{
					columns = size[1];
				}
				FormulaValue2 whenFalse;
				if (arguments.Length < 3)
				{
					// A missing false branch is the FALSE instance and does not widen the size.
					whenFalse = BoolValue.FalseInstance;
				}
				else
				{
					size[0] = savedRow;
					size[1] = savedColumn;
					whenFalse = arguments[2].ResolveWithSize(size, context, mode);
					if (rows < size[0])
					{
						rows = size[0];
					}
					if (columns < size[1])
					{
						columns = size[1];
					}
				}
				size[0] = rows;
				size[1] = columns;
				// An error at this position wins over both branches.
				if (condition.nqn())
				{
					return condition;
				}
				condition = condition.CastTo(context);
				if (condition == null)
				{
					return ErrorValue.agsc;
				}
				if (((BoolValue)condition).IsTrue())
				{
					return whenTrue;
				}
				return whenFalse;
			}
			else
			{
				// With a 1x1 condition only the chosen branch is resolved, and it reports its own
				// size.
				if (condition.nqn())
				{
					return condition;
				}
				condition = condition.CastTo(context);
				if (condition == null)
				{
					size[0] = 1;
					size[1] = 1;
					return ErrorValue.agsc;
				}
				if (((BoolValue)condition).IsTrue())
				{
					size[0] = savedRow;
					size[1] = savedColumn;
					return arguments[1].ResolveWithSize(size, context, mode);
				}
				// FALSE without a third argument reports 1x1.
				if (arguments.Length < 3)
				{
					size[0] = 1;
					size[1] = 1;
					return BoolValue.FalseInstance;
				}
				size[0] = savedRow;
				size[1] = savedColumn;
				return arguments[2].ResolveWithSize(size, context, mode);
			}
		}
		default:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				size[1] = 1;
				return this;
			}
			return ResolveArgumentsWithSize(size, context, mode);
		}
	}

	public override FormulaValue2 ResolveRowRange(int[] size, EvalContext3 context, int mode)
	{
		// size[0] alone is in/out here: the row index wanted on entry, the row count on return.
		// The result is that row, or a call rewritten for it.
		if (cache != null && cache.sof != null)
		{
			return cache.sof.ResolveRowRange(size, context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.ResolveRowRange(size, context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			size[0] = 1;
			return this;
		}
		switch (info.uvr())
		{
		case WorksheetFunctionCode.COLUMN:
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			size[0] = 1;
			return this;
		case WorksheetFunctionCode.ROW:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			// ROW resolves its argument's row range under kind 32 and stays as is when nothing
			// changed or only one row results.
			FormulaValue2 resolved = arguments[0].ResolveRowRange(size, context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
			if (resolved == arguments[0] || size[0] == 1)
			{
				return this;
			}
			FormulaValue2[] single = new FormulaValue2[1];
			single[0] = resolved;
			return new FormulaFunction(resultClass, info, single);
		}
		case WorksheetFunctionCode.TRANSPOSE:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			// TRANSPOSE answers with its argument's column range.
			return arguments[0].ResolveColumnRange(size, context, mode);
		case WorksheetFunctionCode.OFFSET:
		case WorksheetFunctionCode.INDIRECT:
		{
			// The row at the incoming index is wrapped as an array and the cursor's row count
			// reported.
			Cursor2 view = ResolveOperand(context, mode);
			int row = size[0];
			size[0] = view.Rows();
			return ArrayWrapper.Create(view.Row(row));
		}
		case WorksheetFunctionCode.SUBTOTAL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (!context.alwk)
			{
				return ResolveArgumentsRowRange(size, context, mode);
			}
			context.alwk = false;
			FormulaValue2 resolved = ResolveArgumentsRowRange(size, context, mode);
			context.alwk = true;
			return resolved;
		}
		case WorksheetFunctionCode.IFS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = ResolveOperand(context, mode);
			// As in ResolveWithSize, the row is taken before size[0] is overwritten.
			FormulaValue2 row = ArrayWrapper.Create(view.Row(size[0]));
			size[0] = view.Rows();
			return row;
		}
		case WorksheetFunctionCode.SCAN:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			Cursor2 view = ResolveOperand(context, mode);
			FormulaValue2 row = ArrayWrapper.Create(view.Row(size[0]));
			size[0] = view.Rows();
			return row;
		}
		case WorksheetFunctionCode.REDUCE:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			return FunctionRewriter.BuildAggregateFunction(this, context).ResolveRowRange(size, context, mode);
		}
		case WorksheetFunctionCode.MAP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSequenceFunction(context, mode, this);
			FormulaValue2 row = ArrayWrapper.Create(view.Row(size[0]));
			size[0] = view.Rows();
			return row;
		}
		case WorksheetFunctionCode.BYROW:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, true, this);
			FormulaValue2 row = ArrayWrapper.Create(view.Row(size[0]));
			size[0] = view.Rows();
			return row;
		}
		case WorksheetFunctionCode.BYCOL:
			// BYCOL reports a single row here.
			size[0] = 1;
			return this;
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			// CHOOSEROWS answers with this node and one row when bqoc(mode) is true, when it has
			// two arguments, or when its argument is a single result.
			if (ArrayFormulaHelpers.bqoc(mode) || arguments.Length == 2 || arguments[0].IsSingleResult(context, mode))
			{
				size[0] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveRowRange(size, context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || arguments[0].IsSingleResult(context, mode))
			{
				size[0] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveRowRange(size, context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.ResolveRowRange(size, context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				size[0] = 1;
				return this;
			}
			if (!arguments[0].IsNumericResult(context, mode))
			{
				return ResolveArgumentsRowRange(size, context, mode);
			}
			// The condition is converted with CastTo directly, without being resolved first.
			FormulaValue2 condition = arguments[0].CastTo(context);
			if (condition == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			if (((BoolValue)condition).IsTrue())
			{
				return arguments[1].ResolveRowRange(size, context, mode);
			}
			if (arguments.Length < 3)
			{
				size[0] = 1;
				return BoolValue.FalseInstance;
			}
			return arguments[2].ResolveRowRange(size, context, mode);
		}
		default:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			return ResolveArgumentsRowRange(size, context, mode);
		}
	}

	/// <summary>
	/// Column counterpart of ResolveRowRange: size[0] is the column index on entry and the column
	/// count on return.
	/// </summary>
	public override FormulaValue2 ResolveColumnRange(int[] size, EvalContext3 context, int mode)
	{
		if (cache != null && cache.sof != null)
		{
			return cache.sof.ResolveColumnRange(size, context, mode);
		}
		FormulaValue2 custom = ResolveCustomResult(context);
		if (custom != null)
		{
			return custom.ResolveColumnRange(size, context, mode);
		}
		if (arguments == null || arguments.Length < 1)
		{
			size[0] = 1;
			return this;
		}
		switch (info.uvr())
		{
		case WorksheetFunctionCode.ROW:
		case WorksheetFunctionCode.LAMBDA:
		case WorksheetFunctionCode.SINGLE:
			size[0] = 1;
			return this;
		case WorksheetFunctionCode.COLUMN:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			FormulaValue2 resolved = arguments[0].ResolveColumnRange(size, context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)32));
			if (resolved == arguments[0] || size[0] == 1)
			{
				return this;
			}
			FormulaValue2[] single = new FormulaValue2[1];
			single[0] = resolved;
			return new FormulaFunction(resultClass, info, single);
		}
		case WorksheetFunctionCode.TRANSPOSE:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			// TRANSPOSE answers with its argument's row range.
			return arguments[0].ResolveRowRange(size, context, mode);
		case WorksheetFunctionCode.OFFSET:
		case WorksheetFunctionCode.INDIRECT:
		{
			Cursor2 view = ResolveOperand(context, mode);
			// The column at the incoming index is wrapped as an array and the cursor's column
			// count reported.
			int column = size[0];
			size[0] = view.Columns();
			return ArrayWrapper.Create(view.Column(column));
		}
		case WorksheetFunctionCode.SUBTOTAL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (!context.alwk)
			{
				return ResolveArgumentsColumnRange(size, context, mode);
			}
			context.alwk = false;
			FormulaValue2 resolved = ResolveArgumentsColumnRange(size, context, mode);
			context.alwk = true;
			return resolved;
		}
		case WorksheetFunctionCode.IFS:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = ResolveOperand(context, mode);
			// The column index comes from size[0]. The array case above sets size[0] as
			// well.
			FormulaValue2 column = ArrayWrapper.Create(view.Column(size[0]));
			size[0] = view.Columns();
			return column;
		}
		case WorksheetFunctionCode.SCAN:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null || FunctionRewriter.ResolveLambdaTarget(context, arguments[0]) == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			Cursor2 view = ResolveOperand(context, mode);
			FormulaValue2 column = ArrayWrapper.Create(view.Column(size[0]));
			size[0] = view.Columns();
			return column;
		}
		case WorksheetFunctionCode.REDUCE:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (FunctionRewriter.FindLambdaCall(arguments[2], 3, context) == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			return FunctionRewriter.BuildAggregateFunction(this, context).ResolveColumnRange(size, context, mode);
		}
		case WorksheetFunctionCode.MAP:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSequenceFunction(context, mode, this);
			FormulaValue2 column = ArrayWrapper.Create(view.Column(size[0]));
			size[0] = view.Columns();
			return column;
		}
		case WorksheetFunctionCode.BYROW:
			// BYROW reports a single column here.
			size[0] = 1;
			return this;
		case WorksheetFunctionCode.BYCOL:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			Cursor2 view = FunctionRewriter.BuildSearchFunction(context, mode, false, this);
			FormulaValue2 column = ArrayWrapper.Create(view.Column(size[0]));
			size[0] = view.Columns();
			return column;
		}
		case WorksheetFunctionCode.CHOOSEROWS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || arguments[0].IsArrayResult(context, mode))
			{
				size[0] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, true);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveColumnRange(size, context, mode);
		}
		case WorksheetFunctionCode.CHOOSECOLS:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || arguments.Length == 2 || arguments[0].IsArrayResult(context, mode))
			{
				size[0] = 1;
				return this;
			}
			FormulaValue2 selected = WorksheetFunctions.EvaluateSelectPositions(arguments, context, false);
			if (cache == null)
			{
				cache = new CalcCache();
			}
			cache.sof = selected;
			return selected.ResolveColumnRange(size, context, mode);
		}
		case WorksheetFunctionCode.TEXTSPLIT:
		{
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			if (cache == null)
			{
				cache = new CalcCache();
			}
			FormulaValue2 split = FunctionLibrary.EvaluateTextSplit(arguments, context, false);
			cache.sof = split;
			return split.ResolveColumnRange(size, context, mode);
		}
		case WorksheetFunctionCode.IF:
		{
			if (ArrayFormulaHelpers.bqoc(mode) || (context.alwn && ArrayFormulaHelpers.bqod(mode) != (ValueKind6)64))
			{
				size[0] = 1;
				return this;
			}
			if (!arguments[0].IsNumericResult(context, mode))
			{
				return ResolveArgumentsColumnRange(size, context, mode);
			}
			FormulaValue2 condition = arguments[0].CastTo(context);
			if (condition == null)
			{
				size[0] = 1;
				return ErrorValue.agsc;
			}
			if (((BoolValue)condition).IsTrue())
			{
				return arguments[1].ResolveColumnRange(size, context, mode);
			}
			if (arguments.Length < 3)
			{
				size[0] = 1;
				return BoolValue.FalseInstance;
			}
			return arguments[2].ResolveColumnRange(size, context, mode);
		}
		default:
			if (ArrayFormulaHelpers.bqoc(mode))
			{
				size[0] = 1;
				return this;
			}
			return ResolveArgumentsColumnRange(size, context, mode);
		}
	}

	/// <summary>
	/// Resolves one argument for the cursor paths. A kind-64 argument can be wrapped as it is
	/// instead of resolved.
	/// </summary>
	private Cursor2 ResolveArgument(int index, EvalContext3 context, int mode)
	{
		ValueKind6 kind = info.uvs().Peek(index);
		FormulaValue2 argument = arguments[index];
		// Wrapping applies only when the argument is expected as 64, alwj is false and this call's
		// class is 64. Mode bit 1 must also be clear, bqod(mode) must be 64, and the argument must
		// carry no error argument.
		if (kind == (ValueKind6)64 && !context.alwj && ResultClass() == (ValueKind6)64 && (mode & 1) == 0 && ArrayFormulaHelpers.bqod(mode) == (ValueKind6)64 && !argument.HasErrorArgument(context))
		{
			return new ArrayReference(argument, ((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, false);
		}
		return argument.ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, kind));
	}

	/// <summary>
	/// Resolves every argument at the position in size and merges their reported sizes. The result
	/// is a call over the resolved arguments, or the calculated value for functions whose kind is
	/// not 64.
	/// </summary>
	private FormulaValue2 ResolveArgumentsWithSize(int[] size, EvalContext3 context, int mode)
	{
		if (arguments.Length == 1)
		{
			// A single argument reports its own size. A changed argument gives a new call over it.
			FormulaValue2 resolved = arguments[0].ResolveWithSize(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(0)));
			if (resolved != arguments[0])
			{
				FormulaValue2[] single = new FormulaValue2[1];
				single[0] = resolved;
				return new FormulaFunction(resultClass, info, single);
			}
			return this;
		}
		else
		{
			int savedRow = size[0];
			int savedColumn = size[1];
			int rows = 1;
			int columns = 1;
			FormulaValue2[] changed = null;
			// Each argument starts from the saved position, last to first. Arguments returned
			// unchanged do not widen the size.
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				FormulaValue2 resolved = arguments[i].ResolveWithSize(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i)));
				if (resolved == arguments[i])
				{
					size[0] = savedRow;
					size[1] = savedColumn;
				}
				else
				{
					if (rows < size[0])
					{
						rows = size[0];
					}
					if (columns < size[1])
					{
						columns = size[1];
					}
					size[0] = savedRow;
					size[1] = savedColumn;
					// The argument array is copied once, at the first change, and only changed
					// slots are replaced afterwards.
					if (changed == null)
					{
						changed = new FormulaValue2[arguments.Length];
						Array.Copy(arguments, 0, changed, 0, changed.Length);
					}
					changed[i] = resolved;
				}
			}
			// A merged size above 1x1 can only come from changed arguments, so changed is set
			// here. Example: arguments sized 2x1 and 1x3 report 2x3.
			if (rows > 1 || columns > 1)
			{
				size[0] = rows;
				size[1] = columns;
				return new FormulaFunction(resultClass, info, changed);
			}
			// Kind-64 functions report 1x1 and stay unevaluated as a call.
			if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)64)
			{
				size[0] = rows;
				size[1] = columns;
				if (changed != null)
				{
					return new FormulaFunction(resultClass, info, changed);
				}
				return this;
			}
			else
			{
				// Other functions are calculated now. This node first gets a cache so its value is
				// kept, while a new call over the changed arguments does not.
				FormulaValue2 function;
				if (changed == null)
				{
					function = this;
					if (cache == null)
					{
						cache = new CalcCache();
					}
				}
				else
				{
					function = new FormulaFunction(resultClass, info, changed);
				}
				return function.Calculate(context).ResolveWithSize(size, context, mode);
			}
		}
	}

	/// <summary>
	/// Row-range counterpart of ResolveArgumentsWithSize, tracking only size[0].
	/// </summary>
	private FormulaValue2 ResolveArgumentsRowRange(int[] size, EvalContext3 context, int mode)
	{
		if (arguments.Length == 1)
		{
			FormulaValue2 resolved = arguments[0].ResolveRowRange(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(0)));
			if (resolved != arguments[0])
			{
				FormulaValue2[] single = new FormulaValue2[1];
				single[0] = resolved;
				return new FormulaFunction(resultClass, info, single);
			}
			return this;
		}
		else
		{
			int saved = size[0];
			int count = 1;
			FormulaValue2[] changed = null;
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				FormulaValue2 resolved = arguments[i].ResolveRowRange(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i)));
				if (resolved == arguments[i])
				{
					size[0] = saved;
				}
				else
				{
					if (count < size[0])
					{
						count = size[0];
					}
					size[0] = saved;
					if (changed == null)
					{
						changed = new FormulaValue2[arguments.Length];
						Array.Copy(arguments, 0, changed, 0, changed.Length);
					}
					changed[i] = resolved;
				}
			}
			if (count > 1)
			{
				size[0] = count;
				return new FormulaFunction(resultClass, info, changed);
			}
			if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)64)
			{
				size[0] = count;
				if (changed != null)
				{
					return new FormulaFunction(resultClass, info, changed);
				}
				return this;
			}
			else
			{
				FormulaValue2 function;
				if (changed == null)
				{
					function = this;
					if (cache == null)
					{
						cache = new CalcCache();
					}
				}
				else
				{
					function = new FormulaFunction(resultClass, info, changed);
				}
				return function.Calculate(context).ResolveRowRange(size, context, mode);
			}
		}
	}

	/// <summary>
	/// Column-range counterpart of ResolveArgumentsWithSize, tracking only size[0].
	/// </summary>
	private FormulaValue2 ResolveArgumentsColumnRange(int[] size, EvalContext3 context, int mode)
	{
		if (arguments.Length == 1)
		{
			FormulaValue2 resolved = arguments[0].ResolveColumnRange(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(0)));
			if (resolved != arguments[0])
			{
				FormulaValue2[] single = new FormulaValue2[1];
				single[0] = resolved;
				return new FormulaFunction(resultClass, info, single);
			}
			return this;
		}
		else
		{
			int saved = size[0];
			int count = 1;
			FormulaValue2[] changed = null;
			for (int i = arguments.Length - 1; i > -1; i--)
			{
				FormulaValue2 resolved = arguments[i].ResolveColumnRange(size, context, ArrayFormulaHelpers.bqoc(mode, info.uvs().Peek(i)));
				if (resolved == arguments[i])
				{
					size[0] = saved;
				}
				else
				{
					if (count < size[0])
					{
						count = size[0];
					}
					size[0] = saved;
					if (changed == null)
					{
						changed = new FormulaValue2[arguments.Length];
						Array.Copy(arguments, 0, changed, 0, changed.Length);
					}
					changed[i] = resolved;
				}
			}
			if (count > 1)
			{
				size[0] = count;
				return new FormulaFunction(resultClass, info, changed);
			}
			if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)64)
			{
				size[0] = count;
				if (changed != null)
				{
					return new FormulaFunction(resultClass, info, changed);
				}
				return this;
			}
			else
			{
				FormulaValue2 function;
				if (changed == null)
				{
					function = this;
					if (cache == null)
					{
						cache = new CalcCache();
					}
				}
				else
				{
					function = new FormulaFunction(resultClass, info, changed);
				}
				return function.Calculate(context).ResolveColumnRange(size, context, mode);
			}
		}
	}

	/// <summary>
	/// Rebuilds the call when chaining failed. The first chain result that differs from its
	/// argument, and is not that argument's own cached value, gives a new call over the results
	/// sharing this cache. Otherwise this node is resolved or wrapped.
	/// </summary>
	private Cursor2 RebuildFromChain(ChainBuilder chain, EvalContext3 context, int mode)
	{
		FormulaValue2[] results = chain.GetResults();
		for (int i = 0; i < results.Length; i++)
		{
			if (arguments[i] != results[i])
			{
				if (arguments[i].Cache() == null || arguments[i].Cache().sof != results[i])
				{
					// When there are fewer results than arguments, the slot just after the last
					// result is filled from the arguments. Example: two results and three
					// arguments give results[0], results[1], arguments[2].
					if (results.Length < arguments.Length)
					{
						FormulaValue2[] padded = new FormulaValue2[arguments.Length];
						Array.Copy(results, 0, padded, 0, results.Length);
						padded[results.Length] = arguments[results.Length];
						results = padded;
					}
					FormulaFunction function = new FormulaFunction(resultClass, info, results);
					if (cache == null)
					{
						cache = new CalcCache();
					}
					function.cache = cache;
					return function.ResolveOrWrap(context, mode);
				}
			}
		}
		return ResolveOrWrap(context, mode);
	}

	/// <summary>
	/// Kind-64 functions, and any call when bqoc(mode) is true, are wrapped as they are. Others are
	/// calculated, cached in sof, and turned into a cursor, marked with layout 96 for kind-96
	/// functions.
	/// </summary>
	private Cursor2 ResolveOrWrap(EvalContext3 context, int mode)
	{
		if (ArrayFormulaHelpers.bqoc(mode) || ((IIndexAccess)info.uvs()).Get() == (ValueKind6)64)
		{
			return new ArrayReference(this, ((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, false);
		}
		else
		{
			FormulaValue2 result = Calculate(context);
			if (cache != null)
			{
				cache.sof = result;
			}
			Cursor2 view = result.ResolveOperand(context, mode);
			if (((IIndexAccess)info.uvs()).Get() == (ValueKind6)96)
			{
				view.SetLayoutKind((ValueKind6)96);
			}
			return view;
		}
	}

	/// <summary>
	/// Wraps this node as an array reference with kind bqod(mode). On an open alwm path with
	/// nonzero alws, context.alws is first narrowed by ResolveFlags.
	/// </summary>
	private ArrayReference WrapSelf(EvalContext3 context, int mode)
	{
		if (context.alwm && context.alws != (CacheKind)0 && cache.sog != fuo.azlw)
		{
			context.alws &= ResolveFlags(context, true);
		}
		return new ArrayReference(this, ArrayFormulaHelpers.bqod(mode), ValueKind4.Function, false);
	}

	/// <summary>
	/// Combines two argument cursors. Two scalars settle the path and give one call. One scalar and
	/// one array iterate the array with the scalar fixed in its slot, and two arrays are paired
	/// element by element. Open alwm paths store the result through son.
	/// </summary>
	private Cursor2 CombinePair(Cursor2 first, Cursor2 second, EvalContext3 context, int mode, CacheKind savedFlags)
	{
		Cursor2 result;
		if (first.IsScalar())
		{
			if (second.IsScalar())
			{
				if (context.alwm && cache.sog != fuo.azlw)
				{
					cache.sog = fuo.azlw;
					context.alww(savedFlags);
				}
				// Scalars that are still the original argument nodes need no new call.
				if (first.GetElement(0, 0) == arguments[0] && second.GetElement(0, 0) == arguments[1])
				{
					return ResolveOrWrap(context, mode);
				}
				FormulaValue2[] pair = new FormulaValue2[]
				{
					first.GetElement(0, 0),
					second.GetElement(0, 0)
				};
				FormulaFunction function = new FormulaFunction(resultClass, info, pair);
				if (cache == null)
				{
					cache = new CalcCache();
				}
				// The new call shares this node's cache so its value is kept here.
				function.cache = cache;
				return function.ResolveOrWrap(context, mode);
			}
			else
			{
				FormulaValue2[] pair = new FormulaValue2[]
				{
					first.GetElement(0, 0),
					null
				};
				// The last ArrayBackedNode argument is the index of the slot left null for the
				// iterated values: 1 here and 0 in the mirrored case.
				result = new CachedCellView(((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, second, new ArrayBackedNode(context, this, pair, context.adrq, context.adrr, 1), context);
			}
		}
		else if (second.IsScalar())
		{
			FormulaValue2[] pair = new FormulaValue2[]
			{
				null,
				second.GetElement(0, 0)
			};
			result = new CachedCellView(((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, first, new ArrayBackedNode(context, this, pair, context.adrq, context.adrr, 0), context);
		}
		else
		{
			// Two arrays go through bqoc with a PairedSlotNode that fills slots 0 and 1 from the
			// two cursors.
			result = ArrayFormulaHelpers.bqoc(((IIndexAccess)info.uvs()).Get(), ValueKind4.Function, first, second, context, (ICursorSet)new PairedSlotNode(context, this, new FormulaValue2[2], context.adrq, (int)context.adrr, 0, 1));
		}
		if (context.alwm && cache.sog != fuo.azlw)
		{
			result = cache.son(result, context);
			context.alww(savedFlags);
		}
		return result;
	}

	/// <summary>
	/// Resolves an IF branch for array pairing. A branch that is not a cell reference, and whose
	/// ResultClass and value class are both not 32, is resolved directly under kind 64.
	/// </summary>
	private Cursor2 ResolveBranch(int index, EvalContext3 context, int mode)
	{
		FormulaValue2 branch = arguments[index];
		if (!branch.IsCellReference() && branch.ResultClass() != (ValueKind6)32 && branch.ResolveValueClass(context) != (ValueKind6)32)
		{
			return branch.ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		}
		Cursor2 view = branch.ResolveOperand(context, ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64));
		// Otherwise a three-slot call of the same function with class 96 is built. Slot 0 gets a
		// criteria expression of the element against aiug, slot 1 gets aiug, and slot 2 gets the
		// element.
		FormulaValue2[] slots = new FormulaValue2[3];
		slots[1] = NumberValue.aiug;
		FormulaFunction function = new FormulaFunction((ValueKind6)96, info, slots);
		if (view.IsScalar())
		{
			FormulaValue2 element = view.GetElement(0, 0);
			CriteriaExpression criteria = CriteriaExpression.MakeNone();
			criteria.SetLeft(element);
			criteria.SetRight(NumberValue.aiug);
			slots[0] = criteria;
			slots[2] = element;
			// A scalar branch wraps that call with the view's layout, order and contiguity.
			return new ArrayReference(function, view.Layout(), view.Order(), view.IsContiguous());
		}
		// An array branch feeds slots 0 and 2 through a PairedSlotNode over a CachedCellView built
		// from a DeferredOperand. The view's Diagonal is passed alongside.
		DeferredOperand operand = new DeferredOperand(context, CriteriaExpression.MakeNone(), context.adrq, context.adrr, NumberValue.aiug);
		Cursor2 wrapped = new CachedCellView(view.Layout(), ValueKind4.Function, view, operand, context);
		PairedSlotNode slotNode = new PairedSlotNode(context, function, slots, context.adrq, (int)context.adrr, 0, 2);
		return new ArrayResultNode((ValueKind6)32, ValueKind4.Function, wrapped, view.Diagonal(context), slotNode, context);
	}

	/// <summary>
	/// Tests OFFSET's first argument and optional height and width for a shape on the given axis;
	/// this file calls it with axis 0 only. Function sources pass unless their kind is 32, operator
	/// sources unless their class is 32, and other unknown kinds pass at once.
	/// </summary>
	private bool CheckOffsetShape(EvalContext3 context, int mode, byte axis)
	{
		FormulaValue2 source = arguments[0];
		ValueKind4 kind = source.Kind();
		switch (kind)
		{
		case ValueKind4.Function:
			if (((IIndexAccess)((FormulaFunction)source).info.uvs()).Get() == (ValueKind6)32)
			{
				return false;
			}
			return true;
		case ValueKind4.Operator:
			if (((FormulaNodeBase)source).ResultClass() != (ValueKind6)32)
			{
				return true;
			}
			break;
		case ValueKind4.Reference:
		case ValueKind4.Name:
		case (ValueKind4)21:
		case (ValueKind4)22:
			break;
		default:
			return true;
		}
		// The shape queries below are asked under kind 64.
		mode = ArrayFormulaHelpers.bqoc(mode, (ValueKind6)64);
		// Without a height, axis 1 uses IsSingleResult, axis 0 IsNumericResult, and any other axis
		// IsArrayResult.
		if (arguments.Length < 4)
		{
			switch (axis)
			{
			case 1:
				return source.IsSingleResult(context, mode);
			case 0:
				return source.IsNumericResult(context, mode);
			}
			return source.IsArrayResult(context, mode);
		}
		else
		{
			// A height or width that ToOptionValue cannot read comes back as -1 and fails.
			// Example: OFFSET(A1:B5,1,0,1,1) reads height 1 and width 1 and passes on axis 0.
			int height = ToOptionValue(arguments[3], context);
			if (height < 0)
			{
				return false;
			}
			if (axis == 1)
			{
				return height == 1 || (height == 0 && source.IsSingleResult(context, mode));
			}
			if (arguments.Length < 5)
			{
				if (axis == 2)
				{
					return source.IsArrayResult(context, mode);
				}
				if (height == 1)
				{
					return source.IsArrayResult(context, mode);
				}
				// With height 0 and no width, the source itself must pass IsNumericResult.
				// Example: OFFSET(r,1,0,0) gives height 0 and asks r.
				return height == 0 && source.IsNumericResult(context, mode);
			}
			else
			{
				int width = ToOptionValue(arguments[4], context);
				if (axis == 2 || height == 1)
				{
					return width == 1 || (width == 0 && source.IsArrayResult(context, mode));
				}
				if (width < 0)
				{
					return false;
				}
				// Height 0 with width 0 falls back to the source. Height 0 with width 1 needs
				// IsSingleResult, and height 1 with width 0 needs IsArrayResult.
				if (height == 0)
				{
					if (width == 0)
					{
						return source.IsNumericResult(context, mode);
					}
					return width == 1 && source.IsSingleResult(context, mode);
				}
				else
				{
					if (width == 0)
					{
						return height == 1 && source.IsArrayResult(context, mode);
					}
					return height == 1 && width == 1;
				}
			}
		}
	}

	/// <summary>
	/// Reads a height or width argument as an int. Numbers are truncated; text and Booleans are
	/// converted, giving 1 when conversion fails. Errors give 1, and every other kind gives -1,
	/// which CheckOffsetShape rejects.
	/// </summary>
	private int ToOptionValue(FormulaValue2 value, EvalContext3 context)
	{
		ValueKind4 kind = value.Kind();
		switch (kind)
		{
		case ValueKind4.Double:
			return (int)((NumberValue)value).aiuj();
		case ValueKind4.String:
		case ValueKind4.Boolean:
		{
			NumberValue number = value.ResolveWith(context, (ConversionMode)15);
			if (number != null)
			{
				return (int)number.aiuj();
			}
			return 1;
		}
		case ValueKind4.Error:
			return 1;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Two calls match when they have the same result class, the same function name from uvq() and
	/// equal arguments by ArgumentsEqual. Caches are not compared.
	/// </summary>
	public override bool IsSameFunction(FormulaValue2 other)
	{
		if (other.Kind() != ValueKind4.Function)
		{
			return false;
		}
		FormulaFunction function = (FormulaFunction)other;
		if (resultClass != function.resultClass)
		{
			return false;
		}
		if (info.uvq() != function.info.uvq())
		{
			return false;
		}
		if (!ValueConverter2.ArgumentsEqual(arguments, function.arguments))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Depth-first search: this call is tested first, then each non-null argument from left to
	/// right, and the first match is returned. Null means no match.
	/// </summary>
	public override FormulaValue2 FindSubexpression(FormulaValue2 target)
	{
		if (IsSameFunction(target))
		{
			return this;
		}
		if (arguments != null && arguments.Length != 0)
		{
			for (int i = 0; i < arguments.Length; i++)
			{
				if (arguments[i] != null)
				{
					FormulaValue2 found = arguments[i].FindSubexpression(target);
					if (found != null)
					{
						return found;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the arguments from last to first. Priority 6 only visits them, skipping arguments
	/// expected as kind 96. Any other visitor may replace an argument with Current() when Accept
	/// returns true. AtEnd() stops either walk.
	/// </summary>
	public override void VisitArguments(NodeBase visitor)
	{
		if (arguments == null || arguments.Length < 1)
		{
			return;
		}
		if (visitor.GetPriority() == 6)
		{
			int i = arguments.Length - 1;
			while (i > -1)
			{
				if (info.uvs().Peek(i) != (ValueKind6)96)
				{
					visitor.Accept(arguments[i]);
					if (visitor.AtEnd())
					{
						break;
					}
				}
				i--;
			}
			return;
		}
		int j = arguments.Length - 1;
		while (j > -1)
		{
			if (visitor.Accept(arguments[j]))
			{
				arguments[j] = visitor.Current();
			}
			if (visitor.AtEnd())
			{
				return;
			}
			j--;
		}
	}
}
