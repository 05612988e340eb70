/// <summary>
/// Callback pair that is notified when a uwi annotation is added or removed.
/// </summary>
internal interface IAnnotationListener
{
	void OnAdded(uwi annotation);
	void OnRemoved(uwi annotation);
}
