/// <summary>
/// Receives a notification that carries an IVisitTarget.
/// </summary>
internal interface INotifySink
{
	void Notify(IVisitTarget target);
}
