using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Base node: enumerating it yields its child nodes, and each subclass decides how a change is
/// detected.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Type)]
internal abstract class Node2 : IEnumerable<Node2>, IEnumerable
{
	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public abstract IEnumerator<Node2> GetEnumerator();

	internal abstract bool IsModified();
}
