/// <summary>
/// Supplies a ccb value through its single GetWriter method.
/// </summary>
internal interface IWriterSource
{
	ccb GetWriter();
}
