/*
 * Reports the box size as its width and current height. Creates text and image elements through
 * the document's element factory and adds them to the box. Clones the box from its width, maximum
 * height and document, then copies its margins and any border.
 */
using System.Drawing;

internal partial class LayoutBox : PageLayout
{
    public override SizeF GetSize()
    {
        return new SizeF(this.width, this.GetHeight());
    }

    public virtual TextElement CreateText(float a, ElementStyle b)
    {
        TextElement text =document.GetElementFactory().CreateTextElement(b, a, this);
        this.AddElement(text);
        return text;
    }

    public virtual ImageElement CreateImage(Image a, ElementStyle b)
    {
        ImageElement image =document.GetElementFactory().CreateImageElement(a, b);
        this.AddElement(image);
        return image;
    }

    public override PageLayout Clone()
    {
        LayoutBox box = new LayoutBox(this.width,this.GetMaxHeight(), this.document);
        box.SetMargins(this.GetMargins());
        if (this.GetBorder() != null)
        {
            box.SetBorder(this.GetBorder());
        }
        return box;
    }
}
