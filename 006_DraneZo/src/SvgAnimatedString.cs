/*
 * Animated string value whose clones are new instances built from a value and converter, and whose
 * text form comes from SerializerRegistry.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedString")]
[Scope(ElementKind.Svg)]
internal sealed partial class SvgAnimatedString : AnimatedValue<string>
{
      internal override object CloneWith(string value, Func<string, string> converter)
      {
            return new SvgAnimatedString(value, converter);
      }

      public override string ToString()
      {
            return SerializerRegistry.Serialize<SvgAnimatedString>(this);
      }
}
