internal sealed class FlagState : BoundedNode {
	private bool enabled;

	/// <summary>
	/// Only a flags value of exactly 1 enables the marker; 0, 2 or any other value leaves it
	/// disabled.
	/// </summary>
	public FlagState(int flags)
		: base(0, 1) {
		enabled = flags == 1;
	}

	public bool IsEnabled() {
		return enabled;
	}
}
