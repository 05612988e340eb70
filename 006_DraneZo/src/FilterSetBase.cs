/// <summary>
/// Abstract handler for hye; subclasses implement Handle, which receives a pey&lt;hye&gt; context
/// as the IHandler&lt;hye&gt; contract requires.
/// </summary>
internal abstract class FilterSetBase : IHandler<hye>
{
	public abstract void Handle(pey<hye> context);
}
