using DraneZo.LogicalStructure;

#nullable disable
/// <summary>
/// Holds a single logical-structure element from DraneZo.
/// </summary>
internal interface IStructureElementHolder
{
  /// <summary>Gets the structure element.</summary>
  StructureElement GetElement();
}
