/// <summary>
/// Binds to an xma source and returns the bound value as an object.
/// </summary>
internal interface IDataBinding
{
	object GetBoundValue();

	void Bind(xma source);
}
