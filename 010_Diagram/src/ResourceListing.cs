/*
 * Static helpers for LinkTarget items read from XML through a PullParser. ReadItemList and
 * ReadItemTable check that the reader sits on the expected root element, then collect each child
 * item element built by ReadItem, either as a list in document order or as a Hashtable keyed by
 * Alias. The lookup methods scan those collections linearly, matching on Alias or Label, and
 * CollectSortedByName orders its matches with a shared NodeOrderComparer. A separate helper
 * rebuilds a path with text placed around its file name.
 */
using System;
using System.Collections;
using Aspose.Diagram;

internal sealed class ResourceListing
{
    public ResourceListing()
    {
    }

    /// <summary>
    /// One comparer instance shared by every CollectSortedByName call.
    /// </summary>
    private static IComparer thisIComparer = new NodeOrderComparer();
    internal static String InsertSuffixBeforeExtension(String path)
    {
        String fileName = FileFormatUtil.GetFileNameFromPath(path);
        // The path must end with the returned file name; the prefix is whatever comes before it.
        // For example, a 12-character path ending in a 5-character name keeps its first 7
        // characters.
        String prefix = path.Substring(0, path.Length - fileName.Length);
        // One string goes between the prefix and the file name, and another goes after the file
        // name.
        String result = prefix + StringTable.GetString2(-231376772) + fileName + StringTable.GetString2(-231451824);
        return result;
    }

    internal static ArrayList ReadItemList(PullParser r)
    {
        CheckRoot(r);

        // An empty root element gives null, not an empty list, so callers must check for null.
        if (r.IsEmpty())
            return (null);

        ArrayList dataUtils = new ArrayList();

        // Steps inside the root; the loop then runs until the root's end element.
        r.Read();
        while (r.NodeType() != XmlNodeType.EndElement)
        {
            r.MoveToContent();
            // Non-element nodes, and elements with any other name, are skipped with the same
            // advance call; only item elements become LinkTarget objects.
            if (r.NodeType() != XmlNodeType.Element)
            {
                r.__n156b78ddece9321fab49e8d1();
                continue;
            }
            if (r.Name() == StringTable.GetString2(-231352317))
            {
                LinkTarget item = ReadItem(r);
                dataUtils.Add(item);
            }
            else
            {
                r.__n156b78ddece9321fab49e8d1();
            }
        }

        return (dataUtils);
    }
    internal static Hashtable ReadItemTable(PullParser r)
    {
        CheckRoot(r);

        if (r.IsEmpty())
            return (null);

        Hashtable dataUtils = new Hashtable();

        r.Read();
        while (r.NodeType() != XmlNodeType.EndElement)
        {
            r.MoveToContent();
            if (r.NodeType() != XmlNodeType.Element)
            {
                r.__n156b78ddece9321fab49e8d1();
                continue;
            }
            if (r.Name() == StringTable.GetString2(-231352317))
            {
                LinkTarget item = ReadItem(r);
                // Hashtable.Add throws on a repeated or null Alias, so aliases must be present and
                // unique.
                dataUtils.Add(item.Alias, item);
            }
            else
            {
                r.__n156b78ddece9321fab49e8d1();
            }
        }

        return (dataUtils);
    }

    private static LinkTarget ReadItem(PullParser r)
    {
        if (!r.HasAttributes())
        {
            // An item element with no attributes raises DiagramException.
            throw new DiagramException(StringTable.GetString2(-231376783));
        }
        LinkTarget item = new LinkTarget();

        // Four attribute names fill Alias, Label, Path and Kind. Other attributes are ignored, and
        // an absent one leaves that property as the new LinkTarget has it.
        while (r.MoveToNextAttribute())
        {
            if (r.Name() == StringTable.GetString2(-231352082))
            {
                item.Alias = r.Value();
            }
            else if (r.Name() == StringTable.GetString2(-231412324))
            {
                item.Label = r.Value();
            }
            else if (r.Name() == StringTable.GetString2(-231450996))
            {
                item.Path = r.Value();
            }
            else if (r.Name() == StringTable.GetString2(-231352089))
            {
                item.Kind = r.Value();
            }
        }
        // Leaves the attributes, then advances with the same call the callers use to skip nodes.
        r.MoveToRoot();
        r.__n156b78ddece9321fab49e8d1();
        return (item);
    }

    private static void CheckRoot(PullParser r)
    {
        r.MoveToContent();
        // Both readers fail with DiagramException unless the first content node is an element with
        // the expected root name.
        if (r.NodeType() != XmlNodeType.Element || r.Name() != StringTable.GetString2(-231441502))
        {
            throw new DiagramException(StringTable.GetString2(-231376852));
        }
    }

    internal static String FindValueByName(Hashtable tables, String Name)
    {
        if (tables == null || tables.Count == 0)
            return (null);
        // Hashtable order is unspecified, so when several labels match, which Path comes back is
        // not fixed.
        IEnumerator Container = tables.Values.GetEnumerator();
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            if (cur.Label.Equals(Name))
                return (cur.Path);
        }
        return (null);
    }

    internal static LinkTarget TakeItemByName(Hashtable tables, String Name, Boolean remove)
    {
        if (tables == null || tables.Count == 0)
            return (null);
        IEnumerator Container = tables.Values.GetEnumerator();
        LinkTarget findItem = null;
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            // Items with a null Label are passed over; only the first match found is taken.
            if (cur.Label != null && cur.Label.Equals(Name))
            {
                findItem = cur;
                break;
            }
        }
        if (remove && findItem != null)
        {
            // Removal goes by Alias, which matches tables keyed the way ReadItemTable builds them.
            tables.Remove(findItem.Alias);
        }
        return (findItem);
    }

    internal static LinkTarget FindItemByKey(Hashtable tables, String ID)
    {
        if (tables == null || tables.Count == 0)
            return (null);
        IEnumerator Container = tables.Values.GetEnumerator();
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            // Compares Alias with ==, an ordinal string comparison, scanning the values rather
            // than indexing the table.
            if (cur.Alias == ID)
            {
                return (cur);
            }
        }
        return (null);
    }

    internal static LinkTarget FindItemInList(ArrayList tables, String IDKey)
    {
        if (tables == null || tables.Count == 0)
            return (null);
        IEnumerator Container = tables.GetEnumerator();
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            // Same Alias match as FindItemByKey, but over a list, so the earliest matching item in
            // list order wins.
            if (cur.Alias == IDKey)
            {
                return (cur);
            }
        }
        return (null);
    }

    internal static ArrayList CollectSortedByName(Hashtable tables, String NameKey)
    {
        ArrayList result = new ArrayList();
        if (tables == null || tables.Count == 0)
            return (result);
        IEnumerator Container = tables.Values.GetEnumerator();
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            if (cur.Label != null && cur.Label.Equals(NameKey))
            {
                result.Add(cur);
            }
        }
        // Sorting makes the result order independent of Hashtable enumeration.
        result.Sort(thisIComparer);
        return (result);
    }
    internal static void CollectItemsByName(Hashtable tables, ArrayList result, String NameKey)
    {
        // Matches are appended to the caller's list without sorting; a null list makes the call do
        // nothing.
        if (tables == null || tables.Count == 0 || result == null)
            return;
        IEnumerator Container = tables.Values.GetEnumerator();
        while (Container.MoveNext())
        {
            LinkTarget cur = (LinkTarget)Container.Current;
            if (cur.Label != null && cur.Label.Equals(NameKey))
            {
                result.Add(cur);
            }
        }
    }
}
