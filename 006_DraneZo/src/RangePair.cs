/// <summary>
/// Pair of start and end ModeLabel values, set once in the constructor and never changed
/// afterwards.
/// </summary>
internal sealed class RangePair {

	private ModeLabel start;
	private ModeLabel end;

	public RangePair(ModeLabel a, ModeLabel b) {
		start = a;
		end = b;
	}

	public ModeLabel GetStart() {
		return start;
	}

	public ModeLabel GetEnd() {
		return end;
	}
}
