/*
 * Path consumer that resolves items to swv, clones itself, and holds a replaceable list of
 * IChainable items.
 */
using System.Collections.Generic;
internal interface IPathLayout : IPathConsumer
{
	swv Resolve(ITextLayoutSource source, IChainable item);
	IPathLayout Clone();
	List<IChainable> GetChain();
	void SetChain(List<IChainable> chain);
}
