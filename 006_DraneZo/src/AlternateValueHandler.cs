/// <summary>
/// Fixed metadata for one inheritable property: a table name, the AlternateValue kind and gmuo as
/// initial value. The static resolver maps one keyword to that same gmuo value and is shared by
/// every instance.
/// </summary>
internal sealed class AlternateValueHandler : yt
{
	private static IResolver<Element3> initialValues;

	public override string GetAlternatePropertyName()
	{
		return StringTable.bjbg(391316305);
	}

	public override ElementKind2 GetAlternateValueKind()
	{
		return ElementKind2.AlternateValue;
	}

	public override bool IsAlternateInheritable()
	{
		return true;
	}

	public override Element3 GetAlternateInitialValue()
	{
		return FieldCatalog.FieldKinds.gmuo;
	}

	public override IResolver<Element3> __nfdde95fca94b822faab62a08()
	{
		return initialValues;
	}

	static AlternateValueHandler()
	{
		initialValues = new IResolver<Element3>();
		initialValues.ahsg(StringTable.bjbg(391522775), FieldCatalog.FieldKinds.gmuo);
	}
}
