/*
 * Represents a cell that holds a list of child cells; GetKind always reports Array, and
 * GetChildrenObject hands callers the Children list itself.
 */
using System.Collections.Generic;

internal sealed class ArrayFormulaCell : CellBase
{
	internal List<CellBase> Children;
	internal ArrayFormulaCell()
	{
		Children = new List<CellBase>();
	}

	internal ArrayFormulaCell(string name, Descriptor2 descriptor)
	{
		acvu = name;
		acvv = descriptor;
		Children = new List<CellBase>();
	}

	internal override CellBase lzw()
	{
		ArrayFormulaCell copy = new ArrayFormulaCell();
		// The copy gets the same Children list object rather than a new one, so children added or
		// removed through either cell show up in both.
		copy.Children = Children;
		copy.acvv = acvv;
		copy.acvu = acvu;
		return copy;
	}

	internal BorderKind2 InvokeChild(int index)
	{
		Children[index].GetKind();

		return BorderKind2.Unknown;
	}

	internal override ValueKind3 GetKind()
	{
		return ValueKind3.Array;
	}

	internal override object GetChildrenObject()
	{
		return Children;
	}
}
