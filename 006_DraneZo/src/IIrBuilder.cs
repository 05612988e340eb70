/*
 * Builds intermediate output from parsed pages. It collects and fetches tree nodes, compiles a
 * fixed page into a Context6, resolves fonts, and emits rule actions for extents and line boxes.
 */
using System.Collections.Generic;

internal interface IIrBuilder
{
	void Collect(Context context, List<ITreeNode> nodes);
	ITreeNode Fetch(Context context);
	Context6 Compile(DocumentProcessor2 processor, FixedPageNode page);
	FontReference Resolve(DocumentProcessor2 processor, FontElement font);
	/// <summary>
	/// Handles a closing tag within a compiled context and returns a Resolver.
	/// </summary>
	Resolver Close(Context6 context, EndTagToken token);
	ItemRequest Request(Context6 context, LinkElement link);
	RuleAction Emit(Context6 context, ResourceItem2 item, ExtentElement extent);
	RuleAction Emit(Context6 context, ResourceItem2 item, LineBox line);
}
