/*
 * Represents a strike-out text markup annotation. It writes itself to XFDF as a single element
 * that carries the shared attributes and child elements, and it passes itself to the visitor's
 * matching Visit overload. Its appearance is one horizontal line in the annotation's colour, drawn
 * between a graphics save and restore.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations;

public sealed class StrikeOutAnnotation : TextMarkupAnnotation
{
    internal override void WriteXfdfContent(XmlWriter writer)
    {
        writer.WriteStartElement(MessageLookup.DecodeString(1581165849));
        WriteXfdfAttributes(writer);
        WriteXfdfElements(writer);
        writer.WriteEndElement();
    }

    public override void Accept(AnnotationSelector visitor)
    {
        visitor.Visit(this);
    }

    public override AnnotationType AnnotationType => AnnotationType.StrikeOut;

    internal override bool ShouldRender() => CanRender();

    internal override List<Operator> GetAppearanceOperators(Annotation.AnnotationContext context, Annotation annotation)
    {
        // The GSave here and the GRestore at the end keep the colour and line-width changes from
        // reaching later content.
        var commands = new List<Operator> { new Operators.GSave() };
        var rgbColor = Color.ToRgb();

        commands.Add(new Operators.SetRGBColorStroke(rgbColor));
        commands.Add(new Operators.SetRGBColor(rgbColor));
        commands.Add(new Operators.SetLineWidth(1));

        // The line runs through the vertical middle of this annotation's own Rect; for example, a
        // rect 40 wide and 12 high gives a line from (0, 6) to (40, 6).
        commands.Add(new Operators.MoveTo(0, Rect.Height / 2.0d));
        commands.Add(new Operators.LineTo(Rect.Width, Rect.Height / 2.0d));
        commands.Add(new Operators.Stroke());

        commands.Add(new Operators.GRestore());

        return commands;
    }
}
