/*
 * Resolves a NodeKind3 and key to zvu: TryResolve uses out, TryResolveRef uses ref so the caller's
 * value goes in first, and TryResolveObject accepts any object key.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IResolver4
	{
		bool TryResolve(NodeKind3 kind, npy key, out zvu result);
		bool TryResolveRef(NodeKind3 kind, npy key, ref zvu result);
		bool TryResolveObject(NodeKind3 kind, object key, out zvu result);
		bool IsResolved(zvu value);
	}
}
