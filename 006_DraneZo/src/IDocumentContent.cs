/// <summary>
/// Document content combining four base contracts and exposing its IObjectDictionary table and
/// IContainer root.
/// </summary>
internal interface IDocumentContent : sqw, woz, qmi, vky
{
	IObjectDictionary GetTable();

	IContainer GetRoot();
}
