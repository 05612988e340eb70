/// <summary>
/// Returns 0 when the given value equals the stored index, 1 when it is below it, and -1 when it is
/// above.
/// </summary>
internal sealed class IndexComparer : ValueMapper {
	private readonly int index;
	public IndexComparer(int value) {
		index = value;
	}
	public override int CompareTo(int value) {
		if (value == index) {
			return 0;
		}
		if (value < index) {
			return 1;
		}
		return -1;
	}
}
