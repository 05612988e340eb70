internal sealed partial class SymbolFactory : RecordFactoryBase<ElementKind37>
{
	/// <summary>
	/// Returns a new factory that carries this instance's kind and value.
	/// </summary>
	public override IRecord CreateElement()
	{
		return new SymbolFactory(GetKind(), GetValue());
	}
}
