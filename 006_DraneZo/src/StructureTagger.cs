/*
 * Content-operator handler that overrides BDC handling only, passing each BDC to its structure
 * element's Tag method.
 */
using DraneZo.LogicalStructure;
using DraneZo.Operators;

internal sealed class StructureTagger : ContentOperatorHandler
{
	private readonly StructureElement element;

	internal StructureTagger(StructureElement element)
	{
		this.element = element;
	}

	internal override void HandleBdc(BDC bdc)
	{
		this.element.Tag(bdc);
	}
}
