/// <summary>
/// Produces a qho from an nrz source, either the actual data or a default.
/// </summary>
internal interface IDataProvider
{
	qho GetData(nrz source);

	qho GetDefault(nrz source);
}
