/*
 * Indexed collection of LayoutSegment items with a count, plus flags, a title, defaults, and
 * lookup and removal of matches by content provider.
 */
namespace DraneZo
{
	internal interface IMarkupTree
	{
		DebugFlags GetFlags();

		void SetDefaults(IDrawingSurface2 p0);

		string GetTitle();

		ByteBuffer5 FindMatch(IContentProvider p0);

		void RemoveMatch(IContentProvider p0);

		int GetItemCount();

		LayoutSegment GetItemAt(int p0);
	}
}
