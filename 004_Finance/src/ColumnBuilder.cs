/// <summary>
/// Turns each hyperlink of a worksheet into a SchemaItem column while the builder is being
/// constructed, keeping the order of the links. Each item keeps its link and the class that
/// ClassifyLinkAddress reports against the session's items. For classes 0 and 1 the address is
/// rewritten by a string replacement, and class 1 addresses that contain a certain substring also
/// get a prefix. The result becomes a ResourcePath appended to footnotes, and its generated id is
/// stored as the item's name. Ids come from counter, so the first is a fixed prefix plus 1, then 2,
/// skipping any number held in usedIds. A null or empty link list leaves columns null.
/// </summary>
internal sealed class ColumnBuilder
{
	internal Worksheet2 table;
	internal DocumentSession model;
	internal int position;
	internal int length;
	internal ManifestBuilder context;

	internal System.Collections.ArrayList columns;
	internal string caption;
	internal System.Collections.ArrayList footnotes;
	internal int counter;
	private System.Collections.ArrayList usedIds;

	internal System.Collections.ArrayList pendingItems = new System.Collections.
	    ArrayList();
	internal System.Collections.Hashtable lookup = new System.Collections.
        Hashtable();

	internal string prefix;
	internal string suffix;

	internal ColumnBuilder(ManifestBuilder builder, Worksheet2 sheet, int start, int size)
		{
			context = builder;
			model = builder.model;
			table = sheet;
			position = start;
			length = size;
			footnotes = new System.Collections.ArrayList();
			usedIds = new System.Collections.ArrayList();
			BuildColumns();
		}

	private void BuildColumns()
		{
			if (table.Workbook() == null || table.Workbook().Count < 1)
				return ;

			SchemaItem item;
			int i;
			string xpath;
			CellHyperlink link;
			int linkCount = table.Workbook().Count;
			columns = new System.Collections.ArrayList(linkCount);
			for (i = 0; i < linkCount; i++)
			{
				link = table.Workbook()[i];
				item = new SchemaItem();
				item.definition = link;
				item.position = link.ClassifyLinkAddress(model.GetItems());

				if (item.position == 0 || item.position == 1)
				{
					xpath = link.LinkAddress().Replace(StringTable2.fmp(1901583366), StringTable2.fmp
                                (1901558778));
					if (item.position == 1 && xpath.IndexOf(StringTable2.fmp(1901543926)) != -
							1)
						xpath = StringTable2.fmp(1901544192) + xpath;

					item.name = AddResourcePath(StringTable2.fmp(1901558756), xpath, StringTable2.fmp(1901558616));
				}

				columns.Add(item);
			}
		}

	private string AddResourcePath(string type, string args, string dependantOn)
		{
			string id = StringTable2.fmp(1901558768) + NextId();
			ResourcePath ext = new ResourcePath(id, type, args, dependantOn);
			footnotes.Add(ext);
			return id;
		}

	private int NextId()
		{
			int id = (counter += 1);
			while (usedIds.Contains(id))
				id = (counter += 1);

			return id;
		}
}
