using System;
using System.Collections;
using System.ComponentModel;
namespace Aspose.Cells 
{
	class CellsCustomTypeDescriptors : ICellsDataTable 
	{
		internal string[] m_Columns;
		internal ICollection m_DataSource;
		Hashtable m_PropHash;
		IEnumerator m_IEnumerator;
		PropertyDescriptorCollection m_Properties;
		/// <summary>
		/// Columns hold upper-cased names, while the lookup table below keeps each descriptor under
		/// its original spelling.
		/// </summary>
		internal CellsCustomTypeDescriptors(ICollection list, PropertyDescriptorCollection properties, object t)
		{
			m_DataSource = list;
			m_Properties = properties;
			m_Columns = new string[m_Properties.Count];
			m_PropHash = new Hashtable(m_Properties.Count);
			for(int i = 0; i < properties.Count; i++)
			{
				m_Columns[i] = properties[i].Name.ToUpper();
				// Hashtable.Add throws ArgumentException if two descriptors share a name.
				m_PropHash.Add(properties[i].Name, properties[i]);
			}
			m_IEnumerator = m_DataSource.GetEnumerator(); 
		}
		/// <summary>
		/// Get the columns of this data-list object
		/// </summary>
		public string[] Columns
		{
			get{return m_Columns;}
		}
		/// <summary>
		/// Get the rows of this data-list object.
		/// </summary>
		public int Count
		{
			get{return m_DataSource.Count;}
		}
		/// <summary>
		/// Set current object point to the first record
		/// </summary>
		public void BeforeFirst()
		{
			m_IEnumerator = m_DataSource.GetEnumerator();
		}

		/// <summary>
		/// Gets the value stored in the specified column.
		/// </summary>
		public object this[int index]
		{
			// Only valid after Next has returned true; before that Current has no element.
			get{return m_Properties[index].GetValue(m_IEnumerator.Current);}
		}

		/// <summary>
		/// Gets the value stored in the specified column.
		/// </summary>
		public object this[string columnName]
		{
			// An unknown name gives a null descriptor, so this throws NullReferenceException
			// instead of returning null.
			get
			{
				object pd = m_PropHash[columnName];
				if (pd == null)
				{
					int i = Array.IndexOf(m_Columns, columnName);
					if (i >= 0) pd = m_Properties[i];
				}
				return ((PropertyDescriptor)pd).GetValue(m_IEnumerator.Current);
			}
		}
		/// <summary>
		/// Moves the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>Returns true if the enumerator was successfully advanced to the next element; 
		/// false if the enumerator has passed the end of the collection.</returns>
		public bool Next()
		{
			if (m_IEnumerator == null) return false;
			else return m_IEnumerator.MoveNext();
		}
	}
}
