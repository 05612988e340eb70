/// <summary>
/// Notify accepts any object as its argument.
/// </summary>
internal interface Notifier
{
	void Notify(object p0);
}
