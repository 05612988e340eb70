/// <summary>
/// Marker attribute with no members; only its presence carries meaning.
/// </summary>
[MarkerAttribute2]
internal sealed class TagAttribute : System.Attribute {
	public TagAttribute()
	{
	}
}
