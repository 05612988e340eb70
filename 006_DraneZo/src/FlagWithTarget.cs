/// <summary>
/// Mutable holder pairing an active flag with a BreakMode target; the accessors read and write the
/// two fields without checks.
/// </summary>
sealed class FlagWithTarget : ContextHolder7
{
	private bool isActive;
	private BreakMode target;

	internal bool GetIsActive()
	{
		return isActive;
	}

	internal void SetIsActive(bool value)
	{
		isActive = value;
	}

	internal BreakMode GetTarget()
	{
		return target;
	}

	internal void SetTarget(BreakMode value)
	{
		target = value;
	}
}
