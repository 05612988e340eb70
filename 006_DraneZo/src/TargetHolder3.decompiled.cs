/// <summary>
/// Exposes one SessionOptions value both as a public field and through a getter.
/// </summary>
internal sealed class TargetHolder3
{
	public SessionOptions Target;

	public SessionOptions GetTarget()
	{
		return Target;
	}
}
