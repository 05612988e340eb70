/*
 * Disposable render-style node that opens copies by NodeList type, lists its children, and
 * refreshes or updates itself.
 */
using System.Collections.Generic;

internal interface IEditTarget : IRenderStyle, global::System.IDisposable
{
	IEditTarget Open(TreeBase.NodeList cloningType);

	IEditTarget Open(TreeBase.NodeList cloningType, bool ignoreAnnotations);

	/// <summary>
	/// Widest Open overload; the shorter ones omit the two ignore flags.
	/// </summary>
	IEditTarget Open(TreeBase.NodeList cloningType, bool ignoreAnnotations, bool ignoreParent);

	IEnumerable<IRenderStyle> Children();

	IShapeDocument Resources();

	void Refresh(bool recursive, bool ignoreAnnotations);

	void Update(UpdateKind replacementRefs);

	IEnumerable<global::System.Tuple<Locator, IRenderStyle>> Pairs(Locator context);
}
