/// <summary>
/// Picks a style sheet for a selector node.
/// </summary>
internal interface IStyleSelector
{
	StyleSheet Select(SelectorNode selector);
}
