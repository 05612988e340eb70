/*
 * Supplies a StructureElement from the logical-structure namespace.
 */
using DraneZo.LogicalStructure;

internal interface IStructureProvider
{
    StructureElement GetStructureElement();
}
