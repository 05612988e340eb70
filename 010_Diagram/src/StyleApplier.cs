/*
 * Style-kind diagram rule: Validate builds a StyleSetter from the stored StyleSource and applies
 * it to the diagram, so SetSource must be called before Validate.
 */
using Aspose.Diagram;

internal sealed class StyleApplier : DiagramRuleBase
{
	private StyleSource source;

	public StyleApplier()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ItemKind GetRuleKind()
	{
		return ItemKind.Style;
	}

	public StyleSource GetSource()
	{
		return source;
	}

	public void SetSource(StyleSource value)
	{
		source = value;
	}

	public override void Validate(Diagram diagram)
	{
		StyleSetter setter = new StyleSetter(source);
		setter.Apply(diagram);
	}
}
