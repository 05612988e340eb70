/// <summary>
/// Passes a bool on to the csdf method of whatever jua object is stored in Target.
/// </summary>
internal sealed class BoolCompletion : acf<bool> {
	private sealed class BoolSink {
		public jua Target;
		internal void Forward(bool value) {
			Target.csdf(value);
		}
	}
}
