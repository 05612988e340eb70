/*
 * Caches, for each page ID, the minor font scheme, the line style sheet and the fill style items
 * of that page's theme. When the page has no theme, the document's first theme is used.
 */
using System.Collections;

sealed class DrawingContext2
{
	private NodeContext3 fontScheme;
	private StyleSheet2 lineStyleSheet;
	private NamedItemCollection7 fillStyleItems;

	private DrawingContext2(ThemeModel theme)
	{
		fontScheme = theme.MinorFontScheme();
		lineStyleSheet = theme.LineStyles().GetSheet();
		fillStyleItems = theme.FillStyles().GetItems();
	}

	/// <summary>
	/// Shared by all instances and guarded by a lock on itself. Entries are added once and never
	/// removed.
	/// </summary>
	private static Hashtable cache = new Hashtable();

	public static DrawingContext2 GetOrCreate(int pageID, DiagramModel doc)
	{
		lock (cache)
		{
			if (!cache.ContainsKey(pageID))
			{
				ThemeModel theme = doc.GetTheme(pageID);
				if (theme == null)
				{
					theme = doc[0];
				}
				cache.Add(pageID, new DrawingContext2(theme));
			}
			return (DrawingContext2) cache[pageID];
		}
	}

	public NodeContext3 GetPageSheet()
	{
		return fontScheme;
	}

	public StyleSheet2 GetStyleSheet()
	{
		return lineStyleSheet;
	}

	public NamedItemCollection7 GetTextSheet()
	{
		return fillStyleItems;
	}

	/// <summary>
	/// Returns the font scheme's index, not a count of stored items.
	/// </summary>
	public int GetSheetCount()
	{
		return fontScheme.GetIndex();
	}
}
