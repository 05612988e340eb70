/*
 * Keeps an ordered list of ListItem entries in the CollectionBase inner list and looks them up by
 * Description with a linear scan in which the first match wins.
 */
using System.Collections;


	internal sealed class NamedItemCollection2 : CollectionBase
	{
		internal ArrayList items;
		internal Hashtable index;

		internal NamedItemCollection2()
		{
			items = new ArrayList();
		}

		public int SetValue(string eqaType, string eqa)
		{
			// Updates the first item whose Description equals the key and returns its index;
			// otherwise it appends a new item owned by this collection and returns the last index.
			for (int i = 0; i < Count; i++)
				if (this[i].Description() == eqaType)
				{
			this[i].Text(eqa);
					return i;
				}

	ListItem eqaElem = new ListItem(this);
	eqaElem.Description(eqaType);
	eqaElem.Text(eqa);
	InnerList.Add(eqaElem);
			return InnerList.Count - 1;
		}

		internal int Append(ListItem eqaElem)
		{
			InnerList.Add(eqaElem);
			return InnerList.Count - 1;
		}

      public ListItem this[int index]
      {
			get
			{
				return ((ListItem)InnerList[index]);
			}
		}

		public ListItem Find(string eqaType)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Description() == eqaType)
					return this[i];
			return null;
		}
	}
