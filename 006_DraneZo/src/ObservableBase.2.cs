/// <summary>
/// An abstract change listener for qkd whose subclasses implement OnChanged with a ume&lt;qkd&gt;
/// argument.
/// </summary>
internal abstract class ObservableBase : IChangeListener<qkd>
{
	public abstract void OnChanged(ume<qkd> p0);
}
