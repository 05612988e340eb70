/// <summary>
/// Creates records from a source and links to a parent factory.
/// </summary>
internal interface IRecordFactory
{
	[elc(true)]
	wbc Create(fuk source);

	IRecordFactory GetParent();
}
