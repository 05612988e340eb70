/// <summary>
/// Combines IOperatorInfo, IGroupNode, vkv and ala, and adds access to a property map and an
/// IVisualElement.
/// </summary>
internal interface IPdfElement : IOperatorInfo, vkv, ala, IGroupNode
{
	IPropertyMap GetProperties();

	IVisualElement GetVisual();
}
