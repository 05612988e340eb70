/// <summary>
/// Adds a verified flag to a control model that also handles XML nodes.
/// </summary>
internal interface IVerifiable : IControlModel, IXmlNodeHandler
{
	bool IsVerified();
}
