/// <summary>
/// Plain holder of four strings: name, display name, reference, comment.
/// </summary>
internal sealed class TableDetailInfo
{
	public string Name;
	public string DisplayName;
	public string Reference;
	public string Comment;
}
