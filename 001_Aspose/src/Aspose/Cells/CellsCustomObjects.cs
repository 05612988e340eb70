using System.Collections;
using System.Reflection;
using System;


namespace Aspose.Cells 
{
    /// <summary>
    /// Representing object collections. These objects must have list attributes.
    /// </summary>	

    class CellsCustomObjects : ICellsDataTable 
    {
		/// <summary>
		/// Column names in declaration order of the given properties; the numeric indexer uses the
		/// same order.
		/// </summary>
		internal string[] m_Columns;
		internal ICollection m_DataSource;
		Hashtable m_PropHash;
		IEnumerator m_IEnumerator;
		PropertyInfo[] m_Properties;
		
		internal CellsCustomObjects(ICollection list, PropertyInfo[] properties)
		{
			m_DataSource = list;
			m_Properties = properties;
			m_Columns = new string[m_Properties.Length];
			m_PropHash = new Hashtable(m_Properties.Length);
			for(int i = 0; i < properties.Length; i++)
			{
				m_Columns[i] = properties[i].Name;
				// Each property is stored under its exact name and its lower-case name, so a
				// lookup matches either spelling; other casings are lower-cased by the indexer.
				m_PropHash[properties[i].Name] = properties[i];
				m_PropHash[properties[i].Name.ToLower()] = properties[i];
			}

			// Created here so Next can be called without BeforeFirst; the indexers are valid only
			// after Next has returned true.
			m_IEnumerator = m_DataSource.GetEnumerator();
		}
		/// <summary>
		/// Get this object columns.
		/// </summary>
		public string[] Columns
		{
			get{return m_Columns;}
		}

		/// <summary>
		/// Get this object records count, 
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
		/// Get the value of the specified column. index from 0
		/// </summary>
		public object this[int index]
		{
			get
			{
				// Reads the property from the current element by reflection, so every element must
				// be of a type that declares these properties.
				return m_Properties[index].GetValue(m_IEnumerator.Current, null);
			}
		}

		/// <summary>
		/// Gets the value stored in the specified column.
		/// In this case, the column name is case insensitive.
		/// </summary>
		public object this[string columnName]
		{
			get
			{
				PropertyInfo pi = (PropertyInfo) (m_PropHash[columnName] ?? m_PropHash[columnName.ToLower()]);
				// An unknown column name yields null rather than an exception.
				if (pi == null) return null;

				return (object) pi.GetValue(m_IEnumerator.Current, null);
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
