/// <summary>
/// Walks a formula node tree in two modes: normal mode substitutes names and calls to user-defined
/// lambdas, and stability mode only marks nodes unstable when they reach a RAND-family call or a
/// pending name. Accept is the visitor callback; returning true tells the caller to replace the
/// visited node with cachedResult. The LAMBDA and LET cases recurse themselves and write
/// replacements back into the argument arrays. The checkingStability and isStable fields are shared
/// across the whole recursion. Subclasses supply name resolution and a stack of local bindings
/// through the abstract members, which LAMBDA and LET bracket with SaveContext and RestoreContext.
/// </summary>
internal abstract class FormulaNodeEvaluator : Cursor, NodeBase
{
	protected FormulaValue2 cachedResult;

	private bool checkingStability;

	private bool isStable = true;

	/// <summary>
	/// Always reports true; assignments are ignored.
	/// </summary>
	public override bool Enabled
	{
		get
		{
			return true;
		}
		set
		{
		}
	}

	public FormulaNodeEvaluator(EvalContext3 c, FormulaValue2 e)
		: base(c, e)
	{
	}

	internal bool GetStableFlag()
	{
		return isStable;
	}

	/// <summary>
	/// Starts from isStable true, so any RAND-family call or pending name found during the walk
	/// turns it false; the mode flag is cleared afterwards so later Accept calls substitute again.
	/// </summary>
	internal bool RecalculateStable()
	{
		checkingStability = true;
		isStable = true;
		Accept(updater);
		checkingStability = false;
		return isStable;
	}

	/// <summary>
	/// If the root node itself is replaced, the replacement is returned; otherwise the node from
	/// updater.nqh(0) is returned.
	/// </summary>
	public FormulaValue2 Current2()
	{
		FormulaValue2 copy = updater.nqh(0);
		if (Accept(copy))
		{
			return cachedResult;
		}
		return copy;
	}

	/// <summary>
	/// Accept treats null, or the same node, as no substitution; any other node replaces the name.
	/// </summary>
	protected abstract FormulaValue2 ResolveReference(NameRecord2 p0);

	protected abstract bool IsDependencyPending(NameRecord2 p0);

	protected abstract void PushReference(NameRecord2 p0);

	protected abstract FlagSet2 SaveContext();

	protected abstract bool IsLastArgumentPending();

	protected abstract void RestoreContext(FlagSet2 p0);

	public int GetPriority
	{
		get
		{
			return 0;
		}
	}

	public bool AtEnd
	{
		get
		{
			return false;
		}
	}

	public FormulaValue2 Current
	{
		get
		{
			return cachedResult;
		}
	}

	public bool Accept(FormulaValue2 c)
	{
		if (c.nqj() == ValueKind4.Name)
		{
			NameRecord2 obj = ((NameReferenceExpression)c).GetNameInfo();
			if (obj.IsBit16())
			{
				return false;
			}
			if (checkingStability)
			{
				// In stability mode names are only checked and never substituted.
				if (isStable && IsDependencyPending(obj))
				{
					isStable = false;
				}
				return false;
			}
			FormulaValue2 val = ResolveReference(obj);
			// A substitution also clears isStable, so GetStableFlag reports false after any
			// replacement.
			if (val != null && val != c)
			{
				isStable = false;
				cachedResult = val;
				return true;
			}
			return false;
		}
		else if (c.nqj() == ValueKind4.Function)
		{
			FormulaFunction val2 = (FormulaFunction)c;
			switch (val2.GetToken().uvr())
			{
			case WorksheetFunctionCode.RAND:
			case WorksheetFunctionCode.RANDBETWEEN:
			case WorksheetFunctionCode.RANDARRAY:
				// Marked unstable in both modes; outside stability mode the call falls through and
				// its arguments are still visited.
				isStable = false;
				if (checkingStability)
				{
					c.nqj((NodeBase)this);
					if (c.zix() != null)
					{
						c.zix().soj();
					}
					return false;
				}
				break;
			case WorksheetFunctionCode.LAMBDA:
			{
				FlagSet2 val3 = SaveContext();
				FormulaValue2[] array5 = val2.GetArguments();
				// Every argument but the last is a parameter, pushed from the last parameter back
				// to the first; the last argument is the body. A parameter that is not a local
				// binding restores the saved context and yields an error node.
				for (int num5 = array5.Length - 2; num5 > -1; num5--)
				{
					NameRecord2 val9 = FunctionRewriter.GetLocalBinding(array5[num5]);
					if (val9 == null)
					{
						RestoreContext(val3);
						cachedResult = ErrorValue.agsc;
						return true;
					}
					PushReference(val9);
				}
				if (!IsLastArgumentPending() && Accept(array5[array5.Length - 1]))
				{
					array5[array5.Length - 1] = cachedResult;
				}
				RestoreContext(val3);
				return false;
			}
			case WorksheetFunctionCode.LET:
			{
				FormulaValue2[] array = val2.GetArguments();
				// For LET(x,1,y,2,x+y) the length is 5: values at 3 and 1 are resolved first, then
				// the names at 2 and 0 are pushed, and then the body at 4 is visited.
				for (int i = array.Length - 2; i > 0; i -= 2)
				{
					if (Accept(array[i]))
					{
						array[i] = cachedResult;
					}
				}
				FlagSet2 val4 = SaveContext();
				for (int num = array.Length - 3; num > -1; num -= 2)
				{
					NameRecord2 val5 = FunctionRewriter.GetLocalBinding(array[num]);
					if (val5 == null)
					{
						RestoreContext(val4);
						cachedResult = ErrorValue.agsc;
						return true;
					}
					PushReference(val5);
				}
				if (!IsLastArgumentPending() && Accept(array[array.Length - 1]))
				{
					array[array.Length - 1] = cachedResult;
				}
				RestoreContext(val4);
				return false;
			}
			case WorksheetFunctionCode.USER_DEFINED:
			{
				string text = val2.GetToken().uvq();
				// A name shorter than 7 characters, or without '_' at index 0 and '.' at index 5,
				// gets a fixed StringTable prefix before lookup.
				if (text.Length < 7 || text[0] != '_' || text[5] != '.')
				{
					text = StringTable.xjd(-301451499) + text;
				}
				Aspose.Cells.Name val = location.alwv.aayh.Names[text];
				if (val != null)
				{
					FormulaValue2 val6 = ResolveReference(val.cfyr);
					// Only a name that resolves to a LAMBDA call is expanded. The call's arguments
					// are visited first, then FormulaParser.tqz's result replaces the call.
					if (val6 != null && val6.nqj() == ValueKind4.Function)
					{
						FormulaFunction val7 = (FormulaFunction)val6;
						if (val7.GetToken().uvr() == WorksheetFunctionCode.LAMBDA)
						{
							val2.VisitArguments((NodeBase)this);
							cachedResult = FormulaParser.tqz(location, new FormulaFunction(val2.ResultClass(), val7.GetToken(), val7.GetArguments()), val2.GetArguments());
							return true;
						}
					}
				}
				break;
			}
			}
		}
		if (!checkingStability)
		{
			c.nqj((NodeBase)this);
			return false;
		}
		// Each node's zix() gets soi when its own subtree stayed stable and soj otherwise.
		if (isStable)
		{
			c.nqj((NodeBase)this);
			if (c.zix() != null)
			{
				if (isStable)
				{
					c.zix().soi = true;
				}
				else
				{
					c.zix().soj();
				}
			}
		}
		else
		{
			// An earlier node already cleared isStable, so it is reset to test this subtree alone
			// and then set false again, keeping the walk's overall result false.
			isStable = true;
			c.nqj((NodeBase)this);
			if (isStable)
			{
				if (c.zix() != null)
				{
					c.zix().soi = true;
				}
				isStable = false;
			}
			else if (c.zix() != null)
			{
				c.zix().soj();
			}
		}
		return false;
	}
}
