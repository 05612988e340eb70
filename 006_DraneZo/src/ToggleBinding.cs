/// <summary>
/// Reads a boolean from a ddj target with aypb and writes one back with aypc.
/// </summary>
internal sealed class ToggleBinding : dhj<bool> {
	private sealed class ValueHolder
	{
		public ddj Target;

		internal bool Evaluate()
		{
			return Target.aypb();
		}

		internal void Apply(bool value)
		{
			Target.aypc(value);
		}
	}
}
