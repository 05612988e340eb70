/*
 * Holds a category label in a tree of labels, starting each node with an empty child list. Clone
 * makes a new node with the same parent and label value, then lets CopyCloneParams copy the rest.
 */
using System.Collections.Generic;
using Aspose.Cells.Rendering.Util;

namespace Aspose.Cells.Rendering
{
    class CategoryLabelRender2003 : CategoryLabelRender
    {
        internal CategoryLabelRender2003(CategoryLabelRender parent, object labelValue)
            : base(parent, labelValue)
        {
            children = new List<CategoryLabelRender>();
        }

        public CategoryLabelRender2003 Clone()
        {
            // The clone is attached to the same parent, not to this node.
            CategoryLabelRender2003 clone = new CategoryLabelRender2003(parent, LabelValue);
            CopyCloneParams(clone);
            return clone;
        } 
    }
}
