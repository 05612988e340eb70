/// <summary>
/// Abstract bni subclass that forces derived classes to supply Find by name and Visit.
/// </summary>
internal abstract class BaseNodeAdapter: bni
{
	public abstract override int Find(string name);
	public abstract override void Visit(ytq visitor);
}
