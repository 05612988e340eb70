using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface IChainedCollection : IResourceProvider4
{
	xyp GetPrimary();

	void Primary(xyp value);

	xyp Secondary();

	void Secondary(xyp value);

	List<ContextHandlerBase> GetLists();

	/// <summary>
	/// The chain is a LinkedList, so inserting or removing at a known node takes constant time.
	/// </summary>
	LinkedList<xyp> GetChain();

	bool HasEntry(string name);
}
