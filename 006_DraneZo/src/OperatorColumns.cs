/// <summary>
/// Exposes an OperatorExpression to a script as seven named constants numbered 0 to 6 and seven
/// read-only members. Every member getter reads one FormInfo property and returns null when it is
/// unset. Otherwise it wraps the value through CollectionWrapperFactory.eyxp(…, eeiq()).eyxn(), so
/// a script never sees a raw FormInfo. No setter is registered, so scripts cannot change the
/// expression through these names.
/// </summary>
internal sealed class OperatorColumns : StylePropertyGroupBase<OperatorExpression>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990681904);
	}

	public override string Category()
	{
		return ResourceStrings.yfi(990675499);
	}

	protected override void BuildColumns(PropertyCollectionBase<OperatorExpression>.PropertyRegistrar registrar)
	{
		// Each constant's value is the literal passed to ecta, not its position in the list.
		// Reordering these lines keeps every value, but a new constant needs a number that is not
		// already used.
		registrar.elge(ResourceStrings.yfi(990681876), ecta(0.0));
		registrar.elge(ResourceStrings.yfi(990681971), ecta(1.0));
		registrar.elge(ResourceStrings.yfi(990681951), ecta(2.0));
		registrar.elge(ResourceStrings.yfi(990682041), ecta(3.0));
		registrar.elge(ResourceStrings.yfi(990681988), ecta(4.0));
		registrar.elge(ResourceStrings.yfi(990682080), ecta(5.0));
		registrar.elge(ResourceStrings.yfi(990682051), ecta(6.0));
		// The null setter together with ValueKind.ReadOnly leaves In1 and the members after it
		// with no way to be written.
		registrar.elgc(ResourceStrings.yfi(990682598), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetIn1), null);
		registrar.elgc(ResourceStrings.yfi(990682600), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetIn2), null);
		registrar.elgc(ResourceStrings.yfi(990494016), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetOperator), null);
		registrar.elgc(ResourceStrings.yfi(990681621), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetK1), null);
		registrar.elgc(ResourceStrings.yfi(990681630), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetK2), null);
		registrar.elgc(ResourceStrings.yfi(990681607), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetK3), null);
		registrar.elgc(ResourceStrings.yfi(990681608), ValueKind.ReadOnly, new PropertyGetter<OperatorExpression, CssValue>(GetK4), null);
	}

	private CssValue GetIn1(OperatorExpression expression)
	{
		FormInfo value = expression.In1;
		// An unset In1 goes back to the script as null directly, and the wrapper factory only ever
		// receives a non-null FormInfo. In2, Operator and K1 to K4 repeat this pattern.
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetIn2(OperatorExpression expression)
	{
		FormInfo value = expression.In2;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetOperator(OperatorExpression expression)
	{
		FormInfo value = expression.Operator;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetK1(OperatorExpression expression)
	{
		FormInfo value = expression.K1;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetK2(OperatorExpression expression)
	{
		FormInfo value = expression.K2;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetK3(OperatorExpression expression)
	{
		FormInfo value = expression.K3;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetK4(OperatorExpression expression)
	{
		FormInfo value = expression.K4;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
