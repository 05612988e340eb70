/*
 * Builds a deduplicated list of the session's cell styles plus a map from each style's index
 * number to the position of its matching entry. Styles match when MatchesStyle is true and their
 * underlines are equal.
 */
using System.Collections;

internal sealed class ItemIndex
{
    internal ArrayList items;
    internal Hashtable indexByKey;

    internal ItemIndex()
    {
        items = new ArrayList();
        indexByKey = new Hashtable();
    }

    internal static ItemIndex FromCollection(DocumentSession session)
    {
        ItemIndex index = new ItemIndex();
        ArrayList styles = session.GetItems().ngr();
        foreach (CellStyle style in styles)
        {
            bool found = false;
            // The linear scan makes the build quadratic in the number of styles.
            for (int i = 0; i < index.items.Count; i++)
            {
                CellStyle existing = (CellStyle)index.items[i];
                if (style.MatchesStyle(existing) && style.GetUnderline() == existing.GetUnderline())
                {
                    found = true;
                    // When an index number repeats, the position recorded first is kept.
                    if (!index.indexByKey.Contains(style.GetIndexNumber()))
                    {
                        index.indexByKey.Add(style.GetIndexNumber(), i);
                    }
                    break;
                }
            }
            if (!found)
            {
                int position = index.items.Add(style);
                if (!index.indexByKey.Contains(style.GetIndexNumber()))
                {
                    index.indexByKey.Add(style.GetIndexNumber(), position);
                }
            }
        }
        return index;
    }
}
