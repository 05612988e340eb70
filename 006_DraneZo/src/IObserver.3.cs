/// <summary>
/// Contract that receives a single object value through Notify.
/// </summary>
internal interface IObserver
{
	void Notify(object value);
}
