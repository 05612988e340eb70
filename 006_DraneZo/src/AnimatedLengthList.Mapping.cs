/*
 * Supplies the list's Map override, which wraps an item and a transform function in a new
 * AnimatedLengthList, and a ToString that hands the formatting to TextFormatter.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("SVGAnimatedLengthList")]
[ElementKind(ApiLevel.Level3)]
internal sealed partial class AnimatedLengthList : 
  ListBase<SvgLengthItem>
{
    internal override object Map(
      SvgLengthItem original,
      Func<SvgLengthItem, SvgLengthItem> value)
    {
        SvgLengthItem original1 = original;
        Func<SvgLengthItem, SvgLengthItem> value1 = value;
        return (object) new AnimatedLengthList(original1, value1);
    }

    public override string ToString() => TextFormatter.Format<AnimatedLengthList>(this);
}
