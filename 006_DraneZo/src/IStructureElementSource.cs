using DraneZo.LogicalStructure;

/// <summary>
/// Supplies an element from the logical structure tree.
/// </summary>
internal interface IStructureElementSource
{
    StructureElement GetStructureElement();
}
