/*
 * Serves as the base for a tree of shape wrappers around document nodes. The document constructor
 * builds a root over the first element child of the document's root, and the other constructor
 * builds a child linked to its parent. Presentation, stylesheet and images are found by walking up
 * the parents until a subclass overrides the getter. The three property getters read a fill,
 * gradient or pattern property from the node and cast its integer text to an Aspose.Slides enum.
 */
using System;
using System.Collections.Generic;

internal abstract class ShapeBase2 {
    internal Resolver Resolver;
    private NodeWrapper element;
    private ShapeBase2 parent;
    protected ShapeBase2(GalnoRas.Editor.EditableDocument document) {
        // Fails unless that first element child is an Element3. The root built here has no parent.
        Element3 shape = document.GetContent().GetRoot().FirstElementChild() as Element3;
        if (shape == null) {
            throw new InvalidOperationException("Presentation is loaded only with default option.");
        }
        this.SetElement(shape);
    }
    protected ShapeBase2(ShapeBase2 parent, NodeWrapper element) {
        this.SetElement(element);
        this.SetParent(parent);
    }
    internal Element3 GetShape() {
        return this.GetElement() as Element3;
    }
    internal NodeWrapper GetElement() {
        return this.element;
    }
    private void SetElement(NodeWrapper element) {
        this.element = element;
    }
    internal Aspose.Slides.FillType GetFillType() {
        INamedValue property = ContextUnit.Primary.FindIn(this.GetShape());
        // Returns -1 when the property is missing. When the text does not parse, int.TryParse sets
        // value to 0, so the result is then 0 rather than -1. The same holds for the gradient and
        // pattern getters.
        int value = -1;
        if (property == null) {
            return (Aspose.Slides.FillType)value;
        }
        int.TryParse(property.GetValue(), out value);
        return (Aspose.Slides.FillType)value;
    }
    internal Aspose.Slides.GradientShape GetGradientShape() {
        INamedValue property = ContextUnit.Secondary.FindIn(this.GetShape());
        int value = -1;
        if (property == null) {
            return (Aspose.Slides.GradientShape)value;
        }
        int.TryParse(property.GetValue(), out value);
        return (Aspose.Slides.GradientShape)value;
    }
    internal Aspose.Slides.PatternStyle GetPatternStyle() {
        INamedValue property = ContextUnit.Tertiary.FindIn(this.GetShape());
        int value = -1;
        if (property == null) {
            return (Aspose.Slides.PatternStyle)value;
        }
        int.TryParse(property.GetValue(), out value);
        return (Aspose.Slides.PatternStyle)value;
    }
    internal ShapeBase2 GetParent() {
        return this.parent;
    }

    private void SetParent(ShapeBase2 parent) {
        this.parent = parent;
    }

    internal virtual Aspose.Slides.IPresentation GetPresentation() {
        // The root constructor leaves parent null, so a root-level subclass must override these
        // three methods or the walk up fails with a NullReferenceException.
        return this.GetParent().GetPresentation();
    }

    internal virtual CssStylesheet GetStylesheet() {
        return this.GetParent().GetStylesheet();
    }

    internal virtual Dictionary<string, Aspose.Slides.IPPImage> GetImages() {
        return this.GetParent().GetImages();
    }
}
