/*
 * Flattens a slide's shapes, including shapes nested in groups but not charts, into a removable
 * list of PresentationShape wrappers; removing a wrapper also deletes its shape from the
 * presentation.
 */
using Aspose.Slides;
using Aspose.Slides.Charts;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents a collecion of shapes.
    /// </summary>
    public class PresentationShapeCollection : RemoveOnlyListBase<PresentationShape>
    {
        readonly IShapeCollection shapeCollection;
        readonly PresentationBaseSlide presentationSlide;

        internal PresentationShapeCollection(IShapeCollection s, PresentationBaseSlide x)
        {
            this.shapeCollection = s;
            presentationSlide = x;
            GetShapeList(s);
        }

        internal void AddShape(IShape shape)
        {
            GetItems().Add(new PresentationShape(shape, presentationSlide));
        }

        internal override void OnItemRemoving(PresentationShape item)
        {
            RemoveFrom(item.Shape);
        }

        void RemoveFrom(IShape shape)
        {
            // A grouped shape lives in its parent group's collection, not in the slide's, so it
            // has to be removed from there.
            if (!shape.IsGrouped)
                shapeCollection.Remove(shape);
            else
            {
                var parent = shape.ParentGroup.Shapes;
                parent.Remove(shape);
            }
        }

        
        /// <summary>
        /// Recurses into each group so that nested groups are flattened too; the group shapes
        /// themselves and charts get no wrapper.
        /// </summary>
        void GetShapeList(IShapeCollection collection)
        {
            foreach (IShape shape in collection)
            {
                var groupShape = shape as IGroupShape;
                if (groupShape != null)
                    GetShapeList(groupShape.Shapes);
                else if (!(shape is IChart))
                    AddShape(shape);  
            }
        }
    }
}
