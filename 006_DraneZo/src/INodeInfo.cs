/// <summary>
/// Links a node to its owner, password, encryption, document info and style container.
/// </summary>
internal interface INodeInfo
{
	INodeInfo GetOwner();

	IAnnotationManager XrefTable();

	string GetPassword();

	IEncryptionInfo EncryptionInfo();

	IDictionaryNode DocumentInfo();

	IStyledContainer GetStyleContainer();
}
