/*
 * Carries per-worksheet state while a workbook loads: relations by id, shape entries in Items and
 * Records, file descriptors in Nodes and other lookups. Searches match either of two keys and can
 * remove what they find; relation lookups return null when the id, the table or the entry is
 * missing.
 */
using System.Collections;

internal sealed class SheetContext3
{
  internal string[] Names;

  internal int Index;

  internal string Title;

  internal string SheetName;

  [FieldFlag]
  internal Aspose.Cells.Worksheet Sheet;

  internal Hashtable RelationsById;

  internal string RelationType;

  internal string ContentType;

  internal string Namespace;

  internal string Prefix;

  internal string Id;

  internal Hashtable Styles;

  internal ArrayList Cells;

  internal ArrayList Merged;

  [FieldFlag]
  internal WorkbookLoadContext Reader;

  internal BitFlagSet Buffer = new BitFlagSet(8);

  internal Hashtable Lookup = new Hashtable();

  internal ArrayList Items = new ArrayList();

  internal ArrayList Records = new ArrayList();

  internal Hashtable Nodes = new Hashtable();

  internal SheetContext3(WorkbookLoadContext c, Aspose.Cells.Worksheet e)
  {
    Reader = c;
    Sheet = e;
  }

  /// <summary>
  /// Linear search on ItemKey; with g true the match is removed so it is handed out once. A first
  /// key such as "\0s12" also stores "12" as fill format text when IsNumber accepts it.
  /// </summary>
  internal ShapeInfo TakeItem(string c, string e, bool g)
  {
    for (int i = 0; i < Items.Count; i++)
    {
      ShapeInfo item = (ShapeInfo)Items[i];
      if ((c != null && item.ItemKey == c) || (e != null && item.ItemKey == e))
      {
        if (!string.IsNullOrEmpty(c) && item.FillFormat != null && c[0] == '\0' && c[1] == 's')
        {
          string text = c.Substring(2);
          if (DoubleFormatter.IsNumber(text))
          {
            item.FillFormat.FormatText = text;
          }
        }
        if (g)
        {
          Items.RemoveAt(i);
        }
        return item;
      }
    }
    return null;
  }

  internal ShapeInfo TakeRecord(string c, string e, bool g)
  {
    for (int i = 0; i < Records.Count; i++)
    {
      ShapeInfo item = (ShapeInfo)Records[i];
      string key = item.RecordKey;
      if ((c != null && key == c) || (e != null && key == e))
      {
        if (g)
        {
          Records.RemoveAt(i);
        }
        return item;
      }
    }
    return null;
  }

  /// <summary>
  /// Tries e as a key, then c, then scans for a FileName equal to c unless c is empty or starts
  /// with '\0'; null keys are skipped since a Hashtable throws on them.
  /// </summary>
  internal FileDescriptor FindNode(string c, string e)
  {
    FileDescriptor node = null;
    if (e != null)
    {
      node = (FileDescriptor)Nodes[e];
    }
    if (node == null && c != null)
    {
      node = (FileDescriptor)Nodes[c];
      if (node == null && !string.IsNullOrEmpty(c) && c[0] != '\0')
      {
        foreach (FileDescriptor value in Nodes.Values)
        {
          if (value.FileName == c)
          {
            node = value;
            break;
          }
        }
      }
    }
    return node;
  }

  internal string FindSheetPath()
  {
    if (RelationsById == null || RelationsById.Count == 0)
    {
      return null;
    }
    // Hashtable order is unspecified, so among several hyperlink relations whichever comes first
    // wins, and an empty target returns null without trying the rest.
    IEnumerator enumerator = RelationsById.Values.GetEnumerator();
    while (enumerator.MoveNext())
    {
      FilePathInfo relation = (FilePathInfo)enumerator.Current;
      string type = relation.Type;
      if (type == "hyperlink" || type == "relationships/hyperlink")
      {
        string target = relation.resolvedPath;
        if (target == null || target == string.Empty)
        {
          return null;
        }
        if (target[0] == '/')
        {
          return target;
        }
        // A relative target loses a leading "../" and is rooted at /xl/, so "../a.xml"
        // becomes "/xl/a.xml".
        return "/xl/" + (target.StartsWith("../", System.StringComparison.Ordinal) ? target.Substring(3) : target);
      }
    }
    return null;
  }

  internal string GetRelationTarget(string c)
  {
    // The null check is needed because Hashtable throws on a null key.
    if (c == null || RelationsById == null || !RelationsById.ContainsKey(c))
    {
      return null;
    }
    return ((FilePathInfo)RelationsById[c]).resolvedPath;
  }

  internal FilePathInfo GetRelation(string c)
  {
    if (c == null || RelationsById == null || !RelationsById.ContainsKey(c))
    {
      return null;
    }
    return (FilePathInfo)RelationsById[c];
  }
}
