/*
 * Exposes a text path element's href, startOffset, method and spacing as animated values. Each
 * property object is created on first read and cached in its field. Every later read returns that
 * same object's current value through GetValue. Href is built from two string-table names with a
 * null argument between them.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGTextPathElement")]
[ApiVersion(ApiVersionKind.Svg)]
internal sealed class SvgTextPathElement : SvgTextContentElement, ILinkElement
{
      private AnimatedStringProperty href;
      private AnimatedLengthProperty startOffset;
      private TextPathMethodProperty method;
      private TextPathSpacingProperty spacing;

      public AnimatedString Href
      {
        get
        {
          // Lazy creation means an element whose properties are never read never allocates these
          // property objects.
          if (href == null)
            href = new AnimatedStringProperty(this, StringTable2.Get(936692077), null, StringTable2.Get(936505049));
          return href.GetValue();
        }
      }

      [DomName("startOffset")]
      public AnimatedLength StartOffset
      {
        get
        {
          if (startOffset == null)
            startOffset = new AnimatedLengthProperty(this, StringTable2.Get(936508140));
          return startOffset.GetValue();
        }
      }

      [DomName("method")]
      public AnimatedEnumeration Method
      {
        get
        {
          if (method == null)
            method = new TextPathMethodProperty(this);
          return method.GetValue();
        }
      }

      [DomName("spacing")]
      public AnimatedEnumeration Spacing
      {
        get
        {
          if (spacing == null)
            spacing = new TextPathSpacingProperty(this);
          return spacing.GetValue();
        }
      }
}
