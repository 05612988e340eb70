/*
 * Exposes the four line coordinates as length bindings, each backed by an AnimatedLength created
 * the first time its property is read and reused afterwards.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGLineElement")]
[Scope(ElementKind.Svg)]
internal sealed class SVGLineElement : SvgPathElement2
{
      /// <summary>
      /// Each field stays null until its property is first read; the AnimatedLength is tied to this
      /// element and a fixed attribute name.
      /// </summary>
      private AnimatedLength x1;

      private AnimatedLength y1;

      private AnimatedLength x2;

      private AnimatedLength y2;

      [Tag("x1")]
      public LengthBinder X1
      {
            get
            {
                  // Created on first access only; later reads reuse the same object and return its
                  // current typed value.
                  if (x1 == null)
                  {
                        x1 = new AnimatedLength(this, StringDecoder2.GetString(1580455716));
                  }
                  return x1.GetTypedValue();
            }
      }

      [Tag("y1")]
      public LengthBinder Y1
      {
            get
            {
                  if (y1 == null)
                  {
                        y1 = new AnimatedLength(this, StringDecoder2.GetString(1580455743));
                  }
                  return y1.GetTypedValue();
            }
      }

      [Tag("x2")]
      public LengthBinder X2
      {
            get
            {
                  if (x2 == null)
                  {
                        x2 = new AnimatedLength(this, StringDecoder2.GetString(1580695955));
                  }
                  return x2.GetTypedValue();
            }
      }

      [Tag("y2")]
      public LengthBinder Y2
      {
            get
            {
                  if (y2 == null)
                  {
                        y2 = new AnimatedLength(this, StringDecoder2.GetString(1580453909));
                  }
                  return y2.GetTypedValue();
            }
      }
}
