/*
 * Wraps a loaded word-processing document and edits it in place: accepting revisions, deleting
 * comments, adding a page number footer, and replacing VML shapes with text boxes. The
 * shapesConverted flag is kept for callers; nothing here reads or sets it on its own.
 */
using System.Linq;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Fields;

internal abstract class WordsDocumentWrapper : LoadedDocument<ZenbeMex.Document>
{
    protected WordsDocumentWrapper(ConvertRequestBuilder builder, LoadSettings loadSettings) : base(builder, loadSettings)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPageCount2()
    {
        return this.GetDocument().PageCount;
    }

    internal bool GetShapesConverted()
    {
        return this.shapesConverted;
    }

    internal void SetShapesConverted(bool value)
    {
        this.shapesConverted = value;
    }

    public void AcceptAllRevisions2()
    {
        this.GetDocument().AcceptAllRevisions();
    }

    public void RemoveComments()
    {
        // The deep search covers comments anywhere in the node tree, not only top-level ones.
        this.GetDocument().GetChildNodes(NodeType.Comment, true).Clear();
    }

    public void AddPageNumberFooter()
    {
        DocumentBuilder documentBuilder = new DocumentBuilder(this.GetDocument());
        documentBuilder.MoveToHeaderFooter(HeaderFooterType.FooterPrimary);
        documentBuilder.InsertField(FieldType.FieldPage, true);
    }

    public void ConvertVmlShapesToTextBoxes()
    {
        DocumentBuilder documentBuilder = new DocumentBuilder(this.GetDocument());
        // ToArray takes a snapshot first, so the loop never walks a collection it is inserting
        // into and removing from. Only VML shapes that have children and are not already text
        // boxes qualify.
        foreach (Shape shape in (from ZenbeMex.Drawing.Shape n in this.GetDocument().GetChildNodes(ZenbeMex.NodeType.Shape, true)
                                 where n.HasChildNodes && n.ShapeType != ShapeType.TextBox && n.MarkupLanguage == ShapeMarkupLanguage.Vml
                                 select n).ToArray<ZenbeMex.Drawing.Shape>())
        {
            documentBuilder.MoveTo(shape);
            Shape textBox = documentBuilder.InsertShape(ShapeType.TextBox, shape.RelativeHorizontalPosition, shape.Left, shape.RelativeVerticalPosition, shape.Top, shape.Width, shape.Height, shape.WrapType);
            // The new box is emptied so that only the moved children remain, and its border is
            // hidden below.
            textBox.RemoveAllChildren();
            textBox.TextBox.InternalMarginLeft = shape.TextBox.InternalMarginLeft;
            textBox.TextBox.InternalMarginRight = shape.TextBox.InternalMarginRight;
            textBox.TextBox.InternalMarginTop = shape.TextBox.InternalMarginTop;
            textBox.TextBox.InternalMarginBottom = shape.TextBox.InternalMarginBottom;
            textBox.Stroke.Visible = false;
            // Each AppendChild moves the node out of the old shape, which lets FirstChild advance
            // and the loop end.
            while (shape.FirstChild != null)
            {
                textBox.AppendChild(shape.FirstChild);
            }
            shape.Remove();
        }
    }

    private bool shapesConverted;
}
