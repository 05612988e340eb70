/// <summary>
/// A stateless struct whose Attach only forwards the listener to aaow.gpyu.
/// </summary>
internal struct Stepper : IListener
{
	public void Attach(Listener listener)
	{
		aaow.gpyu(listener);
	}
}
