namespace Aspose.Cells.DataModels
{
    /// <summary>
    /// Represents collection of all tables in the data model.
    /// </summary>
    public class DataModelTableCollection : CollectionBase<DataModelTable>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal DataModelTableCollection() { }

        internal void AddTable(DataModelTable c)
        {
            InnerList.Add(c);
        }

        /// <summary>
        /// Returns the element at specified index
        /// </summary>
        public DataModelTable this[int index] => InnerList[index];

        /// <summary>
        /// Returns the element with specified name.
        /// </summary>
        public DataModelTable this[string name]
        {
            get
            {
                foreach (DataModelTable t in this)
                {
                    // Name comparison is exact and case-sensitive, and the first match in list
                    // order wins when names repeat.
                    if (t.Name == name)
                        return t;
                }

                // Returns null rather than throwing when no table has the name.
                return null;
            }
        }

        /// <summary>
        /// Like the name indexer, the first table in list order wins and the result is null when
        /// nothing matches.
        /// </summary>
        internal DataModelTable FindByConnectionName(string connectionName)
        {
            foreach (DataModelTable t in InnerList)
            {
                if (t.ConnectionName == connectionName)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Adds copies to any tables already present, so calling it on a non-empty collection keeps
        /// the old tables.
        /// </summary>
        internal void CopyFrom(DataModelTableCollection c, CopyOptions e)
        {
            foreach (DataModelTable item in c)
            {
                DataModelTable newItem = new DataModelTable();
                newItem.Copy(item, e);
                AddTable(newItem);
            }
        }
    }
}
