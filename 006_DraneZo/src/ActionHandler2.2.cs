/// <summary>
/// Abstract handler whose subclasses do their work by writing through the supplied section writer.
/// </summary>
internal abstract class ActionHandler2
{
	public abstract void Process(ISectionWriter writer);
}
