/*
 * Keeps an ordered list of Cell2 objects tied to one SheetCollection, with index access, add and
 * clear operations, and a search by Name that returns the first match or null.
 */
using System.Collections;


	internal sealed class SegmentCollection
	{
		private SheetCollection sheets;
		private ArrayList items;

		internal SegmentCollection(SheetCollection wbp)
		{
			this.items = new ArrayList();
			this.sheets = wbp;
		}

		public int AddNew()
		{
			// Returns the index of the new item, which equals the count before adding, so with
			// three items it returns 3.
			int id = items.Count;
			Cell2 wsht = new Cell2(this.sheets);
			wsht.LinkToWorksheet(this.sheets, 15);
			this.items.Add(wsht);

			id++;
			return id - 1;
		}

		internal int Append(Cell2 ws)
		{
			this.items.Add(ws);
			return this.items.Count - 1;
		}

      public Cell2 this[int index]
      {
			get
			{
				return ((Cell2)this.items[index]);
			}
		}

		public Cell2 Find(string sheetName)
		{
			for (int i = 0; i < GetCount(); i++)
			{
				Cell2 wsht = this[i];
				if (wsht.Name() == sheetName)
					return wsht;
			}
			return null;
		}

		public int GetCount()
		{
			return this.items.Count;
		}

		internal void AddItem(Cell2 node)
		{
			this.items.Add(node);
		}

		internal void ClearAll()
		{
			this.items.Clear();
		}
	}
