/*
 * Renders a field's content onto a canvas. It finds a field of type ify through two levels of cfpp
 * and draws the field's embedded image if it has one. Otherwise it draws a text element that
 * carries the field's text. Measuring returns an empty size, editing is disabled and no graphic is
 * created.
 */
using System.Drawing;

internal sealed class ShapeRenderer3 : ElementReaderBase
{
    internal override ConfigNode2 CreateInstance() => new ShapeRenderer3();

    internal static string GetLabel() => StringTable5.Lookup(-844422535);

    internal override string __n16eab3381e3b27ffdec9deab() => ShapeRenderer3.GetLabel();

    internal override string[] GetDependencies() => new string[3]
    {
      qkv.egol(),
      KeyProvider2.goky(),
      MarginSet.dlav()
    };

    protected override bool CanEdit => false;

    internal override SizeF MeasureContent(
      BaseElement2 element,
      IStyleMetrics metrics)
    {
        return SizeF.Empty;
    }

    internal override GroupElement2 CreateGraphic(
      RectangleF bounds,
      float scale)
    {
        return null;
    }

    public override void Render(
      GroupElement2 group,
      GroupElement2 parent,
      Canvas2 canvas,
      PointF location,
      SizeF size)
    {
        // The group goes to the canvas before any check, so this happens even when no field is
        // found.
        canvas.flix(group);
        ify field = this.cfpp().cfpp().cfpe(ify.ccwz()) as ify;
        if (field == null)
            return;
        EmbeddedImage image = field.cfpr().gfwr(EmbeddedImage.GetTypeName()) as EmbeddedImage;
        if (image != null)
        {
            image.DrawImage(canvas, location, size);
            return;
        }
        // Without an image, the field text is set as the element's content and also stored under a
        // string-table key in the element's map.
        TextElement3 text = new TextElement3(location, this.cfpm(), size);
        text.SetText(field.ccxa());
        text.__n514caf9e40c27081bb481658()[StringTable5.Lookup(-844728465)] = field.ccxa();
        canvas.fliu(text);
    }
}
