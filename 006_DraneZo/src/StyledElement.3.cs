/// <summary>
/// Styled node with two public fields, one a StyleDefinition and the other an ActionContext.
/// </summary>
internal abstract class StyledElement : StyledNodeBase
{
	public StyleDefinition PrimaryStyle;
	public ActionContext SecondaryStyle;
}
