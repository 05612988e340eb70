/// <summary>
/// Abstract StyleApplier whose subclasses must supply a name through GetName.
/// </summary>
internal abstract class NamedBase : StyleApplier
{
    internal abstract string GetName();
}
