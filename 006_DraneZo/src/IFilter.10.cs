/// <summary>
/// Maps one usn value to another through Filter.
/// </summary>
internal interface IFilter
{
	usn Filter(usn p0);
}
