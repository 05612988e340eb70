/// <summary>
/// Declares two setters, each taking two strings and an AttributeNamespace.
/// </summary>
internal interface IAttributeWriter
{
	void SetAttribute(string configuration, string baseConfiguration, AttributeNamespace callerInfo);
	void SetAttributeWithFlag(string password, string ownerPassword, AttributeNamespace callerInfo);
}
