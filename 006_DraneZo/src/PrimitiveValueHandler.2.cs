/// <summary>
/// Metadata for one inheritable property: table name, PrimitiveValue kind, gmuo initial value and a
/// static one-keyword resolver. Its parse override adds a type check to the base parse.
/// </summary>
internal sealed class PrimitiveValueHandler : ValueLookup
{
	private static IResolver<Element3> initialValues;

	public override string GetPropertyName()
	{
		return StringTable.bjbg(391567021);
	}

	public override ElementKind2 GetValueKind()
	{
		return ElementKind2.PrimitiveValue;
	}

	public override bool IsInheritable()
	{
		return true;
	}

	public override Element3 GetInitialValue()
	{
		return FieldCatalog.FieldKinds.gmuo;
	}

	public override IResolver<Element3> __nfdde95fca94b822faab62a08()
	{
		return initialValues;
	}

	public override Element3 __nf099708ae44ad5be1b2feeff(IChainedValue value, IAtomTable atoms)
	{
		// After the base parse, a type-1 result whose primitive type is not 23 must be a ron of
		// primitive type 1; a ron of any other type throws the exception ijj.ccof builds from its
		// CSS text.
		Element3 result = base.__nf099708ae44ad5be1b2feeff(value, atoms);
		if (result.CSSValueType == 1 && ((IPrimitiveValue)result).PrimitiveType != 23)
		{
			ron primitive = result as ron;
			if (primitive != null && primitive.PrimitiveType != 1)
			{
				throw ijj.ccof(primitive.CSSText);
			}
		}
		return result;
	}

	static PrimitiveValueHandler()
	{
		initialValues = new IResolver<Element3>();
		initialValues.ahsg(StringTable.bjbg(391531785), FieldCatalog.FieldKinds.gmuo);
	}
}
