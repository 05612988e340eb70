namespace Aspose.Cells.DataModels
{
    /// <summary>
    /// Represents collection of all relationships in the data model.
    /// </summary>
    public class DataModelRelationshipCollection : CollectionBase<DataModelRelationship>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal DataModelRelationshipCollection() { }

        /// <summary>
        /// Appends without checking for duplicates or null, so the same relationship can be held
        /// twice.
        /// </summary>
        internal void AddRelationship(DataModelRelationship c)
        {
            InnerList.Add(c);
        }

        /// <summary>
        /// Returns the element at specified index
        /// </summary>
        public DataModelRelationship this[int index] => InnerList[index];

        /// <summary>
        /// Appends deep copies after any existing items rather than replacing them. Each item gets
        /// a new instance so later edits to the source collection do not affect this one.
        /// </summary>
        internal void CopyFrom(DataModelRelationshipCollection c, CopyOptions e)
        {
            foreach (DataModelRelationship item in c)
            {
                DataModelRelationship newItem = new DataModelRelationship();
                newItem.Copy(item, e);
                AddRelationship(newItem);
            }
        }

    }
}
