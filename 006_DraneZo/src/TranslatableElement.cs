/*
 * Builds a ChartItemList element from text, a series and an ElementContainer2. Its children come
 * from that container. Moving it shifts two ComparableValue coordinates through the base class's
 * sort and handler accessors. It always reports itself as checked, focused, selectable and of kind
 * Translatable. Opacity and line width are nullable and start null.
 */
using System;
using System.Collections.Generic;

internal sealed class TranslatableElement : ChartItemList, IFlagHolder, IGraphicsState4, IDocumentObject, IDisposable
{
    private bool flag;
    private ElementContainer2 transform;
    private float? opacity;
    private float? lineWidth;

    public TranslatableElement(string text, ChartSeries series, ElementContainer2 container) : base(series)
    {
        SetText(text);
        SetTransform(container);
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }

    /// <summary>
    /// The shorter overloads forward to the four-argument form, passing false for each flag left
    /// out.
    /// </summary>
    protected override void Offset(float dx, float dy)
    {
        Offset(dx, dy, false, false);
    }

    protected override void Offset(float dx, float dy, bool keepBounds)
    {
        Offset(dx, dy, keepBounds, false);
    }

    /// <summary>
    /// keepBounds and recursive do not change the result. A zero offset returns early. Otherwise dx
    /// is added to the sort value and dy to the handler value: dx 3 and dy 0 adds 3 and 0.
    /// </summary>
    protected override void Offset(float dx, float dy, bool keepBounds, bool recursive)
    {
        if (dx == 0f && dy == 0f)
        {
            return;
        }
        SetSort(GetSort() + (ComparableValue)dx);
        SetHandler(GetHandler() + (ComparableValue)dy);
    }

    public override IEnumerable<IDocumentObject> GetChildren()
    {
        // Children are read live from the container. If the transform is null, this call throws
        // NullReferenceException.
        return GetTransform().GetChildren();
    }

    public override bool IsChecked()
    {
        return true;
    }

    public override bool IsFocused()
    {
        return true;
    }

    public override bool IsSelectable()
    {
        return true;
    }

    public ElementContainer2 GetTransform()
    {
        return transform;
    }

    public void SetTransform(ElementContainer2 value)
    {
        transform = value;
    }

    public override ElementKind10 GetContext()
    {
        return ElementKind10.Translatable;
    }

    public float? GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float? value)
    {
        opacity = value;
    }

    public float? GetLineWidth()
    {
        return lineWidth;
    }

    public void SetLineWidth(float? value)
    {
        lineWidth = value;
    }
}
