using System.Collections.Generic;

/// <summary>
/// PDF container that exposes its symbol map and its list of child containers.
/// </summary>
internal interface IContainerNode : IPdfContainer
{
	ISymbolMap GetContainer();

	List<IPdfContainer> GetElements();
}
