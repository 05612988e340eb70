/*
 * Ordered list of a page's shapes. AddItem merges each shape's table into the owner's style sheet
 * before storing the shape, and the string indexer finds a shape by exact name with a linear scan.
 */
using System.ComponentModel.Design;

namespace Aspose.Diagram
{
	/// <summary>
	/// Represents a collection of objects.
	/// </summary>
    internal sealed class NamedItemCollection8 : Collection<ShapeItem>
    {
        #region variable

        /// <summary>
        /// The parent object.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OwnerPage owner;

        #endregion

        #region constructor

        /// <summary>
        /// Create a shape collection.
        /// </summary>
        public NamedItemCollection8(OwnerPage page)
            : base()
        {
            //keep the parent object
            this.owner = page;
        }

        #endregion
        #region method

        /// <summary>
        /// Requires an owner with a style sheet, since GetOwner is dereferenced. The shape's own
        /// table is merged into the owner's, set back on the shape, and the new index (Count minus
        /// one) is returned.
        /// </summary>
        public int AddItem(ShapeItem shape)
        {
            DxfTable idMerger = shape.GetDxfTable();

            this.GetOwner().GetStyleSheet().MergeTable(idMerger);
            shape.SetDxfTable(idMerger);

            InnerList.Add(shape);
            int index = InnerList.Count - 1;
            return index;
        }

        public OwnerPage GetOwner()
        {
            return this.owner;
        }

        internal void SetOwner(OwnerPage page)
        {
            this.owner = page;
        }

        /// <summary>
        /// Removes the given shape from the list. No owner or style-sheet work is done.
        /// </summary>
        public void RemoveItem(ShapeItem shape)
        {
            InnerList.Remove(shape);
        }

        #endregion

        #region indexer

        /// <summary>
        /// Gets the child shape with the specified name.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public ShapeItem this[string name]
        {
            get
            {
                // A null or empty name returns null without scanning.
                if (name == null || name.Length == 0)
                    return null;

                foreach (ShapeItem shape in InnerList)
                {
                    // The comparison is ordinal and case-sensitive. If several shapes share a
                    // name, the first in list order is returned, and unnamed shapes are skipped.
                    if (shape.GetName() != null && shape.GetName() == (name))
                    {
                        return shape;
                    }
                }
                return null;
            }
        }

        #endregion
    }
}
