/*
 * Measures a container node by caching up to three sizes on first use. An enclosing paragraph
 * layout gives content and border sizes, while a text box gives a control size. Each Measure call
 * recomputes the result from those cached sizes and the node's glyph metrics, adding extra height
 * from spreadsheet options and settings. ResetMeasurement only clears the flag, so the next
 * Measure measures again.
 */
using System;
using System.Drawing;

internal sealed class ElementSizer
{
    private ContainerNode2 subscriber;

    private bool isMeasured;

    private SizeF contentSize = SizeF.Empty;

    private SizeF borderSize = SizeF.Empty;

    private SizeF controlSize = SizeF.Empty;

    internal ElementSizer(ContainerNode2 element)
    {
        subscriber = element;
    }

    public void ResetMeasurement()
    {
        isMeasured = false;
    }

    private SizeF ComputeSize()
    {
        // The node must implement IGlyphMetrics; otherwise size is null and the first call through
        // it throws.
        IGlyphMetrics size = subscriber as IGlyphMetrics;
        var width = 0f;
        var height = 0f;
        // A zero advance width means the width is derived by summing the measured widths. A size
        // is skipped only when both its width and height are zero.
        if (size.GetAdvanceWidth() == 0f)
        {
            if (!contentSize.IsEmpty)
            {
                width += contentSize.Width;
            }

            if (!borderSize.IsEmpty)
            {
                width += borderSize.Width;
            }

            if (!controlSize.IsEmpty)
            {
                width += controlSize.Width;
            }
        }

        if (size.GetLineGap() == 0f)
        {
            if (!contentSize.IsEmpty)
            {
                height += contentSize.Height;
            }

            if (!borderSize.IsEmpty)
            {
                height += borderSize.Height;
            }

            if (!controlSize.IsEmpty)
            {
                height += controlSize.Height;
            }
        }

        // A single content item that is neither Hidden nor Inactive adds twice its float value. A
        // settings record, searched first in the config section and then on the node, adds a fifth
        // of its setting. When the line gap is non-zero, these additions are computed but the
        // final height ignores them.
        if (subscriber.FindChild(SpreadsheetOptions.GetTypeName()) is SpreadsheetOptions options)
        {
            var items = options.Query("content");
            if (items.GetItems().Count == 1)
            {
                var reader = items.GetItems()[0] as SettingsReader2;
                if (reader.LookupCewValue() != EnumNameParser.ElementVisibility.Hidden && reader.LookupCewValue() != EnumNameParser.ElementVisibility.Inactive)
                {
                    height += reader.LookupFloatValue() * 2f;
                }
            }

            if (subscriber.FindChild(ConfigSection.DefaultName()) is ConfigSection section)
            {
                var record = section.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2;
                if (record == null)
                {
                    record = subscriber.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2;
                }

                if (record != null)
                {
                    height += 0.2f * record.GetFloatSetting();
                }
            }
        }

        // Derived sizes never fall below the metric minimums. With advance width 0, content width
        // 40, border width 4 and XMin 50, the width is 50. A non-zero advance width or line gap is
        // used as is.
        return new SizeF(
            size.GetAdvanceWidth() == 0f ? Math.Max(size.GetXMin(), width) : size.GetAdvanceWidth(),
            size.GetLineGap() == 0f ? Math.Max(size.GetLeftBearing(), height) : size.GetLineGap());
    }

    public SizeF Measure()
    {
        if (isMeasured)
        {
            return ComputeSize();
        }

        // The flag is set before measuring. When the node matches neither branch, the fields keep
        // whatever sizes an earlier measurement left.
        isMeasured = true;
        // Nodes under a paragraph layout get content and border sizes; text boxes fill only the
        // control size, which ComputeSize adds like the other measured sizes.
        if (subscriber.FindRoot() is ParagraphLayout4 layout)
        {
            contentSize = layout.MeasureContent(subscriber, out var metrics);
            borderSize = layout.MeasureWithBounds(subscriber, metrics);
        }
        else if (subscriber is TextBoxShape textBox)
        {
            controlSize = textBox.MeasureControl(subscriber);
        }

        return ComputeSize();
    }

    private void DrawDecorator(StyledElement3 target, PointF point, SizeF size, float width)
    {
        // The decorator is looked up on the node first, then among the children of its
        // ValueElement; when neither has one, nothing is drawn.
        ShapeDecorator decorator = subscriber.FindChild(ShapeDecorator.DisplayName()) as ShapeDecorator;
        if (decorator == null)
        {
            if (subscriber.FindChild(ValueElement.GetTypeKey()) is ValueElement valueElement)
            {
                decorator = valueElement.GetChildren().FindById(ShapeDecorator.DisplayName()) as ShapeDecorator;
            }
        }

        if (decorator != null)
        {
            decorator.Draw(target, point, size, width, ColorMode2.Default, false);
        }
    }

    private void DrawArrow(StyledElement3 target, PointF point, SizeF size, float width)
    {
        // Same two-step lookup as DrawDecorator, here for the arrow shape.
        ArrowShape arrow = subscriber.FindChild(ArrowShape.GetDisplayName()) as ArrowShape;
        if (arrow == null)
        {
            if (subscriber.FindChild(ValueElement.GetTypeKey()) is ValueElement valueElement)
            {
                arrow = valueElement.GetChildren().FindById(ArrowShape.GetDisplayName()) as ArrowShape;
            }
        }

        if (arrow != null)
        {
            arrow.DrawArrow(target, point, size, width);
        }
    }

    private void DrawElement(DrawingElement2 drawing, StyledElement3 target, PointF point, SizeF size, float width, bool isReferenceBox)
    {
        if (drawing != null)
        {
            drawing.Draw(target, point, size, width, ColorMode2.Default, isReferenceBox);
        }
    }
}
