/// <summary>
/// Holds one qxr reference, null until SetTarget replaces it.
/// </summary>
internal sealed class TargetHolder
{
	private qxr target;

	public qxr GetTarget()
	{
		return this.target;
	}

	public void SetTarget(qxr A_0)
	{
		target = A_0;
	}
}
