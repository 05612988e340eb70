/*
 * Creates node iterators and tree walkers over a subtree rooted at a child node, and is visible to
 * COM and script. Each kind has three overloads under one script name, adding first a whatToShow
 * mask and then a node filter, like the DOM traversal methods with the same names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[ScriptAccess(ScriptAccessKinds.All)]
internal interface IDomTraversalFactory
{
	[ScriptName("createNodeIterator")]
	NodeIterator CreateNodeIterator(ChildNode root);

	[ScriptName("createNodeIterator")]
	NodeIterator CreateNodeIterator(ChildNode root, long whatToShow);

	[ScriptName("createNodeIterator")]
	NodeIterator CreateNodeIterator(ChildNode root, long whatToShow, INodeFilter filter);

	[ScriptName("createTreeWalker")]
	TreeWalker CreateTreeWalker(ChildNode root);

	[ScriptName("createTreeWalker")]
	TreeWalker CreateTreeWalker(ChildNode root, long whatToShow);

	[ScriptName("createTreeWalker")]
	TreeWalker CreateTreeWalker(ChildNode root, long whatToShow, INodeFilter filter);
}
