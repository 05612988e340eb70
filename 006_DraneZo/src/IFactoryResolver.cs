/// <summary>
/// Maps an IDomName to an IPropertyWriter through one Resolve method.
/// </summary>
internal interface IFactoryResolver
{
	IPropertyWriter Resolve(IDomName name);
}
