/// <summary>
/// Has a target only when it is active and the stored target is non-null. ToStatus treats a null
/// holder as Valid.
/// </summary>
internal sealed class TargetHolder2
{
	private bool active;

	private ElementLayout2 target;

	internal bool HasTarget()
	{
		if (this.active)
		{
			return GetTarget() != null;
		}
		return false;
	}

	internal void SetActive(bool value)
	{
		active = value;
	}

	internal ElementLayout2 GetTarget()
	{
		return this.target;
	}

	internal void SetTarget(ElementLayout2 value)
	{
		target = value;
	}

	public static TargetState ToStatus(TargetHolder2 holder)
	{
		if (holder != null)
		{
			return holder.HasTarget() ? TargetState.Valid : TargetState.Invalid;
		}
		return TargetState.Valid;
	}
}
