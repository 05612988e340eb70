/*
 * Presents a page's shapes as a flat, remove-only list. Groups without a master are replaced by
 * their members, recursively, while groups with a master and all other shapes stay as single
 * entries. Removing an entry deletes the shape from whichever document collection actually holds
 * it.
 */
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramShapeCollection : RemoveOnlyListBase<DiagramShape>
    {
        #region Fields

        private readonly Aspose.Diagram.ShapeCollection aspDiagramShapeCollection;
        private readonly DiagramPage page;

        #endregion

        #region ctor

        internal DiagramShapeCollection(Aspose.Diagram.ShapeCollection aspDiagramShapeCollection, DiagramPage page)
        {
            this.aspDiagramShapeCollection = aspDiagramShapeCollection;
            this.page = page;

            AddShapes(aspDiagramShapeCollection);
        }

        #endregion

        #region Methods

        internal void AddShape(Aspose.Diagram.Shape aspDiagramShape)
        {
            GetItems().Add(new DiagramShape(aspDiagramShape, page));
        }

        #endregion

        #region Helper Methods

        internal override void OnItemRemoving(DiagramShape value)
        {
            RemoveShape(value.GetShape());
        }

        private void AddShapes(Aspose.Diagram.ShapeCollection shapeCollection)
        {
            foreach (Aspose.Diagram.Shape shape in shapeCollection)
            {
                // A group with a master stays whole; only a group without one is expanded into its
                // children, at any depth.
                if (shape.Type == Aspose.Diagram.TypeValue.Group && shape.Master == null)
                {
                    AddShapes(shape.Shapes);
                }
                else
                {
                    AddShape(shape);
                }
            }
        }

        private void RemoveShape(Aspose.Diagram.Shape shape)
        {
            // Flattened members live in their parent group's collection rather than the page's, so
            // the removal has to go there.
            if (shape.IsInGroup())
            {
                shape.ParentShape.Shapes.Remove(shape);
            }
            else
            {
                aspDiagramShapeCollection.Remove(shape);
            }
        }

        #endregion
    }
}
