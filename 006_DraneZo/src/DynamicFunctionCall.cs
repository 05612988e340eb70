/// <summary>
/// Resolves a function call by name through the report context's symbol table and passes the result
/// to the field layout. The constructor hands the name to csot, and Invoke checks csos() against
/// two string-table values before looking anything up.
/// </summary>
internal sealed class DynamicFunctionCall : CallableBase
{
	private IReportContext context;

	public DynamicFunctionCall(IReportContext reportContext, string name, BindingTarget target)
		: base(target)
	{
		csot(name);
		context = reportContext;
	}

	public Expression LookupFunction(FunctionName name, Expression[] arguments)
	{
		SymbolTable symbols = context.GetSpacing();
		return symbols.gqtm(name.ToString());
	}

	public override Expression Invoke(IFieldLayout layout, FunctionName name, Expression[] arguments)
	{
		Expression result;
		// Both accepted values of csos() lead to the same lookup. Any other value throws before
		// the layout is touched.
		if (csos() == StringTable.bjbg(391863270))
		{
			result = LookupFunction(name, arguments);
		}
		else if (csos() == StringTable.bjbg(391863281))
		{
			result = LookupFunction(name, arguments);
		}
		else
		{
			throw new EvaluationException(StringTable.bjbg(391862537));
		}
		// The resolved expression goes to GetNextField before it is returned, so the layout sees
		// every successful lookup.
		layout.GetNextField(result);
		return result;
	}

	public override string ToString()
	{
		return string.Format(StringTable.bjbg(391863016), csos());
	}
}
