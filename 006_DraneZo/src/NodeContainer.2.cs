/*
 * Container whose child list is built lazily from its root object's symbol map: the first
 * GetElements call fills it through fis.bksn, and later calls return the same cached list.
 */
using System.Collections.Generic;

internal abstract class NodeContainer : rx, IContainerNode, IPdfContainer
{
	public virtual ISymbolMap GetContainer()
	{
		return this.GetRootObject().GetNumber();
	}

	public virtual List<IPdfContainer> GetElements()
	{
		if (this.elements == null)
		{
			this.elements = new List<IPdfContainer>();
			this.elements.AddRange(fis.bksn(this.GetContainer()[StringTable.cpps(-1036571170)], this));
		}
		return this.elements;
	}

	public override List<IPdfContainer> GetChildContainers()
	{
		return this.GetElements();
	}

	private List<IPdfContainer> elements;
}
