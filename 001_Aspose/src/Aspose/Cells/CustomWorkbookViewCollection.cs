namespace Aspose.Cells
{
    //A collection of the CustomWBView objects. 
    internal class CustomWorkbookViewCollection : CollectionBase<CustomWorkbookView>
    {
        //Gets a CustomWBView object in the collection. parameter index while valid range within the index Array that that created this collection.
        public new CustomWorkbookView this[int index]
        {
            get
            {
                return InnerList[index];
            }
        }

        /// <summary>
        /// Appends the view and returns its index, which is always Count - 1 after the add.
        /// </summary>
        internal int Add(CustomWorkbookView cView)
        {
            InnerList.Add(cView);
            return InnerList.Count - 1;
        }

    }
}
