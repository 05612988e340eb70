/*
 * Lays out a button's content as a text frame. The constructor converts and post-processes the
 * properties once. GetBoundsX and GetBoundsY resolve sizes from the content's minimum and maximum
 * widths. RenderPrimitive lays the content out and keeps the result. DrawWithOptions, MeasureValue
 * and ResolveRange all read that result, so RenderPrimitive must run before any of them.
 */
using System;
using System.Collections.Generic;
internal sealed class TextFrameLayout : FilterPrimitive
{
  private readonly IPropertySet content;
  private IPropertySet layoutResult;
  public TextFrameLayout(ButtonElement element, IPropertySet properties, ParserState5 state)
  {
    content = ElementFactory10.ConvertToKind(NodeKind8.TextFrame, properties, properties.Extent(), state);
    content = HtmlConverter.ApplyPostProcessing(content, state);
    TextRunBuilder builder = new TextRunBuilder();
    // The builder visits the content; nothing it produces is kept in this class.
    builder.Visit(content);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsSupported()
  {
    return false;
  }
  public override float GetBoundsX(TextLayoutEngine3 engine, IPropertySet box, bool isVertical)
  {
    float minWidth = LayoutCalculator.MeasureMinWidth(engine, content, isVertical);
    return LayoutCalculator.ResolveSize(box, isVertical, (CssValue)minWidth);
  }
  public override float GetBoundsY(TextLayoutEngine3 engine, IPropertySet box, bool isVertical)
  {
    float maxWidth = LayoutCalculator.MeasureMaxWidth(engine, content, isVertical);
    return LayoutCalculator.ResolveSize(box, isVertical, (CssValue)maxWidth);
  }
  public override void RenderPrimitive(TextLayoutEngine3 engine, IPropertySet box, TreeNode7 node, float width, IPropertySet parent, bool firstPass, List<SpriteDecorator> floats, List<SpriteDecorator> positioned, List<SpriteDecorator> pending)
  {
    // Layout starts at a vertical position of zero with unlimited height, so the frame is never
    // broken by the available space.
    content.Vertical((CssValue)0);
    CssValue savedFront = content.Style().GetFront();
    content.Style().SetFront(box.Front());
    layoutResult = FlowLayout2.LayoutWithBreak(engine, content, (CssValue)0, float.PositiveInfinity, node, parent, firstPass, floats, positioned, pending).Item1;
    // The saved front is restored only for a dirty or cached box; otherwise the box's front stays
    // on the content.
    if (box.IsDirty() || box.IsCached())
    {
      content.Style().SetFront(savedFront);
    }
  }
  public override void DrawWithOptions(PageRenderer4 renderer, IPrintSession session, float x, float y, RenderOptions9 options, bool flag, TextLayoutEngine3 engine)
  {
    LayoutBuilder.LayoutNode node = LayoutBuilder.LayoutNode.CreateNode(layoutResult, 1, (List<LayoutBuilder.LayoutNode>)null);
    renderer.DrawNode(node, flag, engine);
  }
  public override float MeasureValue(IPropertySet element, float available)
  {
    var box = (IPrintable)(object)element;
    float? explicitWidth = layoutResult.GetExplicitWidth();
    float zero = 0f;
    // A missing explicit width, or one of exactly zero, skips all of this and returns the box's
    // velocity minus depth, origin and step.
    if (explicitWidth.GetValueOrDefault() != zero)
    {
      float offset = 0f;
      // When the box is taller, the content is moved by half the difference: a host of 100 and a
      // layout host of 60 give an offset of 20.
      if (box.Host() > layoutResult.Velocity2())
      {
        offset = (float)(box.Host() - layoutResult.Host()) / 2f;
        layoutResult.Translate(0f, (float)offset);
      }
      else
      {
        float? minWidth = box.GetMinWidth();
        // This branch applies only when a minimum width is set and exceeds the available space.
        if (minWidth.GetValueOrDefault() > available && minWidth.HasValue)
        {
          float edges = (float)box.Skew() + (float)box.Mass() + (float)box.Ratio();
          float required = (float)(edges + layoutResult.GetExplicitWidth().Value);
          CssValue hostValue = box.Host();
          float? maxWidth = box.GetMaxWidth();
          CssValue? total = maxWidth.HasValue ? hostValue + (CssValue)maxWidth.Value : (CssValue?)null;
          CssValue requiredValue = (CssValue)required;
          // For edges of 10 and an explicit width of 50, the required width is 60. With a host of
          // 30 and a maximum width of 40, the total is 70, which is at least 60. Because 40 is
          // below 60, the method returns 20.
          if (total.HasValue && total.Value >= requiredValue)
          {
            maxWidth = box.GetMaxWidth();
            if (maxWidth.GetValueOrDefault() < required && maxWidth.HasValue)
            {
              return ((float)required - box.GetMaxWidth().Value);
            }
          }

          // When that test fails, the result is the host plus the three edge values, and the
          // explicit width is not counted.
          return ((float)box.Host() + (float)box.Skew() + (float)box.Mass() + (float)box.Ratio());
        }
      }

      // The offset is nonzero only when the centering branch ran.
      return ((float)offset + (float)box.Skew() + (float)box.Mass() + (float)box.Ratio() + (float)layoutResult.GetExplicitWidth().Value);
    }

    return ((float)box.Velocity2() - (float)box.Depth() - (float)box.Origin() - (float)box.Step());
  }
  public override Tuple<float?, float?> ResolveRange(float value)
  {
    // The argument is ignored; the range comes from the layout result's weight and velocity.
    return new Tuple<float?, float?>(new float?((float)this.layoutResult.Weight()), new float?((float)this.layoutResult.Velocity2()));
  }
}
