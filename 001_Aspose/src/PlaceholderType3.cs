/// <summary>
/// Declares an empty sealed class with a public parameterless constructor.
/// </summary>
internal sealed class PlaceholderType3 {
	public PlaceholderType3() {
	}
}
