/// <summary>
/// Supplies a writer on request.
/// </summary>
internal interface IWriterProvider
{
	whg GetWriter();
}
