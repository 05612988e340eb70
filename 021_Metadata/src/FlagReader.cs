/// <summary>
/// Abstract source of flag bytes; subclasses decide where each ReadFlag value comes from.
/// </summary>
internal abstract class FlagReader
{
	public abstract byte ReadFlag();
}
