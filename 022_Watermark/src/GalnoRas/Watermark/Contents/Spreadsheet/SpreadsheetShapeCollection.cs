/*
 * Wraps a worksheet's shapes in a remove-only list, leaving out group, chart and OLE object shapes
 * at construction. Removing an item first ungroups every group that encloses its shape. A comment
 * shape is then removed by deleting its cell comment; any other shape is removed from the
 * underlying collection.
 */
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Represents a collection of <see cref="SpreadsheetShape">SpreadsheetShape</see> objects
   /// </summary>
   public class SpreadsheetShapeCollection : RemoveOnlyListBase<SpreadsheetShape>
   {
      private readonly ShapeCollection shapes;
      private readonly SpreadsheetWorksheet worksheet;

      internal SpreadsheetShapeCollection(ShapeCollection shapes, SpreadsheetWorksheet owner)
      {
         this.shapes = shapes;
         this.worksheet = owner;
         foreach (Shape item in shapes)
         {
            // Group, chart and OLE object shapes are never wrapped, so they cannot be removed
            // through this list.
            if (!(item is GroupShape) && !(item is ChartShape) && !(item is OleObject))
            {
               AddShape(item);
            }
         }
      }

      internal void AddShape(Shape shape)
      {
         GetItems().Add(new SpreadsheetShape(shape, worksheet));
      }

      internal override void OnItemRemoving(SpreadsheetShape item)
      {
         RemoveInternal(item.GetShape());
      }

      private void RemoveInternal(Shape shape)
      {
         RemoveFromGroup(shape, shapes);
         CommentShape commentShape = shape as CommentShape;
         if (commentShape != null)
         {
           if (commentShape.Comment != null)
           {
              worksheet.GetWorksheet().Comments.RemoveAt(commentShape.Comment.Row, commentShape.Comment.Column);
           }
           // A comment shape never reaches shapes.Remove; deleting its comment by row and column
           // is the whole removal, and one with no comment is left as it is.
           return;
         }
         shapes.Remove(shape);
      }

      private static void RemoveFromGroup(Shape shape, ShapeCollection shapeCollection)
      {
         if (shape.Group == null)
         {
            return;
         }
         // Recursion reaches the outermost group before any ungroup call, so groups are ungrouped
         // from the outside in: a shape in G1, which sits in G2, ungroups G2 and then G1.
         RemoveFromGroup(shape.Group, shapeCollection);
         shapeCollection.Ungroup(shape.Group);
      }
   }
}
