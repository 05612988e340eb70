/*
 * Adapts a StructureElement to the BDC handler: each ProcessBdc call passes the BDC straight to
 * that element's Tag method.
 */
using DraneZo.LogicalStructure;
using DraneZo.Operators;

#nullable enable

internal sealed class StructureTagger : BdcOperatorHandler
{
    internal StructureTagger(StructureElement element)
    {
        structureElement = element;
    }

    internal override void ProcessBdc(BDC bdc)
    {
        structureElement.Tag(bdc);
    }

    private readonly StructureElement structureElement;
}
