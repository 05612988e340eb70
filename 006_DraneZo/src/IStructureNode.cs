internal interface IStructureNode

{

	/// <summary>
	/// Returns the DraneZo.LogicalStructure StructureElement.
	/// </summary>
	public abstract DraneZo.LogicalStructure.StructureElement GetElement();
}
