/// <summary>
/// Derives a SanitizationResult from a dictionary node through GetLayout.
/// </summary>
internal interface ILayoutProvider3
{
	SanitizationResult GetLayout(IDictionaryNode node);
}
