/// <summary>
/// Contract for a change record that exposes its target and value, and flags for whether it was
/// applied or reverted.
/// </summary>
internal interface IChangeRecord
{
	ChangeTarget GetTarget();

	ChangeValue GetValue();

	bool IsApplied();

	bool IsReverted();
}
