/// <summary>
/// Value type holding five tag strings, named only by position.
/// </summary>
internal struct TagNames
{
	public string Tag1;

	public string Tag2;

	public string Tag3;

	public string Tag4;

	public string Tag5;
}
